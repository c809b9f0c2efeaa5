/// <summary>
/// 格子类型
/// </summary>
public enum PieceType
{
    /// <summary>
    /// As the first member, empty is the default value of any PieceType field.
    /// </summary>
    empty,
    cube,
    row_cuboid,
    col_cuboid,
    start,
    end,
    cir,


    left_up_cube,
    left_down_cube,
    right_up_cube,
    right_down_cube,

    up_cube,
    down_cube,
    left_cube,
    right_cube



}

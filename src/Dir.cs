/// <summary>
/// Named directions: up, left, right and four two-part combinations of them.
/// </summary>
public enum Dir
{
    up,

    left,
    right,

    up_left,
    up_right,

    left_up,
    right_up
}

/*
 * Defines one level piece in the scene and the data types that describe levels. MonoPiece pairs a
 * scene object with its Piece data and toggles its arrow child and Hit colliders by piece type.
 * Map groups Piece arrays under an index, MapJson bundles current and next Map arrays, and each
 * Piece carries its type, direction, position, obstacle flags and a DALTELIO_Command.
 * DALTELIO_Vector2, DALTELIO_Command, MapJson, Map and Piece carry [Serializable], so Unity's
 * serializer can store their public fields.
 */
using UnityEngine;
using RENLAVO;
using DG.Tweening;

public class MonoPiece : MonoBehaviour
{
    /// <summary>
    /// The collider methods read piece.type, so piece must be set before they are called.
    /// </summary>
    public Piece piece;
    public bool passed;
    public Cir_Touch touch;
    public bool useed_CM;
    public bool is_diamond;
    public bool is_eat;
    public bool tips;
    public int index;
    public Game_Obstacle ob;
    public bool housige;
    void Start()
    {

    }
    public void Func_隐藏箭头()
    {
        // Expects a direct child named 关卡箭头; transform.Find searches by path from this transform,
        // not the whole hierarchy.
        transform.Find("关卡箭头").gameObject.SetActive(false);
    }
    public void Func_显示箭头()
    {
        transform.Find("关卡箭头").gameObject.SetActive(true);
    }
    public void Func_重置Hit碰撞体()
    {
        // Only row_cuboid and col_cuboid pieces are changed, and those must have direct children
        // Hit1 and Hit2; the body matches Func_关闭碰撞体.
        if (piece.type == PieceType.col_cuboid || piece.type == PieceType.row_cuboid)
        {
            transform.Find("Hit1").gameObject.SetActive(false);
            transform.Find("Hit2").gameObject.SetActive(false);
        }
    }
    public void Func_关闭碰撞体()
    {
        if (piece.type == PieceType.col_cuboid || piece.type == PieceType.row_cuboid)
        {
            transform.Find("Hit1").gameObject.SetActive(false);
            transform.Find("Hit2").gameObject.SetActive(false);
        }
    }

    public void Func_开启碰撞体()
    {
        // Counterpart of Func_关闭碰撞体 with the same type filter and child names.
        if (piece.type == PieceType.col_cuboid || piece.type == PieceType.row_cuboid)
        {
            transform.Find("Hit1").gameObject.SetActive(true);
            transform.Find("Hit2").gameObject.SetActive(true);
        }
    }
}
[System.Serializable]
public struct DALTELIO_Vector2
{
    public int x;
    public int y;
    public DALTELIO_Vector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
[System.Serializable]
public class DALTELIO_Command
{
    public int index;
    public bool jump;
    public Vector3 dir;
    public int list_index;
    public DALTELIO_Command(bool jump, Vector3 dir, int index, int list_index)
    {
        this.jump = jump;
        this.dir = dir;
        this.index = index;
        this.list_index = list_index;
    }
}

/// <summary>
/// Pairs an index with an ObType; without [Serializable] Unity's serializer skips it when it is
/// used as a field.
/// </summary>
public struct RecordOb
{
    public int index;
    public ObType type;
    public RecordOb(int index, ObType type)
    {
        this.index = index;
        this.type = type;
    }
}
[System.Serializable]
public class MapJson
{
    public Map[] cur_array;
    public Map[] next_array;
    /// <summary>
    /// Declaring this constructor removes C#'s implicit parameterless one, so it is restored below
    /// for code that writes new MapJson() without arguments.
    /// </summary>
    public MapJson(Map[] cur_array, Map[] next_array)
    {
        this.cur_array = cur_array;
        this.next_array = next_array;
    }
    public MapJson()
    {
    }
}
[System.Serializable]
public class Map
{
    /// <summary>
    /// MainUIRoot's progress bar sums arr.Length over every map in cur_new_map, so each arr used
    /// there needs to be non-null.
    /// </summary>
    public Piece[] arr;
    public int map_index;
    public bool ob;
    public Map()
    {
    }
    public Map(Piece[] arr, int map_index)
    {
        this.arr = arr;
        this.map_index = map_index;
    }
}
[System.Serializable]
public class Piece
{
    public PieceType type;
    public Dir dir;
    public float radius;
    public Vector3 pos;
    public bool jump;
    public ObType obtype;
    public bool obstacle;
    public bool touchOb;
    /// <summary>
    /// Starts true on every new Piece, while the other fields start at their type defaults.
    /// </summary>
    public bool can_set_food = true;
    public DALTELIO_Command com;
    /// <summary>
    /// start gives 1.5, end 0.25 and every other listed type 0.5; a type outside the switch leaves
    /// radius unchanged, which is 0 on a fresh Piece.
    /// </summary>
    public void Func_根据类型设置半径()
    {
        switch (type)
        {
            case PieceType.empty:
                radius = 0.5f;
                break;
            case PieceType.cube:
                radius = 0.5f;
                break;
            case PieceType.row_cuboid:
                radius = 0.5f;
                break;
            case PieceType.col_cuboid:
                radius = 0.5f;
                break;
            case PieceType.start:
                radius = 1.5f;
                break;
            case PieceType.end:
                radius = 0.25f;
                break;
            case PieceType.cir:
                radius = 0.5f;
                break;
            case PieceType.left_up_cube:
                radius = 0.5f;
                break;
            case PieceType.left_down_cube:
                radius = 0.5f;
                break;
            case PieceType.right_up_cube:
                radius = 0.5f;
                break;
            case PieceType.right_down_cube:
                radius = 0.5f;
                break;
            case PieceType.up_cube:
                radius = 0.5f;
                break;
            case PieceType.down_cube:
                radius = 0.5f;
                break;
            case PieceType.left_cube:
                radius = 0.5f;
                break;
            case PieceType.right_cube:
                radius = 0.5f;
                break;
            default:
                break;
        }
    }
}

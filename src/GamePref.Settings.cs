/*
 * Keeps settings and state in persistent prefs through DBPref's GetInt/SetInt, GetFloat/SetFloat
 * and GetBool/SetBool. Each property uses a key equal to its own name. Each getter returns its
 * default when the key has never been written.
 */
using RENLAVO;
using UnityEngine;

/// <summary>
/// PlayerPrefs-backed settings.
/// </summary>
public partial class GamePref : DBPref
{
    #region PlayerPrefs存值

    #region 开启Bgm
    /// <summary>
    /// 开启Bgm
    /// </summary>
    public int OpenBgm
    {
        get
        {
            // Reads as 1 until a value has been stored.
            return GetInt("OpenBgm", 1);
        }

        set
        {
            SetInt("OpenBgm", value);
        }
    }
    #endregion

    #region 状态
    /// <summary>
    /// 状态
    /// </summary>
    public GameState CurrentState
    {
        get
        {
            // Stored as the enum's int value, so an unset key reads as 0 cast to GameState.
            return (GameState)GetInt("CurrentState", 0);
        }

        set
        {
            SetInt("CurrentState", (int)value);
        }
    }
    #endregion

    #region 折线图State
    /// <summary>
    /// 折线图State
    /// </summary>
    public float LineState
    {
        // Reads as 5 until a value has been stored.
        get { return GetFloat("LineState", 5); }
        set { SetFloat("LineState", value); }
    }
    #endregion

 
    #region ScoreState
    /// <summary>
    /// 分数State 目前用于设置界面
    /// </summary>
    public int ScoreState
    {
        get
        {
            return GetInt("ScoreState", 0);
        }

        set
        {
            SetInt("ScoreState", value);
        }
    }
    #endregion


    #region FoodState
    /// <summary>
    /// Food State 目前用于设置界面
    /// </summary>
    public int FoodState
    {
        get
        {
            return GetInt("FoodState", 0);
        }

        set
        {
            SetInt("FoodState", value);
        }
    }
    #endregion




    #endregion

    public bool TouchDy1Visible
    {
        // Reads as true until a value has been stored.
        get { return GetBool("TouchDy1Visible", true); }
        set { SetBool("TouchDy1Visible", value); }

    }
}

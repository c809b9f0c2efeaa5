using RENLAVO;
using UnityEngine;

/// <summary>
/// PlayerPrefs-backed settings. The instance is set in Awake, so readers in other Awake methods may
/// see null.
/// </summary>
public class GamePref : DBPref
{
    public static GamePref sInstance;

    private void Awake()
    {
        sInstance = this;
    }
    #region PlayerPrefs存值

    #region 开启Bgm
    /// <summary>
    /// 开启Bgm
    /// </summary>
    public int OpenBgm
    {
        get
        {
            return GetInt("OpenBgm", 1);
        }

        set
        {
            SetInt("OpenBgm", value);
        }
    }
    #endregion

    #region 存值 当前关卡OK
    /// <summary>
    /// 存值 当前关卡
    /// </summary>
    public int CurrentLevel
    {
        // Defaults to level 1; the map and difficulty code treat 1 as the tutorial level.
        get
        {
            return GetInt("CurrentLevel", 1);
        }

        set
        {
            SetInt("CurrentLevel", value);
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

    #region Score
    /// <summary>
    /// 分数
    /// </summary>
    public int Score
    {
        get
        {
            return GetInt("Score", 0);
        }

        set
        {
            SetInt("Score", value);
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




    #region Food_Count
    /// <summary>
    /// Food_Count
    /// </summary>
    public int Food_Count
    {
        get
        {
            return GetInt("Food_Count", 0);
        }

        set
        {
            SetInt("Food_Count", value);
        }
    }
    #endregion
    #endregion

    public int UsePlayer
    {
        // Defaults to Cat and is cast straight to PlayerType on load.
        get { return GetInt("UsePlayer", (int)PlayerType.Cat); }
        set { SetInt("UsePlayer", value); }
    }

    public bool TouchDy1Visible
    {
        get { return GetBool("TouchDy1Visible", true); }
        set { SetBool("TouchDy1Visible", value); }

    }
}

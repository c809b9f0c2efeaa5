/*
 * Keeps the player's saved progress, currencies and subscription flags in PlayerPrefs behind a
 * lazily created singleton, sInstance. Each stored property builds its PlayerPrefs key from its
 * own accessor name by reflection, reads it through GetInt, GetIntDefault or GetString, and writes
 * it through SetInt or SetString, which then call Save. The currency and diamond setters also
 * broadcast the new value through DDEvent. Save batches writes during play by scheduling
 * SaveImmediately through DDDelay, and outside play mode it writes to disk at once. The
 * constructor runs Init, which writes defaults on a fresh store, so every key read by the strict
 * getters has a value.
 */
using RENLAVO;
using DG.Tweening;
using UnityEngine;

public partial class GamePref
{
    public const double CONST_MINUTE_PER_ENERGY_恢复一能量需多少分钟 = 5d;

    private GamePref()
    {
        // Because Init runs here, the defaults are in place the first time sInstance is accessed.
        Init();
    }

    /// <summary>
    /// 初始化,会清空数据
    /// </summary>
    public void Init()
    {
        // Inited is itself a PlayerPrefs value, so this block runs only while that key is absent
        // or zero, and later calls leave saved progress as it is.
        if (!Inited)
        {
            Inited = true;
            // Each of these setters calls Save, and JK金块, YB银币 and Food_Count also send their
            // change events, so listeners already registered receive the starting values.
            JK金块 = 100;
            YB银币 = 200;

            MaxLevel = 100;
            MaxOpenedLevel = 1;
            CurrentLevel = 1;
            Score = 0;
            Food_Count = 0;
            PlayerItemStr = "2000000000000000000000000000";

            LookAdsCount = 0;

            //订阅时间
            WeekSubscription = false;
            MonthSubscription = false;
            YearSubscription = false;
            IsSubscription是否有订阅保护罩 = 0;


            UsePlayer = 0;

            if (Application.isPlaying)
            {
                Save();
            }
        }
    }

    #region 每次覆盖save

    /// <summary>
    /// 是否初始化过
    /// </summary>
    bool Inited
    {
        get
        {
            // Inside a property accessor the current method is named get_Inited or set_Inited, and
            // Substring(4) strips the get_ or set_ prefix, so both accessors share the key Inited.
            // Every property below follows the same pattern, which ties each stored key to the
            // property name: renaming a property moves it to a new key with no saved value.
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            // Boolean properties read through GetIntDefault, so a missing key counts as false and
            // no error is logged.
            return GetIntDefault(key, 0) != 0;
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value ? 1 : 0);
        }
    }
    
    /// <summary>
    /// 单例
    /// </summary>
    public static GamePref sInstance
    {
        get
        {
            // The first access constructs the instance, and the constructor's call to Init may
            // write defaults.
            if (_pref == null)
            {
                _pref = new GamePref();
            }
            return _pref;
        }
    }

    /// <summary>
    /// 金块数
    /// </summary>
    public int JK金块
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
            // The event is sent after the PlayerPrefs write, so a listener that reads JK金块 back
            // gets the new value.
            DDEvent.SendEvent(GameEventType.JK_金块值变更消息, value);
        }
    }

    /// <summary>
    /// 银币数
    /// </summary>
    public int YB银币
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
            DDEvent.SendEvent(GameEventType.YB_银币值变更消息, value);
        }
    }

    /// <summary>
    /// 最大关数
    /// </summary>
    public int MaxLevel
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    /// <summary>
    /// 最大解锁关数(下一关的编号)
    /// </summary>
    public int MaxOpenedLevel
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    /// <summary>
    /// 当前关数
    /// </summary>
    public int CurrentLevel
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    /// <summary>
    /// 当前钻石数
    /// </summary>
    public int Food_Count
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
            DDEvent.SendEvent(GameEventType.Diamonds_Number_变更, value);
        }
    }

    /// <summary>
    /// 当前关数的分数
    /// </summary>
    public int Score
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    /// <summary>
    /// 玩家物品字符串
    /// </summary>
    public string PlayerItemStr
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetString(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetString(key, value);
        }
    }

    public int LookAdsCount
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    public int UsePlayer
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    public bool WeekSubscription
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetIntDefault(key, 0) != 0;
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value ? 1 : 0);
        }
    }

    public bool MonthSubscription
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetIntDefault(key, 0) != 0;
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value ? 1 : 0);
        }
    }

    /// <summary>
    /// 年
    /// </summary>
    public bool YearSubscription
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetIntDefault(key, 0) != 0;
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value ? 1 : 0);
        }
    }

    /// <summary>
    /// 0没有订阅, 1周, 2月, 3年
    /// </summary>
    public int IsSubscription是否有订阅保护罩
    {
        get
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            return GetInt(key);
        }
        set
        {
            string key = System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4);
            SetInt(key, value);
        }
    }

    /// <summary>
    /// 当前分数的分数
    /// </summary>
    public int CurrentScoreDQFS当前分数
    {
        // A plain auto-property with no PlayerPrefs key: it starts at 0 for each new instance and
        // is not kept between runs.
        get;
        set;
    }
    #endregion

    #region Base

    #region Base float

    /// <summary>
    /// Strict getters log a missing key to both DDLog and the Unity console and return a sentinel
    /// instead of throwing, here -9999f.
    /// </summary>
    float GetFloat(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetFloat(key);
        else
        {
            DDLog.Log1("失败了，没有设置float默认值key=" + key);
            Debug.LogError("失败了，没有设置float默认值key=" + key);
            return -9999f;
        }
    }

    float GetFloatDefault(string key, float defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetFloat(key);
        else
            return defaultValue;
    }

    void SetFloat(string key, float num)
    {
        PlayerPrefs.SetFloat(key, num);
        Save();
    }

    #endregion Base float

    #region Base Bool
    bool GetBool(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key) == 1;
        else
        {
            DDLog.Log1("失败了，没有设置bool默认值key=" + key);
            Debug.LogError("失败了，没有设置bool默认值key=" + key);
            return false;
        }
    }

    bool GetBoolDefault(string key, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key) == 1;
        else
            return defaultValue;
    }

    void SetBool(string key, bool value)
    {
        // False is stored as -1, not 0. GetBool tests for 1, so both values read back correctly
        // through it, but a raw PlayerPrefs.GetInt on the key would see -1.
        PlayerPrefs.SetInt(key, value ? 1 : -1);
        Save();
    }
    #endregion Base Bool

    #region Base int
    int GetInt(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
        {
            DDLog.Log1("失败了，没有设置int默认值key=" + key);
            Debug.LogError("失败了，没有设置int默认值key=" + key);
            // A value read before Init has written it comes back as -9999 rather than 0.
            return -9999;
        }
    }

    int GetIntDefault(string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
            return defaultValue;
    }

    void SetInt(string key, int num)
    {
        PlayerPrefs.SetInt(key, num);
        Save();
    }
    #endregion Base int

    #region Base string

    string GetString(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key);
        else
        {
            DDLog.Log1("失败了，没有设置string默认值key=" + key);
            Debug.LogError("失败了，没有设置string默认值key=" + key);
            // For a missing key, the caller receives this message text as the value.
            return "失败了，没有设置string默认值key=" + key;
        }
    }

    string GetStringDefault(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key);
        else
            return defaultValue;
    }

    void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key, str);
        Save();
    }

    #endregion Base string

    /// <summary>
    /// 应用程序外会立即save，应用程序内会延迟1秒save
    /// </summary>
    public void Save()
    {
        // In play mode a delayed call is looked up under the name GamePref_Save(). If one is found
        // the method returns; otherwise SaveImmediately is scheduled, so a burst of setter calls
        // ends in a single PlayerPrefs.Save.
        if (Application.isPlaying)
        {
            if (DDDelay.DelayContains("GamePref_Save()"))
                return;
            DDDelay.DelayCall("GamePref_Save()", 1, SaveImmediately);
        }
        else
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Writes PlayerPrefs to disk at once without the delay check, and is also what the call
    /// scheduled by Save runs.
    /// </summary>
    public void SaveImmediately()
    {
        PlayerPrefs.Save();
    }
    #endregion Base
    /// <summary>
    /// Backing field for sInstance, which stays null until the first access.
    /// </summary>
    private static GamePref _pref = null;
}

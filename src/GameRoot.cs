/*
 * Builds and runs a level-based path game. Each level is generated at random as a chain of
 * segments (Map objects holding Piece arrays), and the segments are laid end to end in world
 * space. The pieces become MonoPiece scene objects and per-segment command lists, and the current
 * and following level are saved as one JSON pair. Start loads that pair or a bundled resource.
 * Func_下一关 promotes the following level to current, then generates and rebuilds a new following
 * level. list_list holds the live pieces per segment in build order, and count_存盘点 indexes the
 * segment in play. The failure, continue, slow-mode, skip and map-drop code all read and reset
 * that shared state.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RENLAVO;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameRoot : MonoBehaviour
{
    /// <summary>
    /// Segments of the level in play. Each Map carries an arr of Piece and a map_index that selects
    /// both the prefab folder and the weather. The first cur_new_map.Length entries of list_list
    /// are built from these.
    /// </summary>
    public Map[] cur_new_map;
    /// <summary>
    /// Segments of the following level. They are generated ahead, positioned to continue from the
    /// last piece of cur_new_map, and instantiated straight after it, so
    /// list_list[cur_new_map.Length] is this level's first segment.
    /// </summary>
    public Map[] next_new_map;
    /// <summary>
    /// Assigned in Awake. If more than one GameRoot exists, the last one to wake overwrites it.
    /// </summary>
    public static GameRoot Instance;
    public DALTELIO_Player prefab_player;
    public DALTELIO_Food prefab_food;


    /// <summary>
    /// The live player. It is replaced in slow mode, and also on continue, skip or Func_下10关 when
    /// it is a penguin.
    /// </summary>
    public DALTELIO_Player player;

    /// <summary>
    /// One command list per segment of cur_new_map, built by Func_根据数组生成指令. Func_下一关 refills it
    /// with the elements of next_new_cm_list.
    /// </summary>
    public List<List<DALTELIO_Command>> cur_new_cm_list;
    public List<List<DALTELIO_Command>> next_new_cm_list;

    public Cir_Touch prefab_touch;

    /// <summary>
    /// The save file under persistentDataPath. It is set in Start before either loader runs and is
    /// rewritten whenever a new level pair is generated.
    /// </summary>
    public string path;
    public DALTELIO_Vector2 map_xy;

    [SerializeField]
    private GameState cur_state;

    /// <summary>
    /// Relative path used only by Func_在resources预先生成json文件. The System.IO File calls resolve it
    /// against the process working directory.
    /// </summary>
    private string resPath = "Assets/Scene_Main/Resources/Json/map.json";

    /// <summary>
    /// Cleared whenever Cur_State is set to anything other than Start or Game.
    /// </summary>
    public bool CanTouch;

    Coroutine cor_游戏失败;

    public PlayerType Cur_Player_Type;
    #region prefab
    public GameObject n0;
    public GameObject n1;
    public GameObject n2;
    public GameObject n3;
    public GameObject n4;
    public GameObject n5;
    public GameObject n6;
    public GameObject n7;
    public GameObject n8;
    public GameObject n9;

    /// <summary>
    /// Camera-to-player offset captured once in Start. Func_下10关 adds it to the reset player
    /// position to put the camera back.
    /// </summary>
    public Vector3 delta_pos = Vector3.zero;

    public int count_中心点击;
    /// <summary>
    /// Filled by Func_重置光柱 with the values 0..6 in a random order.
    /// </summary>
    public List<int> rand_随机光柱;
    public int count_连续吃到钻石;

    /// <summary>
    /// Index of the segment in play, used for cur_new_map, list_list and most per-segment loops.
    /// Func_通过一个存盘点 increments it, and it returns to 0 when a level starts.
    /// </summary>
    public int count_存盘点;

    public GameShadow gameshadow_prefab;
    public GameShadow gameshadow;

    public RENLAVO.DDShowFPS ddshow;

    public Transform light;

    public int Cur_Command_Index;
    public int cm_index;

    /// <summary>
    /// Obstacle prefab pools, rebuilt by level in Func_根据当前等级设置障碍池. Instantiation picks uniformly
    /// from the pool that matches a piece's obtype.
    /// </summary>
    List<Game_Obstacle> ob_prefabs_cube3;
    List<Game_Obstacle> ob_prefabs_cube5;
    List<Game_Obstacle> ob_prefabs_cube8;

    public Game_Obstacle bar1;
    public Game_Obstacle bar2;
    public Game_Obstacle bar3_static;
    public Game_Obstacle box1;
    public Game_Obstacle box2;
    public Game_Obstacle fence;
    public Game_Obstacle firehydrant;
    public Game_Obstacle shuiguan;
    public Game_Obstacle target;
    public Game_Obstacle trafficCone;
    public Game_Obstacle tree1_static;
    public Game_Obstacle tree2_static;
    public Game_Obstacle wood_static;


    public Game_Obstacle crystal_1;
    public Game_Obstacle crystal_2;
    public Game_Obstacle grass;
    public Game_Obstacle mogu;
    public Game_Obstacle tree1;
    public Game_Obstacle tree2;


    public Game_Obstacle c1;
    public Game_Obstacle c2;
    public Game_Obstacle c3;
    public Game_Obstacle c4;
    public Game_Obstacle rocket;


    public Game_Obstacle bar3;
    public Game_Obstacle bar4;
    public Game_Obstacle oildrum;
    public Game_Obstacle wood;

    public Game_Obstacle grass_nora;
    public Game_Obstacle mogu_nora;
    public Game_Obstacle tree1_nora;
    public Game_Obstacle tree2_nora;

    /// <summary>
    /// Piece lists of finished levels. Func_下一关 queues them and Func_删除垃圾 destroys their pieces.
    /// Lists stay in here after their pieces are destroyed, and destroyed pieces then compare equal
    /// to null.
    /// </summary>
    public List<List<MonoPiece>> list_new_垃圾;
    public GameObject Tips;
    Coroutine cor_删除垃圾;
    #endregion


    /// <summary>
    /// Prefab set for each PieceType. Func_加载预设 reloads it before every segment is built, so each
    /// segment uses the folder of its own map_index.
    /// </summary>
    MonoPiece empty_pf;
    MonoPiece cube_pf;

    MonoPiece row_cuboid_pf;
    MonoPiece col_cuboid_pf;


    MonoPiece start_pf;
    MonoPiece end_pf;
    MonoPiece cir_pf;


    MonoPiece left_up_cube_pf;
    MonoPiece left_down_cube_pf;
    MonoPiece right_up_cube_pf;
    MonoPiece right_down_cube_pf;

    MonoPiece up_cube_pf;
    MonoPiece down_cube_pf;
    MonoPiece left_cube_pf;
    MonoPiece right_cube_pf;

    /// <summary>
    /// Live MonoPiece lists, one per built segment in build order: the current level's segments
    /// first, then the following level's.
    /// </summary>
    public List<List<MonoPiece>> list_list;
    public List<MonoPiece> destory_list; 


    #region 地图预设
    public WeatherFollowPlayer flash_prefab;
    public WeatherFollowPlayer yezi_prefab;
    public WeatherFollowPlayer posion_prefab;
    public WeatherFollowPlayer snow_prefab;
    public WeatherFollowPlayer energyField_prefab;
    public WeatherFollowPlayer rain_prefab;
    public WeatherFollowPlayer star_prefab;

    /// <summary>
    /// The single weather instance. Func_产生天气 destroys and replaces it only when its name differs
    /// from the one that is wanted.
    /// </summary>
    public WeatherFollowPlayer weather;
    Coroutine cor_小人动画;
    #endregion

    #region 失败
    public GameObject btn_lowSpeed;
    public GameObject btn_skip;
    [SerializeField]
    private int count_失败次数;
    public TaoToRun taptorun;
    public GameObject prefab_失败标志;
    public GameObject _失败标志;
    /// <summary>
    /// Position of the marker that Func_游戏失败 spawns. The mini-map camera also centres above that
    /// marker.
    /// </summary>
    public Vector3 pos_失败标志;
    #endregion


    #region 小地图
    public UnityEngine.UI.Button mini_map_mask;
    public Vector3 camera_pos;
    public Vector3 camera_rotation;
    public ParticleSystem ps_rainbow;
    /// <summary>
    /// Filled by Func_展示小地图 so that Func_退出小地图 can re-enable the same objects. It stays null until
    /// the mini-map is first shown.
    /// </summary>
    Ps_Water[] ps_water_arr;
    public UnityEngine.UI.Image red_cir;
    public Tween tw;
    public GameObject percent_prefab;
    public ParticleSystem[] cirtters;
    public Langan langan_Prefab;

    public GameObject FireHydrant_noob;
    #endregion


    /// <summary>
    /// When non-zero, a continue restores the player to this speed instead of the level's starting
    /// speed. Skip sets it, and a new level clears it.
    /// </summary>
    public float speed_通过存盘点的速度;
    /// <summary>
    /// Highest player speed seen at a failure since the level began. Skip restores the player to
    /// it.
    /// </summary>
    public float speed_失败前的速度;

    /// <summary>
    /// While true, Func_失败继续 ignores taps.
    /// </summary>
    public bool Is_Load_Vip;


    #region 地图掉落
    /// <summary>
    /// Handle of the running E_Func_地图掉落, kept so that Func_地图停止掉落 can stop it.
    /// </summary>
    Coroutine map_drop;
    #endregion

    #region 教学用的
    public TouchAndHold touchAndHold;
    public TouchAndHoldChinese touchAndHoldChinese;
    public TouchAndHoldFinger touchFinger;
    #endregion

    /// <summary>
    /// When true on level 1's first segment, E_Func_地图掉落 skips the hold prompt.
    /// </summary>
    public bool input_loog_tap;

    /// <summary>
    /// Set by E_Func_地图掉落 when it shows the hold prompt. The drop loop idles while the flag stays
    /// true, so clearing it resumes the drop.
    /// </summary>
    public bool drop_flag;


    /// <summary>
    /// Runs before any Start in the scene, so other objects can already use GameRoot.Instance in
    /// their own Start.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }




    /// <summary>
    /// Setting any state other than Start or Game is handled as a failure. The setter keeps the
    /// highest speed seen, restarts the delayed failure coroutine, stops the map drop, hides the
    /// smoke effect and blocks input. Start and Game only store the value.
    /// </summary>
    public GameState Cur_State
    {
        get { return cur_state; }
        set
        {
            cur_state = value;
            switch (value)
            {
                case GameState.Start:
                    break;
                case GameState.Game:

                    break;
                default:
                    {
                        // Keeps the maximum. For example, failing at speed 3 and later at 2.5
                        // leaves 3 stored.
                        if (speed_失败前的速度 <= player.Speed)
                        {
                            speed_失败前的速度 = player.Speed;
                        }
                        // Restarting the coroutine means only the latest failure's one-second
                        // sequence runs, so quick repeated failures do not spawn several markers.
                        if (cor_游戏失败 != null)
                        {
                            StopCoroutine(cor_游戏失败);
                        }
                        cor_游戏失败 = StartCoroutine(Func_游戏失败());


                        // Any drop still running on the failed segment stops here.
                        Func_地图停止掉落();

                        if (player.ps_smoke != null)
                        {
                            player.ps_smoke.gameObject.SetActive(false);
                        }
                        CanTouch = false;
                        break;
                    }
            }
        }
    }



    float _dropSpeed;
    /// <summary>
    /// Delay between piece drops, with a floor of 0.35. Setting 0.2 stores 0.35, while 0.5 is kept
    /// as is.
    /// </summary>
    public float dropSpeed 
    {
        get
        {
            return _dropSpeed;
        }
        set
        {
            if (value < 0.35f)
            {
                _dropSpeed = 0.35f;
            }
            else
            {
                _dropSpeed = value;
            }
        }
    }

    /// <summary>
    /// Tops rand_随机光柱 up to seven distinct values from 0..6 by drawing and rejecting repeats.
    /// Entries already present stay where they are, and a full list is left unchanged.
    /// </summary>
    public void Func_重置光柱()
    {
        if (rand_随机光柱==null)
        {
            rand_随机光柱 = new List<int>();
        }
        while (rand_随机光柱.Count < 7)
        {
            int index = UnityEngine.Random.Range(0, 7);
            if (!rand_随机光柱.Contains(index))
            {
                rand_随机光柱.Add(index);
            }
        }
    }

    /// <summary>
    /// Builds the opening scene. It loads or creates the level pair, spawns the player on the first
    /// piece, and sets the weather, the shadow and the music.
    /// </summary>
    void Start()
    {
        list_new_垃圾 = new List<List<MonoPiece>>();

        list_list = new List<List<MonoPiece>>();
        // The pools must exist before any segment is instantiated, because instantiation picks
        // obstacle prefabs from them.
        Func_根据当前等级设置障碍池();
        Func_重置光柱();



        Cur_Player_Type = (PlayerType)GamePref.sInstance.UsePlayer;

        // The save file is used only after level 1. Level 1 always starts from the bundled
        // resource, which that loader also copies to this path.
        path = Application.persistentDataPath + "/map.json";
        if (File.Exists(path) && GamePref.sInstance.CurrentLevel > 1)
        {

            Func_读取App路径里json文件生成指令和地图();
        }
        else
        {
            Func_读取Res里json文件生成指令和地图();
        }

        // Start state only stores the value, so no failure handling runs.
        Cur_State = GameState.Start;

        // Func_根据动物类型加载prefab also destroys any existing player, so it runs before the new
        // instance is assigned. The player stands 0.5 above the first piece.
        player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type), cur_new_map[0].arr[0].pos + Vector3.up * 0.5f, Quaternion.Euler(0, 0, 0));
        player.Func_start界面动画();
        player.Func_根据关卡等级设置初始速度();
        // Weather is chosen by the first segment's map_index.
        Func_产生天气(cur_new_map[0].map_index);
        gameshadow = Instantiate(gameshadow_prefab);
        gameshadow.Func_设置阴影跟随的角色(player);
        player.shadow = gameshadow;
        // Recorded before any camera movement, so Func_下10关 can later restore the camera to the
        // same offset.
        delta_pos = DALTELIO_Camera.Instance.transform.position - player.transform.position;

        // With music disabled, the UI's ban_music object is shown instead of starting the track.
        if (DDPool.GetMusicEnabled())
        {
            DDPool.PlayMusic("背景音", true);

        }
        else
        {
            MainUIRoot.Instance.ban_music.SetActive(true);
        }
       
    }


    /// <summary>
    /// Pressing Space runs Func_下10关 in any state.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Func_下10关();
        }
    }
    /// <summary>
    /// Loads the player prefab for a PlayerType from the Player resource folder. Types not in the
    /// switch return null.
    /// </summary>
    public DALTELIO_Player Func_根据动物类型加载prefab(PlayerType _type)
    {
        DALTELIO_Player prefab = null;
        switch (_type)
        {
            case PlayerType.Cat:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cat"); break;
            case PlayerType.Dog:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Dog"); break;
            case PlayerType.Owl:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Owl"); break;
            case PlayerType.Rat:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Rat"); break;
            case PlayerType.Turtle: prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Turtle"); break;
            case PlayerType.Chicken: prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Chicken"); break;
            case PlayerType.cube_bear:  prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Bear"); break;           
            case PlayerType.cube_cat:       prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Cat"); break;
            case PlayerType.cube_cow:       prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Cow"); break;
            case PlayerType.cube_dog:       prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Dog"); break;
            case PlayerType.cube_fox:       prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Fox"); break;
            case PlayerType.cube_goat:      prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Goat"); break;
            case PlayerType.cube_goral:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Goral"); break;
            case PlayerType.cube_hippopotamus: prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Hippopotamus"); break;
            case PlayerType.cube_koala:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Koala"); break;
            case PlayerType.cube_lion:      prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Lion"); break;
            case PlayerType.cube_monkey:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Monkey"); break;
            case PlayerType.cube_orangutan: prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Orangutan"); break;
            case PlayerType.cube_panda:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Panda"); break;
            case PlayerType.cube_pig:       prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Pig"); break;
            case PlayerType.cube_rabbit:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Rabbit"); break;
            case PlayerType.cube_raccoon:   prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Raccoon"); break;
            case PlayerType.cube_rhino:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Rhino"); break;
            case PlayerType.cube_sheep:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-sheep"); break;
            case PlayerType.cube_sloth:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Sloth"); break;
            case PlayerType.cube_tiger:     prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Tiger"); break;
            case PlayerType.cube_turtle:    prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Turtle"); break;
            case PlayerType.cube_wolf:      prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Cube-Animal-Wolf"); break;
            case PlayerType.penguin:        prefab = DDResourcesDD.Load<DALTELIO_Player>("Player/Penguin"); break;
            default: break;
        }
        // Side effect: the current player object is destroyed, so callers must assign the
        // instantiated result to player afterwards.
        if (this.player != null)
        {
            Destroy(this.player.gameObject);
        }
        return prefab;
    }

    /// <summary>
    /// Intro camera move lasting 1 + 0.75 + 0.5 = 2.25 s. The camera is parented to the player,
    /// raised behind it, swung 180 degrees around it by a temporary pivot, then released with
    /// isShot set. The player starts running after the second stage, at 1.75 s.
    /// </summary>
    public IEnumerator Func_StartMove()
    {
        // The level number and arrow that the loaders hide are shown again here.
        Func_激活start的关卡数字(list_list[0][0].transform);
        player.circle = false;
        player.transform.rotation = Quaternion.Euler(Vector3.zero);
        DALTELIO_Camera.Instance.transform.parent = player.transform;
        DALTELIO_Camera.Instance.transform.localPosition = new Vector3(0, 0.6f, 2.2f);
        DALTELIO_Camera.Instance.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        light.transform.rotation = Quaternion.Euler(120, 0, 0);
        player.Func_开始热身运动();
        DALTELIO_Camera.Instance.target = player.transform;
        float time1 = 1;
        float time2 = 0.75f;
        float time3 = 0.5f;

        // Stage 1 moves the camera to local (0,4,6) with a 45 degree tilt, still yawed 180 degrees
        // to face the player.
        DALTELIO_Camera.Instance.transform.DOLocalMove(new Vector3(0, 4, 6), time1).SetEase(Ease.Linear);
        DALTELIO_Camera.Instance.transform.DOLocalRotate(new Vector3(45, 180, 0), time1).SetEase(Ease.Linear);
        yield return new WaitForSeconds(time1);

        // Temporary pivot at the player's origin. Rotating it orbits the camera around the player
        // without turning the player.
        GameObject go = new GameObject();
        go.transform.SetParent(player.transform);
        go.transform.localPosition = Vector3.zero;
        DALTELIO_Camera.Instance.transform.SetParent(go.transform);

        go.transform.DOLocalRotate(Vector3.up * 180, time2).SetEase(Ease.Linear);
        // The relative move of (0,-5,0) lowers the camera from local y 4 to y -1 in the pivot's
        // space during the swing.
        DALTELIO_Camera.Instance.transform.DOBlendableLocalMoveBy(new Vector3(0, -5, 0), time2).SetEase(Ease.Linear);
        DALTELIO_Camera.Instance.transform.DOLocalRotate(new Vector3(0, 180, 0), time2).SetEase(Ease.Linear);
        yield return new WaitForSeconds(time2);

        player.Func_停止热身运动();
        player.run = true;
        player.ator.Play("Run", 0, 0);

        // Stage 3 moves by (0,5,-2), ending at local (0,4,4) with a 45 degree tilt.
        DALTELIO_Camera.Instance.transform.DOBlendableLocalMoveBy(new Vector3(0, 5, -2), time3).SetEase(Ease.Linear);
        DALTELIO_Camera.Instance.transform.DOLocalRotate(new Vector3(45, 180, 0), time3).SetEase(Ease.Linear);
        yield return new WaitForSeconds(time3);

        // The camera is detached before the pivot is destroyed, because destroying go while it is
        // still the parent would destroy the camera with it.
        DALTELIO_Camera.Instance.transform.SetParent(null);
        DALTELIO_Camera.Instance.isShot = true;
        Destroy(go);

    }

    /// <summary>
    /// 返回一个小关长度
    /// </summary>
    /// <returns></returns>
    int Func_返回一个小关多长()
    {
        // Random.Range with int bounds excludes the upper bound. Level 1 gives 20..29 pieces,
        // levels 2-5 give 25..34, and level 100 onward gives 20..99. Every result is at least 20,
        // which Func_生成一个Map needs for its fixed four opening and four closing pieces.
        if (GamePref.sInstance.CurrentLevel == 1)
        {
            return UnityEngine.Random.Range(20, 30);
        }
        else if (GamePref.sInstance.CurrentLevel >= 2 && GamePref.sInstance.CurrentLevel < 6)
        {
            return UnityEngine.Random.Range(25, 35);
        }
        else if (GamePref.sInstance.CurrentLevel >= 6 && GamePref.sInstance.CurrentLevel < 10)
        {
            return UnityEngine.Random.Range(25, 40);
        }
        else if (GamePref.sInstance.CurrentLevel >= 10 && GamePref.sInstance.CurrentLevel < 15)
        {
            return UnityEngine.Random.Range(25, 50);
        }
        else if (GamePref.sInstance.CurrentLevel >= 15 && GamePref.sInstance.CurrentLevel < 25)
        {
            return UnityEngine.Random.Range(25, 60);
        }
        else if (GamePref.sInstance.CurrentLevel >= 25 && GamePref.sInstance.CurrentLevel < 50)
        {
            return UnityEngine.Random.Range(25, 70);
        }
        else if (GamePref.sInstance.CurrentLevel >= 50 && GamePref.sInstance.CurrentLevel < 70)
        {
            return UnityEngine.Random.Range(30, 80);
        }
        else if (GamePref.sInstance.CurrentLevel >= 70 && GamePref.sInstance.CurrentLevel < 100)
        {
            return UnityEngine.Random.Range(30, 90);
        }
        else return UnityEngine.Random.Range(20, 100);
    }



    /// <summary>
    /// 产生多少个小关
    /// </summary>
    /// <returns></returns>
    int Func_产生多少个小关()
    {
        // Seeds Unity's global generator with the level number. The segment count and the random
        // draws made after it in the same call chain (lengths, turns, gaps, obstacles) therefore
        // repeat for the same level.
        UnityEngine.Random.InitState(GamePref.sInstance.CurrentLevel);
        int count = 0;
        if (GamePref.sInstance.CurrentLevel == 1)
        {
            count = 2;
        }
        else if (GamePref.sInstance.CurrentLevel > 1 && GamePref.sInstance.CurrentLevel < 10)
        {
            // rand is 0..9 (10 only if Random.value is exactly 1). Values 6..9 give 2 segments and
            // 0..5 give 3, so three segments is the more likely outcome.
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand > 5)
            {
                count = 2;
            }
            else
            {
                count = 3;
            }
        }
        else if (GamePref.sInstance.CurrentLevel >= 10 && GamePref.sInstance.CurrentLevel < 20)
        {
            // For levels 10-19, 0..3 gives 2 segments, 4..6 gives 3, and 7 or more gives 4.
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand <= 3)
            {
                count = 2;
            }
            else if (rand <= 6)
            {
                count = 3;
            }
            else
            {
                count = 4;
            }
        }
        else if (GamePref.sInstance.CurrentLevel >= 20 && GamePref.sInstance.CurrentLevel < 40)
        {
            // For levels 20-39, the count ranges from 2 to 5. For example, rand 7 falls in the "<=
            // 8" band and gives 4.
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand <= 2)
            {
                count = 2;
            }
            else if (rand <= 5)
            {
                count = 3;
            }
            else if (rand <= 8)
            {
                count = 4;
            }
            else
            {
                count = 5;
            }
        }
        else if (GamePref.sInstance.CurrentLevel >= 40 && GamePref.sInstance.CurrentLevel < 60)
        {
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand <= 2)
            {
                count = 2;
            }
            else if (rand <= 4)
            {
                count = 3;
            }
            else if (rand <= 6)
            {
                count = 4;
            }
            else if (rand <= 8)
            {
                count = 5;
            }
            else
            {
                count = 6;
            }
        }
        else if (GamePref.sInstance.CurrentLevel >= 60 && GamePref.sInstance.CurrentLevel < 90)
        {
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand <= 2)
            {
                count = 2;
            }
            else if (rand <= 4)
            {
                count = 3;
            }
            else if (rand <= 5)
            {
                count = 4;
            }
            else if (rand <= 6)
            {
                count = 5;
            }
            else if (rand <= 8)
            {
                count = 6;
            }
            else
            {
                count = 7;
            }
        }
        else
        {
            // From level 90 the count ranges from 2 to 8. For example, rand 7 gives 6 segments and
            // rand 9 gives 8.
            int rand = (int)(UnityEngine.Random.value * 10);

            if (rand <= 2)
            {
                count = 2;
            }
            else if (rand <= 4)
            {
                count = 3;
            }
            else if (rand <= 5)
            {
                count = 4;
            }
            else if (rand <= 6)
            {
                count = 5;
            }
            else if (rand <= 7)
            {
                count = 6;
            }
            else if (rand <= 8)
            {
                count = 7;
            }
            else
            {
                count = 8;
            }
        }

        return count;
    }

    #region 在resource里预先生成json文件
    /// <summary>
    /// 在resource里预先生成json文件
    /// </summary>
    public void Func_在resources预先生成json文件()
    {
        // Builds a level pair from the seeded segment count. The first current segment has no
        // gaps, cuboids or obstacles, and later segments have all three.
        int count_map = Func_产生多少个小关();

        Map[] arr_cur_temp = new Map[count_map];
        for (int i = 0; i < arr_cur_temp.Length; i++)
        {
            if (i == 0)
            {
                arr_cur_temp[i] = Func_生成一个Map(Func_返回一个小关多长(), false, false, false);
            }
            else
            {
                arr_cur_temp[i] = Func_生成一个Map(Func_返回一个小关多长(), true, true, true);
            }
        }
        Func_设置当前地图元素位置(arr_cur_temp);

        // The following level always has three segments here. They are positioned to continue from
        // the current level's last piece.
        Map[] arr_next_temp = new Map[3];//预先生成3个
        for (int i = 0; i < arr_next_temp.Length; i++)
        {
            arr_next_temp[i] = Func_生成一个Map(Func_返回一个小关多长(), true, true, true);
        }
        Func_设置当前地图元素位置(arr_next_temp, arr_cur_temp);

        MapJson json = new MapJson(arr_cur_temp, arr_next_temp);
        string json_temp = DDJson.ToJson(json);

        // Writes only when the file is absent, so an existing resource map is never overwritten.
        if (!File.Exists(resPath))
        {
            File.WriteAllText(resPath, json_temp);
        }

    }
    #endregion

    #region 生成一个Map
    /// <summary>
    /// 生成一个方块数组
    /// </summary>
    /// <returns></returns>
    public Map Func_生成一个Map(int count, bool isJump, bool isCol_Row, bool isOb)
    {
        // count must be at least 5, because dirs[count-5] is read below. Func_返回一个小关多长 always
        // yields 20 or more.
        Dir[] dirs = new Dir[count];

        // The first four pieces point up. Every later direction up to index count-5 is drawn from
        // the one before it, and the last four are fixed afterwards.
        for (int i = 0; i < dirs.Length - 4; i++)
        {
            if (i == 0 || i == 1 || i == 2 || i == 3)
            {
                dirs[i] = Dir.up;
            }
            else
            {
                dirs[i] = Func_根据上一个指向随机当前指向(dirs[i - 1]);
            }
        }

        // Piece count-4 brings the path back to up. A horizontal run, or the up_left/up_right
        // corner that starts one, gets its closing corner left_up or right_up, and a path already
        // heading up simply continues. For example, dirs[count-5] = left gives left_up at count-4.
        if (dirs[dirs.Length - 5] == Dir.up || dirs[dirs.Length - 5] == Dir.left_up || dirs[dirs.Length - 5] == Dir.right_up)
        {
            dirs[dirs.Length - 4] = Dir.up;
        }
        else if (dirs[dirs.Length - 5] == Dir.left)
        {
            dirs[dirs.Length - 4] = Dir.left_up;
        }
        else if (dirs[dirs.Length - 5] == Dir.right)
        {
            dirs[dirs.Length - 4] = Dir.right_up;
        }
        else if (dirs[dirs.Length - 5] == Dir.up_left)
        {
            dirs[dirs.Length - 4] = Dir.left_up;
        }
        else if (dirs[dirs.Length - 5] == Dir.up_right)
        {
            dirs[dirs.Length - 4] = Dir.right_up;
        }
        // The last three pieces always point up, so the end piece is reached on a straight line.
        dirs[dirs.Length - 3] = Dir.up;
        dirs[dirs.Length - 2] = Dir.up;
        dirs[dirs.Length - 1] = Dir.up;


        Piece[] Map = new Piece[count];
        for (int i = 0; i < Map.Length; i++)
        {
            Map[i] = new Piece();
        }

        for (int i = 0; i < Map.Length; i++)
        {
            Map[i].dir = dirs[i];
            Map[i].type = PieceType.cube;
        }

        // Start and end override cube on the first and last pieces.
        Map[0].type = PieceType.start;
        Map[Map.Length - 1].type = PieceType.end;


        // Corner directions get their corner prefab type: up_left gives right_up_cube, up_right
        // gives left_up_cube, left_up gives left_down_cube and right_up gives right_down_cube. The
        // first four and last three pieces are skipped.
        for (int i = 4; i < Map.Length - 3; i++)
        {
            if (Map[i].dir == Dir.up_left)
            {
                Map[i].type = PieceType.right_up_cube;
            }
            else if (Map[i].dir == Dir.up_right)
            {
                Map[i].type = PieceType.left_up_cube;
            }
            else if (Map[i].dir == Dir.left_up)
            {
                Map[i].type = PieceType.left_down_cube;
            }
            else if (Map[i].dir == Dir.right_up)
            {
                Map[i].type = PieceType.right_down_cube;
            }
        }


        if (isJump)
        {
            // rand is 0..19, raised to at least 5, so it lands in 5..19. The number of gaps to try
            // is a random whole number below count/rand + 1. For example, count 30 with rand 10
            // gives 30/10 + 1 = 4, so 0..3 gaps.
            int rand = (int)(UnityEngine.Random.value * 20);
            if (rand < 5)
            {
                rand += 5;
            }

            int touch_Count = (int)(UnityEngine.Random.value * ((count / rand) + 1));
            if (rand < 1)
            {
                touch_Count += 1;
            }

            List<int> list_count = new List<int>();

            while (touch_Count > 0)
            {
                // The candidate index falls in 4..count-5, with count-4 only when Random.value is
                // exactly 1. Small draws are pushed up to 4, so gaps never fall in the opening
                // straight.
                int rand1 = (int)(UnityEngine.Random.value * (Map.Length - 4));
                if (rand1 < 4)
                {
                    rand1 += 4;
                }
                // Only new indexes count against touch_Count, so repeated indexes are drawn again.
                // A candidate that is rejected below still uses up one attempt.
                if (!list_count.Contains(rand1))
                {
                    list_count.Add(rand1);
                    // A gap is placed only on a plain cube and never three pieces after an
                    // existing gap. The pieces next to a gap become edge types, so two gaps are
                    // never adjacent. Gaps two apart are still possible.
                    if (Map[rand1].type == PieceType.cube && Map[rand1 - 3].type != PieceType.empty)
                    {
                        Map[rand1].type = PieceType.empty;
                        // The piece before a gap gets an edge type from its direction. Left-going
                        // pieces (left, left_up) become left_cube, right-going pieces (right,
                        // right_up) become right_cube, and up, up_left and up_right become
                        // up_cube.
                        if (Map[rand1 - 1].dir == Dir.left)
                        {
                            Map[rand1 - 1].type = PieceType.left_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.right)
                        {
                            Map[rand1 - 1].type = PieceType.right_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.up)
                        {
                            Map[rand1 - 1].type = PieceType.up_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.up_left)
                        {
                            Map[rand1 - 1].type = PieceType.up_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.up_right)
                        {
                            Map[rand1 - 1].type = PieceType.up_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.left_up)
                        {
                            Map[rand1 - 1].type = PieceType.left_cube;
                        }
                        else if (Map[rand1 - 1].dir == Dir.right_up)
                        {
                            Map[rand1 - 1].type = PieceType.right_cube;
                        }



                        // The piece after a gap gets the mirrored edge. left and up_left give
                        // right_cube, right and up_right give left_cube, and up, left_up and
                        // right_up give down_cube.
                        if (Map[rand1 + 1].dir == Dir.left)
                        {
                            Map[rand1 + 1].type = PieceType.right_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.right)
                        {
                            Map[rand1 + 1].type = PieceType.left_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.up)
                        {
                            Map[rand1 + 1].type = PieceType.down_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.up_left)
                        {
                            Map[rand1 + 1].type = PieceType.right_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.up_right)
                        {
                            Map[rand1 + 1].type = PieceType.left_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.left_up)
                        {
                            Map[rand1 + 1].type = PieceType.down_cube;
                        }
                        else if (Map[rand1 + 1].dir == Dir.right_up)
                        {
                            Map[rand1 + 1].type = PieceType.down_cube;
                        }

                        touch_Count--;
                    }
                    else
                    {
                        touch_Count--;
                    }
                }
            }
        }

        // A piece with a gap on each side becomes cir. For example, gaps at 10 and 12 make piece
        // 11 a cir.
        for (int i = 1; i < Map.Length - 1; i++)
        {
            if (Map[i - 1].type == PieceType.empty && Map[i + 1].type == PieceType.empty)
                Map[i].type = PieceType.cir;
        }


        if (isCol_Row)
        {
            for (int i = 4; i < Map.Length - 4; i++)
            {
                // The level is folded below 100 (137 becomes 37) and added to a 0..99 draw. The
                // piece becomes a cuboid when that sum reaches a separate 0..599 draw. That is
                // about a 1 in 12 chance per plain cube at level 0, and about 1 in 6 at level 50.
                int lv = GamePref.sInstance.CurrentLevel;
                if (lv >= 100)
                {
                    lv %= 100;
                }
                int rand = (int)(UnityEngine.Random.value * 100 + lv);
                int rand_max = (int)(UnityEngine.Random.value * 600);

                if (Map[i].type == PieceType.cube && rand >= rand_max)
                {
                    // Only plain straight cubes change: horizontal ones become row_cuboid and up
                    // ones become col_cuboid. Corners and edge pieces keep their type.
                    if (Map[i].dir == Dir.left || Map[i].dir == Dir.right)
                    {
                        Map[i].type = PieceType.row_cuboid;
                    }
                    else if (Map[i].dir == Dir.up)
                    {
                        Map[i].type = PieceType.col_cuboid;
                    }
                }
            }
        }


        // Radii are set after every type change, because Func_设置位置 spaces neighbouring pieces by
        // the sum of their radii.
        for (int i = 0; i < Map.Length; i++)
        {
            Map[i].Func_根据类型设置半径();
        }

        // The piece just before each gap is marked jump. The command builder emits a jump command
        // for it, and instantiation gives it a touch point.
        for (int i = 0; i < Map.Length - 1; i++)
        {
            if (Map[i + 1].type == PieceType.empty)
            {
                Map[i].jump = true;
            }
        }




        if (isOb)
        {
            List<RecordOb> list_record = new List<RecordOb>();

            // Scans from piece 4 and stops before the last six, recording obstacle spots in runs
            // of plain cubes. A failed check advances by one, and a success skips past the run, so
            // recorded spots never overlap.
            for (int i = 4; i < Map.Length - 6;)
            {
                // rand is an exclusive upper bound. j is always 1 at levels 1-2, 1..2 below level
                // 10, and 1..3 from level 10 on, and each draw is cast to ObType.
                int rand = 2;
                if (GamePref.sInstance.CurrentLevel <= 2)
                {
                    rand = 2;
                }
                else if (GamePref.sInstance.CurrentLevel < 10)
                {
                    rand = 3;
                }
                else if (GamePref.sInstance.CurrentLevel < 13)
                {
                    rand = 4;
                }
                else
                {
                    rand = 4;
                }

                int j = UnityEngine.Random.Range(1, rand);


                switch ((ObType)j)
                {
                    case ObType.Cube_3:
                        {
                            if (Map[i].type == PieceType.cube && Map[i + 1].type == PieceType.cube && Map[i + 2].type == PieceType.cube)
                            {
                                // For a three-cube run, the middle piece i+1 is recorded.
                                list_record.Add(new RecordOb(i + 1, ObType.Cube_3));
                                i = i + 3;
                            }
                            else
                            {
                                i++;
                            }
                        }
                        break;
                    case ObType.Cube_5:
                        {
                            if (Map[i].type == PieceType.cube && Map[i + 1].type == PieceType.cube && Map[i + 2].type == PieceType.cube && Map[i + 3].type == PieceType.cube && Map[i + 4].type == PieceType.cube)
                            {
                                // For a five-cube run, piece i+3 is recorded, which leaves the
                                // three cubes i..i+2 before it.
                                list_record.Add(new RecordOb(i + 3, ObType.Cube_5));
                                i = i + 5;
                            }
                            else
                            {
                                i++;
                            }
                        }
                        break;
                    case ObType.Cube_8:
                        {
                            // Cube_8 needs 8 straight cubes and skips past all of them.
                            if (Map[i].type == PieceType.cube && Map[i + 1].type == PieceType.cube && Map[i + 2].type == PieceType.cube && Map[i + 3].type == PieceType.cube && Map[i + 4].type == PieceType.cube && Map[i + 5].type == PieceType.cube && Map[i + 6].type == PieceType.cube && Map[i + 7].type == PieceType.cube)
                            {
                                list_record.Add(new RecordOb(i + 3, ObType.Cube_8));
                                i = i + 8;
                            }
                            else
                            {
                                i++;
                            }
                        }
                        break;

                }

            }

            // Cube_3 and Cube_5 spots are kept only when a second draw beats the first, roughly
            // half of them. Cube_8 spots are always kept. Each kept spot marks the piece before it
            // as jump.
            for (int i = 0; i < list_record.Count; i++)
            {
                float rand_max = UnityEngine.Random.value;
                if (UnityEngine.Random.value > rand_max)
                {
                    if (list_record[i].type == ObType.Cube_3 || list_record[i].type == ObType.Cube_5)
                    {
                        Map[list_record[i].index].obstacle = true;
                        Map[list_record[i].index].obtype = list_record[i].type;
                        Map[list_record[i].index - 1].jump = true;
                        #region 设置障碍 下面的方块禁止放钻石等道具
                        // For Cube_5, the obstacle piece and the three pieces before it get no
                        // food, and the third piece back is flagged touchOb.
                        if (list_record[i].type == ObType.Cube_5)
                        {
                            Map[list_record[i].index].can_set_food = false;
                            Map[list_record[i].index - 1].can_set_food = false;
                            Map[list_record[i].index - 2].can_set_food = false;
                            Map[list_record[i].index - 3].can_set_food = false;
                            Map[list_record[i].index - 3].touchOb = true;

                        }
                        #endregion
                        // continue skips the Cube_8 block for spots that have already been
                        // handled.
                        continue;
                    }
                }
                if (list_record[i].type == ObType.Cube_8)
                {
                    Map[list_record[i].index].obstacle = true;
                    Map[list_record[i].index].obtype = list_record[i].type;
                    Map[list_record[i].index - 1].jump = true;

                    #region 设置障碍 下面的方块禁止放钻石等道具
                    Map[list_record[i].index].can_set_food = false;
                    Map[list_record[i].index - 1].can_set_food = false;
                    Map[list_record[i].index - 2].can_set_food = false;
                    Map[list_record[i].index - 3].can_set_food = false;
                    Map[list_record[i].index - 3].touchOb = true;
                    #endregion
                }
            }
        }
        // map_index is 1..28 (29 only when Random.value is exactly 1). It selects the prefab
        // folder in Func_加载预设 and the weather in Func_产生天气.
        int map_index = (int)(UnityEngine.Random.value * 29);
        if (map_index < 1)
        {
            map_index++;
        }
        return new Map(Map, map_index);
    }


    /// <summary>
    /// Picks the next direction from the previous one. The direction is kept when a 0..999 draw
    /// falls under a 500..999 threshold, roughly three times in four. From up, or from a
    /// left_up/right_up corner that has returned to up, the path may turn through up_left or
    /// up_right at even odds. A left run or up_left may close with left_up, and a right run or
    /// up_right may close with right_up. The path therefore alternates between up and one sideways
    /// run and never heads down. Any other value returns up.
    /// </summary>
    public Dir Func_根据上一个指向随机当前指向(Dir pre_dir)
    {
        int rand = (int)(UnityEngine.Random.value * 1000);
        int rand_max = (int)(UnityEngine.Random.value * 1000);

        // Raising rand_max into 500..999 makes keeping the direction the likely outcome. For
        // example, rand_max 800 keeps it whenever rand is 0..799.
        if (rand_max < 500)
        {
            rand_max += 500;
        }

        if (pre_dir == Dir.up)
        {
            if (rand < rand_max)
            {
                return Dir.up;
            }
            else
            {
                if (UnityEngine.Random.value > 0.5)
                {
                    return Dir.up_left;
                }
                else
                {
                    return Dir.up_right;
                }
            }
        }
        else if (pre_dir == Dir.left)
        {
            if (rand < rand_max)
            {
                return Dir.left;
            }
            else
            {
                return Dir.left_up;
            }
        }
        else if (pre_dir == Dir.right)
        {
            if (rand < rand_max)
            {
                return Dir.right;
            }
            else
            {
                return Dir.right_up;
            }
        }
        else if (pre_dir == Dir.up_left)
        {
            if (rand < rand_max)
            {
                return Dir.left;
            }
            else
            {
                return Dir.left_up;
            }
        }
        else if (pre_dir == Dir.up_right)
        {
            if (rand < rand_max)
            {
                return Dir.right;
            }
            else
            {
                return Dir.right_up;
            }
        }
        else if (pre_dir == Dir.left_up)
        {
            if (rand < rand_max)
            {
                return Dir.up;
            }
            else
            {
                if (UnityEngine.Random.value > 0.5)
                {
                    return Dir.up_left;
                }
                else
                {
                    return Dir.up_right;
                }
            }
        }
        else if (pre_dir == Dir.right_up)
        {
            if (rand < rand_max)
            {
                return Dir.up;
            }
            else
            {
                if (UnityEngine.Random.value > 0.5)
                {
                    return Dir.up_left;
                }
                else
                {
                    return Dir.up_right;
                }
            }
        }

        return Dir.up;
    }
    #endregion

    #region 一段指令
    /// <summary>
    /// 一段存盘点一个指令list
    /// </summary>
    /// <param name="Map"></param>
    /// <returns></returns>
    public List<DALTELIO_Command> Func_一段存盘点一个指令list(Piece[] Map)
    {
        // Builds one segment's command list. Every jump piece yields a command, and non-jump
        // pieces yield one only at corners. Each command receives the piece index i and a running
        // command number, and is written back to the piece's com.
        List<DALTELIO_Command> cm_list = new List<DALTELIO_Command>();
        int cm_index = 0;
        for (int i = 0; i < Map.Length; i++)
        {
            // Jump vectors by direction: left_up, right_up and up go forward (+Z), up_left and
            // left go left, and up_right and right go right.
            if (Map[i].jump)
            {
                if (Map[i].dir == Dir.left_up)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.forward, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.up_left)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.left, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.up_right)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.right, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.right_up)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.forward, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.up)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.forward, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.left)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.left, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.right)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(true, Vector3.right, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
            }
            else
            {
                // Non-jump straight pieces (up, left, right) produce no command. For example,
                // non-jump corners at up_left 6 and left_up 12 give command 0 at piece 6 (left)
                // and command 1 at piece 12 (forward).
                if (Map[i].dir == Dir.left_up)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(false, Vector3.forward, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.up_left)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(false, Vector3.left, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.up_right)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(false, Vector3.right, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
                else if (Map[i].dir == Dir.right_up)
                {
                    DALTELIO_Command cm = new DALTELIO_Command(false, Vector3.forward, i, cm_index);
                    cm_list.Add(cm);
                    Map[i].com = cm;
                    cm_index++;
                }
            }
        }
        return cm_list;
    }
    #endregion

    #region 根据数组生成指令
    /// <summary>
    /// Points the ref variable at a new list holding one command list per segment, in segment
    /// order. The list the variable held before is dropped, not cleared.
    /// </summary>
    public void Func_根据数组生成指令(Map[] arr, ref List<List<DALTELIO_Command>> list)
    {
        list = new List<List<DALTELIO_Command>>();

        for (int i = 0; i < arr.Length; i++)
        {

            list.Add(Func_一段存盘点一个指令list(arr[i].arr));
        }
    }
    #endregion

    #region 根据当前等级设置障碍池
    /// <summary>
    /// 根据当前等级设置障碍池
    /// </summary>
    public void Func_根据当前等级设置障碍池()
    {
        // The pools grow with level. Levels 1-2 assign only the three-cube pool, the five-cube
        // pool appears from level 3, and the eight-cube pool from level 10. A pool that a branch
        // does not assign keeps its previous value, which is null on the first call.
        if (GamePref.sInstance.CurrentLevel <= 2)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2 };
        }
        else if (GamePref.sInstance.CurrentLevel < 5)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3 };
        }
        else if (GamePref.sInstance.CurrentLevel < 7)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2 };
        }
        else if (GamePref.sInstance.CurrentLevel < 10)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2 };
        }
        else if (GamePref.sInstance.CurrentLevel < 13)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood };
        }
        else if (GamePref.sInstance.CurrentLevel < 17)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
        else if (GamePref.sInstance.CurrentLevel < 20)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2, c1, c2, c3, c4 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
        else if (GamePref.sInstance.CurrentLevel < 21)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2, c1, c2, c3, c4, bar4 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
        else if (GamePref.sInstance.CurrentLevel < 22)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant, bar1, bar2 };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2, c1, c2, c3, c4, bar4 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
        else if (GamePref.sInstance.CurrentLevel < 23)
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant, bar1, bar2, bar3_static };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2, c1, c2, c3, c4, bar4 };

            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
        else
        {
            ob_prefabs_cube3 = new List<Game_Obstacle>() { shuiguan, trafficCone, tree1_static, tree2_static, fence, box1, box2, firehydrant, bar1, bar2, bar3_static, target, wood_static };
            ob_prefabs_cube5 = new List<Game_Obstacle>() { bar3, grass_nora, mogu_nora, tree1_nora, tree2_nora, crystal_1, crystal_2, grass, mogu, tree1, tree2, c1, c2, c3, c4, bar4 };
            ob_prefabs_cube8 = new List<Game_Obstacle>() { oildrum, wood, rocket };
        }
    }
    #endregion

    #region 删除垃圾
    /// <summary>
    /// Shrinks each queued piece to zero over 0.1 s and then destroys it, one piece every 0.1 s, so
    /// 60 pieces take about 6 s. Destroyed pieces compare equal to null, so a restarted run passes
    /// over them without waiting.
    /// </summary>
    public IEnumerator Func_删除垃圾()
    {
        for (int i = 0; i < list_new_垃圾.Count; i++)
        {
            for (int j = 0; j < list_new_垃圾[i].Count; j++)
            {
                if (list_new_垃圾[i][j] != null)
                {
                    list_new_垃圾[i][j].gameObject.transform.DOScale(0, 0.1f);
                    yield return new WaitForSeconds(0.1f);
                    Destroy(list_new_垃圾[i][j].gameObject);
                }
            }

        }
    }
    #endregion

    #region 加载预设
    /// <summary>
    /// 根据类型加载自身预设
    /// </summary>
    /// <param name="index"></param>
    public void Func_加载预设(int index)
    {
        // empty and start come from the resource root for every index. The other types come from
        // the folder named by index, so map_index 12 loads 12/cube.
        empty_pf = DDResourcesDD.Load<MonoPiece>("empty");
        cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/cube");

        row_cuboid_pf = DDResourcesDD.Load<MonoPiece>($"{index}/row_cuboid");
        col_cuboid_pf = DDResourcesDD.Load<MonoPiece>($"{index}/col_cuboid");

        start_pf = DDResourcesDD.Load<MonoPiece>("start");
        end_pf = DDResourcesDD.Load<MonoPiece>($"{index}/end");
        cir_pf = DDResourcesDD.Load<MonoPiece>($"{index}/cir");

        left_up_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/left_up_cube");
        left_down_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/left_down_cube");
        right_up_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/right_up_cube");
        right_down_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/right_down_cube");

        up_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/up_cube");
        down_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/down_cube");
        left_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/left_cube");
        right_cube_pf = DDResourcesDD.Load<MonoPiece>($"{index}/right_cube");
    }

    /// <summary>
    /// 根据枚举类型返回一个预设
    /// </summary>
    /// <param name="type">方块类型</param>
    /// <returns></returns>
    public MonoPiece Func_根据类型返回一个预设(PieceType type)
    {
        // Maps a PieceType to the prefab from the most recent Func_加载预设 call. Types not listed
        // return null.
        switch (type)
        {

            case PieceType.empty:
                return empty_pf;
            case PieceType.cube:
                return cube_pf;
            case PieceType.row_cuboid:
                return row_cuboid_pf;
            case PieceType.col_cuboid:
                return col_cuboid_pf;
            case PieceType.start:
                return start_pf;
            case PieceType.end:
                return end_pf;
            case PieceType.cir:
                return cir_pf;
            case PieceType.left_up_cube:
                return left_up_cube_pf;
            case PieceType.left_down_cube:
                return left_down_cube_pf;
            case PieceType.right_up_cube:
                return right_up_cube_pf;
            case PieceType.right_down_cube:
                return right_down_cube_pf;
            case PieceType.up_cube:
                return up_cube_pf;
            case PieceType.down_cube:
                return down_cube_pf;
            case PieceType.left_cube:
                return left_cube_pf;
            case PieceType.right_cube:
                return right_cube_pf;
            default:
                return null;
        }
    }
    #endregion


    /// <summary>
    /// Re-runs Init and clears touch on the Game_Obstacle held by every piece in every live
    /// segment, not only the segment in play.
    /// </summary>
    private void Func_重置障碍()
    {
        for (int i = 0; i < list_list.Count; i++)
        {
            for (int j = 0; j < list_list[i].Count; j++)
            {
                if (list_list[i][j].ob != null)
                {
                    list_list[i][j].ob.Init();
                    list_list[i][j].ob.touch = false;
                }
            }
        }
    }


    #region 根据数组实例化地图方法
    /// <summary>
    /// 根据数组实例化地图
    /// </summary>
    /// <param name="Map"></param>
    public void Func_根据数组实例化地图_存盘点(Piece[] Map, int map_index, int number)
    {

        // This segment's prefab set is loaded first, because Func_根据类型返回一个预设 returns whatever was
        // loaded last.
        Func_加载预设(map_index);
        List<MonoPiece> list = new List<MonoPiece>();
        for (int i = 0; i < Map.Length; i++)
        {

            // Pieces are parented to GameRoot and placed at the positions computed by
            // Func_设置当前地图元素位置. Each MonoPiece keeps its Piece data in piece.
            MonoPiece piece = Instantiate(Func_根据类型返回一个预设(Map[i].type), transform);
            piece.transform.position = Map[i].pos;
            piece.piece = Map[i];

            // Jump pieces and non-jump corner pieces get a touch point 0.51 above their centre.
            // Only pieces with neither can receive an obstacle, drawn at random from the pool for
            // their obtype.
            if (piece.piece.jump)
            {
                Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                piece.touch = touch;
            }
            else
            {
                if (piece.piece.dir == Dir.left_up || piece.piece.dir == Dir.right_up || piece.piece.dir == Dir.up_left || piece.piece.dir == Dir.up_right)
                {
                    if (!piece.piece.jump)
                    {
                        Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                        touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                        piece.touch = touch;
                    }
                }

                else if (piece.piece.type == PieceType.cube && piece.piece.obstacle)
                {
                    if (piece.piece.obtype == ObType.Cube_3)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube3[UnityEngine.Random.Range(0, ob_prefabs_cube3.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_5)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube5[UnityEngine.Random.Range(0, ob_prefabs_cube5.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_8)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube8[UnityEngine.Random.Range(0, ob_prefabs_cube8.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                }
            }


            #region 转向

            // Only plain cubes are rotated. up_left faces -90 degrees like left, up_right faces
            // +90 like right, and left_up and right_up face forward like up. Other types keep the
            // prefab's orientation.
            if (piece.piece.type == PieceType.cube)
            {
                switch (piece.piece.dir)
                {
                    case Dir.up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.up_left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.up_right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.left_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.right_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    default:
                        break;
                }
            }
            #endregion

            #region start 百分比
            // This segment's start piece gets the floating label for number, the share of the
            // level that lies before this segment.
            if (piece.piece.type == PieceType.start)
            {
                Func_实例化Start村盘点上百分比(number, piece.transform);
            }
            #endregion
            list.Add(piece);
            Func_随机添加小昆虫(piece.transform);
        }
        // The passes after the loop must keep this order, because each one reads flags set by the
        // pass before. Indexes come first, then tips before touch points, then food that avoids
        // tips, then railings that avoid food.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].index = i;
        }
        // Each touch point puts a Tips object on the piece before it. That piece is flagged tips
        // and so gets no food.
        for (int i = 1; i < list.Count; i++)
        {
            if (list[i].touch != null)
            {
                Instantiate(Tips, list[i - 1].transform);
                list[i - 1].tips = true;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].piece.type == PieceType.start)
            {
                list[i].Func_隐藏箭头();
            }
        }

        // Food goes on plain cubes from index 4 to Count-5 with a 3 in 5 chance, since Range(0,5)
        // must return 2, 3 or 4. Obstacles, tips, touch points and pieces whose can_set_food is
        // false are skipped. The food spins 360 degrees every 5 s without end.
        for (int i = 4; i < list.Count - 4; i++)
        {
            if (list[i].piece.type == PieceType.cube &&
                UnityEngine.Random.Range(0, 5) > 1 &&
                !list[i].piece.obstacle
                && i >= 4 &&
                !list[i].tips
                && list[i].touch == null
                && list[i].piece.can_set_food)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list[i].transform);
                list[i].is_diamond = true;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            Func_增加不是障碍的栏杆(list[i]);
        }

        // The last four pieces of the segment are flagged housige.
        for (int i = list.Count - 4; i < list.Count; i++)
        {
            list[i].housige = true;
        }

        // Appending fixes where this segment sits in list_list, so callers must build segments in
        // level order.
        list_list.Add(list);
    }

    /// <summary>
    /// 根据数组实例化地图
    /// </summary>
    /// <param name="Map"></param>
    public void Func_根据数组实例化地图(Piece[] Map, int map_index)
    {

        // Same build as the variant above but without the percentage label. Callers use it for the
        // first segment of each level, where Func_计算百分比 would give 0.
        Func_加载预设(map_index);
        List<MonoPiece> list = new List<MonoPiece>();
        for (int i = 0; i < Map.Length; i++)
        {

            MonoPiece piece = Instantiate(Func_根据类型返回一个预设(Map[i].type), transform);
            piece.transform.position = Map[i].pos;
            piece.piece = Map[i];

            if (piece.piece.jump)
            {
                Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                piece.touch = touch;
            }
            else
            {
                if (piece.piece.dir == Dir.left_up || piece.piece.dir == Dir.right_up || piece.piece.dir == Dir.up_left || piece.piece.dir == Dir.up_right)
                {
                    if (!piece.piece.jump)
                    {
                        Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                        touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                        piece.touch = touch;
                    }
                }

                else if (piece.piece.type == PieceType.cube && piece.piece.obstacle)
                {
                    if (piece.piece.obtype == ObType.Cube_3)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube3[UnityEngine.Random.Range(0, ob_prefabs_cube3.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_5)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube5[UnityEngine.Random.Range(0, ob_prefabs_cube5.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_8)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube8[UnityEngine.Random.Range(0, ob_prefabs_cube8.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                }
            }


            #region 转向

            if (piece.piece.type == PieceType.cube)
            {
                switch (piece.piece.dir)
                {
                    case Dir.up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.up_left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.up_right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.left_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.right_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    default:
                        break;
                }
            }
            #endregion

            list.Add(piece);
            // About one piece in 30 also gets a critter, through Func_随机添加小昆虫.
            Func_随机添加小昆虫(piece.transform);
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].index = i;
        }
        for (int i = 1; i < list.Count; i++)
        {
            if (list[i].touch != null)
            {

                Instantiate(Tips, list[i - 1].transform);
                list[i - 1].tips = true;
            }
        }
        // Start pieces hide their arrow. The loaders show it again only on the following level's
        // first start piece.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].piece.type == PieceType.start)
            {
                list[i].Func_隐藏箭头();
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            if (list[i].piece.type == PieceType.cube &&
                UnityEngine.Random.Range(0, 5) > 1 &&
                !list[i].piece.obstacle &&
                i >= 4 &&
                !list[i].tips &&
                list[i].touch == null
                && list[i].piece.can_set_food)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list[i].transform);
                list[i].is_diamond = true;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            Func_增加不是障碍的栏杆(list[i]);
        }
        // housige marks the four pieces nearest the segment's end, including the end piece.
        for (int i = list.Count - 4; i < list.Count; i++)
        {
            list[i].housige = true;
        }

        // A loader that calls this for segment 0 of each level relies on this append to land that
        // segment at index 0 or at cur_new_map.Length.
        list_list.Add(list);
    }

    /// <summary>
    /// 根据数组实例化地图
    /// </summary>
    /// <param name="Map"></param>
    public IEnumerator E_Func_根据数组实例化地图(Piece[] Map, int map_index)
    {

        // Coroutine form used while the game runs. It yields 1/Map.Length seconds after each
        // piece, so a segment of any length appears over about one second instead of in a single
        // frame.
        Func_加载预设(map_index);
        List<MonoPiece> list = new List<MonoPiece>();
        for (int i = 0; i < Map.Length; i++)
        {

            MonoPiece piece = Instantiate(Func_根据类型返回一个预设(Map[i].type), transform);
            piece.transform.position = Map[i].pos;
            piece.piece = Map[i];

            if (piece.piece.jump)
            {
                Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                piece.touch = touch;
            }
            else
            {
                if (piece.piece.dir == Dir.left_up || piece.piece.dir == Dir.right_up || piece.piece.dir == Dir.up_left || piece.piece.dir == Dir.up_right)
                {
                    if (!piece.piece.jump)
                    {
                        Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                        touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                        piece.touch = touch;
                    }
                }
                else if (piece.piece.type == PieceType.cube && piece.piece.obstacle)
                {
                    if (piece.piece.obtype == ObType.Cube_3)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube3[UnityEngine.Random.Range(0, ob_prefabs_cube3.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_5)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube5[UnityEngine.Random.Range(0, ob_prefabs_cube5.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_8)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube8[UnityEngine.Random.Range(0, ob_prefabs_cube8.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                }



            }


            #region 转向

            if (piece.piece.type == PieceType.cube)
            {
                switch (piece.piece.dir)
                {
                    case Dir.up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.up_left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.up_right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.left_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.right_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                }
            }
            #endregion


            list.Add(piece);
            Func_随机添加小昆虫(piece.transform);
            // For example, 25 pieces wait 0.04 s each. A wait shorter than a frame still lasts one
            // frame.
            yield return new WaitForSeconds(1f / Map.Length);
        }
        // The passes after the loop run only once every piece exists, so tips and food see the
        // whole segment.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].index = i;
        }
        for (int i = 1; i < list.Count; i++)
        {
            if (list[i].touch != null)
            {

                Instantiate(Tips, list[i - 1].transform);
                list[i - 1].tips = true;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].piece.type == PieceType.start)
            {
                list[i].Func_隐藏箭头();
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            if (list[i].piece.type == PieceType.cube &&
                UnityEngine.Random.Range(0, 5) > 1 &&
                !list[i].piece.obstacle &&
                i >= 4 &&
                !list[i].tips &&
                list[i].touch == null
                && list[i].piece.can_set_food)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list[i].transform);
                list[i].is_diamond = true;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            Func_增加不是障碍的栏杆(list[i]);
        }
        for (int i = list.Count - 4; i < list.Count; i++)
        {
            list[i].housige = true;
        }

        // The list is appended only when the coroutine finishes, so list_list lacks this segment
        // while it is still building.
        list_list.Add(list);
    }

    /// <summary>
    /// 根据数组实例化地图
    /// </summary>
    /// <param name="Map"></param>
    public IEnumerator E_Func_根据数组实例化地图_存盘点(Piece[] Map, int map_index, int number)
    {

        // Coroutine form of Func_根据数组实例化地图_存盘点. It adds the percentage label and spreads the
        // pieces over about one second.
        Func_加载预设(map_index);
        List<MonoPiece> list = new List<MonoPiece>();
        for (int i = 0; i < Map.Length; i++)
        {

            MonoPiece piece = Instantiate(Func_根据类型返回一个预设(Map[i].type), transform);
            piece.transform.position = Map[i].pos;
            piece.piece = Map[i];

            if (piece.piece.jump)
            {
                Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                piece.touch = touch;
            }
            else
            {
                if (piece.piece.dir == Dir.left_up || piece.piece.dir == Dir.right_up || piece.piece.dir == Dir.up_left || piece.piece.dir == Dir.up_right)
                {
                    if (!piece.piece.jump)
                    {
                        Cir_Touch touch = Instantiate(prefab_touch, piece.transform);
                        touch.transform.localPosition = new Vector3(0, 0.51f, 0);
                        piece.touch = touch;
                    }
                }
                else if (piece.piece.type == PieceType.cube && piece.piece.obstacle)
                {
                    if (piece.piece.obtype == ObType.Cube_3)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube3[UnityEngine.Random.Range(0, ob_prefabs_cube3.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_5)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube5[UnityEngine.Random.Range(0, ob_prefabs_cube5.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                    else if (piece.piece.obtype == ObType.Cube_8)
                    {
                        Game_Obstacle ob = Instantiate(ob_prefabs_cube8[UnityEngine.Random.Range(0, ob_prefabs_cube8.Count)], piece.transform);
                        ob.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        ob.Init();
                        piece.ob = ob;
                    }
                }
            }


            #region 转向

            if (piece.piece.type == PieceType.cube)
            {
                switch (piece.piece.dir)
                {
                    case Dir.up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.up_left:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * -90);
                        break;
                    case Dir.up_right:
                        piece.transform.rotation = Quaternion.Euler(Vector3.up * 90);
                        break;
                    case Dir.left_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                    case Dir.right_up:
                        piece.transform.rotation = Quaternion.Euler(Vector3.zero);
                        break;
                }
            }
            #endregion

            #region start 百分比
            if (piece.piece.type == PieceType.start)
            {
                Func_实例化Start村盘点上百分比(number, piece.transform);
            }
            #endregion
            list.Add(piece);
            Func_随机添加小昆虫(piece.transform);
            // Same per-piece wait as E_Func_根据数组实例化地图, so a longer segment appears at the same
            // total pace.
            yield return new WaitForSeconds(1f / Map.Length);
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].index = i;
        }
        for (int i = 1; i < list.Count; i++)
        {
            if (list[i].touch != null)
            {

                Instantiate(Tips, list[i - 1].transform);
                list[i - 1].tips = true;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].piece.type == PieceType.start)
            {
                list[i].Func_隐藏箭头();
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            if (list[i].piece.type == PieceType.cube &&
                UnityEngine.Random.Range(0, 5) > 1 &&
                !list[i].piece.obstacle &&
                i >= 4 &&
                !list[i].tips &&
                list[i].touch == null
                && list[i].piece.can_set_food)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list[i].transform);
                list[i].is_diamond = true;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
            }
        }

        for (int i = 4; i < list.Count - 4; i++)
        {
            Func_增加不是障碍的栏杆(list[i]);
        }
        for (int i = list.Count - 4; i < list.Count; i++)
        {
            list[i].housige = true;
        }

        // Func_1秒内生成下一关 waits for this coroutine before starting the next segment, so appends
        // arrive in segment order.
        list_list.Add(list);
    }
    #endregion


    /// <summary>
    /// Share of a level's pieces that lie in segments before index, truncated to an int. For
    /// example, segment lengths 20, 30 and 50 give 0 for index 0, 20 for index 1 and 50 for index
    /// 2.
    /// </summary>
    int Func_计算百分比(Map[] maps, int index)
    {
        int count_all = 0;
        for (int i = 0; i < maps.Length; i++)
        {
            count_all += maps[i].arr.Length;
        }
        int count_cur = 0;
        for (int i = 0; i < index; i++)
        {
            count_cur += maps[i].arr.Length;
        }
        float f = ((float)count_cur / count_all) * 100f;
        return (int)f;
    }

    /// <summary>
    /// 读取res里json
    /// </summary>
    public void Func_读取Res里json文件生成指令和地图()
    {
        // Loads the bundled Json/map layout, copies it to the save path, then builds every segment
        // of both levels in one frame: the current level first, then the following one.
        TextAsset json_temp = DDResourcesDD.Load<TextAsset>("Json/map");
        MapJson map_json = DDJson.FromJson<MapJson>(json_temp.text);

        cur_new_map = map_json.cur_array;
        next_new_map = map_json.next_array;

        string json = DDJson.ToJson(map_json);

        // Piece positions are used as deserialized. Unlike Func_读取App路径里json文件生成指令和地图, this path
        // does not recompute them.
        File.WriteAllText(path, json);

        //实例化

        for (int i = 0; i < cur_new_map.Length; i++)
        {
            if (i == 0)
            {
                Func_根据数组实例化地图(cur_new_map[i].arr, cur_new_map[i].map_index);
            }
            else
            {
                int number = Func_计算百分比(cur_new_map, i);
                Func_根据数组实例化地图_存盘点(cur_new_map[i].arr, cur_new_map[i].map_index, number);
            }

        }

        for (int i = 0; i < next_new_map.Length; i++)
        {
            if (i == 0)
            {
                Func_根据数组实例化地图(next_new_map[i].arr, next_new_map[i].map_index);
            }
            else
            {
                int number = Func_计算百分比(next_new_map, i);
                Func_根据数组实例化地图_存盘点(next_new_map[i].arr, next_new_map[i].map_index, number);
            }

        }

        //指令
        list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);
        // The level number is built on the first start piece and hidden at once. Func_StartMove
        // shows it again.
        Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel, list_list[0][0].transform);
        Func_隐藏start的关卡数字(list_list[0][0].transform);
        // Commands for both levels are generated after the pieces are built. Generation writes com
        // on each commanded Piece.
        Func_根据数组生成指令(cur_new_map, ref cur_new_cm_list);



        //关卡数字（下一关）
        list_list[cur_new_map.Length][0].Func_显示箭头();
        // list_list[cur_new_map.Length] is the following level's first segment. Its start piece
        // shows its arrow, the number CurrentLevel + 1 and a random character.
        Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel + 1, list_list[cur_new_map.Length][0].transform);
        Func_根据数组生成指令(next_new_map, ref next_new_cm_list);

        Func_在终点实例化随机动物或者小女孩(list_list[cur_new_map.Length][0].transform);
    }

    /// <summary>
    /// 读取App路径里json文件
    /// </summary>
    public void Func_读取App路径里json文件生成指令和地图()
    {
        // Reads the saved level pair and recomputes every piece position from the chain of
        // directions and radii. The current level starts from the origin and the following level
        // continues from its last piece. Pieces and commands are then built as the resource loader
        // builds them.
        if (File.Exists(path))
        {
            string json_temp = File.ReadAllText(path, System.Text.Encoding.UTF8);
            MapJson map_json = DDJson.FromJson<MapJson>(json_temp);

            cur_new_map = map_json.cur_array;
            next_new_map = map_json.next_array;


            // Positions must be set before instantiation, because each piece is placed at its
            // Piece's pos.
            Func_设置当前地图元素位置(cur_new_map);
            Func_设置当前地图元素位置(next_new_map, cur_new_map);

            //实例化
            for (int i = 0; i < cur_new_map.Length; i++)
            {
                if (i == 0)
                {
                    Func_根据数组实例化地图(cur_new_map[i].arr, cur_new_map[i].map_index);
                }
                else
                {
                    int number = Func_计算百分比(cur_new_map, i);
                    Func_根据数组实例化地图_存盘点(cur_new_map[i].arr, cur_new_map[i].map_index, number);
                }

            }

            for (int i = 0; i < next_new_map.Length; i++)
            {
                if (i == 0)
                {
                    Func_根据数组实例化地图(next_new_map[i].arr, next_new_map[i].map_index);
                }
                else
                {
                    int number = Func_计算百分比(next_new_map, i);
                    Func_根据数组实例化地图_存盘点(next_new_map[i].arr, next_new_map[i].map_index, number);
                }

            }

            //指令
            list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);
            Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel, list_list[0][0].transform);
            Func_隐藏start的关卡数字(list_list[0][0].transform);
            Func_根据数组生成指令(cur_new_map, ref cur_new_cm_list);



            //关卡数字（下一关）
            list_list[cur_new_map.Length][0].Func_显示箭头();
            Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel + 1, list_list[cur_new_map.Length][0].transform);
            Func_根据数组生成指令(next_new_map, ref next_new_cm_list);


            //实例化随机动物
            Func_在终点实例化随机动物或者小女孩(list_list[cur_new_map.Length][0].transform);

        }
    }


    /// <summary>
    /// 根据前一个方块重置当前方块
    /// </summary>
    /// <param name="cur"></param>
    /// <param name="pre"></param>
    public void Func_设置位置(Piece cur, Piece pre)
    {
        // Places cur beside pre along cur's own direction, at the sum of the two radii. up_left
        // and up_right still step forward, while left_up and right_up step sideways. For example,
        // pre at (0,-0.5,0) with both radii 0.5 and cur up gives (0,-0.5,1).
        if (cur.dir == Dir.left)
        {
            cur.pos = pre.pos + Vector3.left * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.right)
        {
            cur.pos = pre.pos + Vector3.right * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.up)
        {
            cur.pos = pre.pos + Vector3.forward * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.up_left)
        {
            cur.pos = pre.pos + Vector3.forward * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.up_right)
        {
            cur.pos = pre.pos + Vector3.forward * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.right_up)
        {
            cur.pos = pre.pos + Vector3.right * (pre.radius + cur.radius);
        }
        else if (cur.dir == Dir.left_up)
        {
            cur.pos = pre.pos + Vector3.left * (pre.radius + cur.radius);
        }
    }

    /// <summary>
    /// 设置地图的位置
    /// </summary>
    public void Func_设置当前地图元素位置(Map[] Map)
    {
        // The first segment starts at (0,-0.5,0). Each later segment's first piece follows the
        // previous segment's last piece, so the whole level is one continuous path.
        for (int i = 0; i < Map.Length; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < Map[i].arr.Length; j++)
                {
                    if (j == 0)
                    {
                        Map[i].arr[j].pos = new Vector3(0, -0.5f, 0);
                    }
                    else
                    {
                        Func_设置位置(Map[i].arr[j], Map[i].arr[j - 1]);
                    }
                }
            }
            else
            {
                for (int j = 0; j < Map[i].arr.Length; j++)
                {
                    if (j == 0)
                    {
                        Func_设置位置(Map[i].arr[j], Map[i - 1].arr[Map[i - 1].arr.Length - 1]);
                    }
                    else
                    {
                        Func_设置位置(Map[i].arr[j], Map[i].arr[j - 1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置地图的位置
    /// </summary>
    public void Func_设置当前地图元素位置(Map[] Map, Map[] PreMap)
    {
        // Differs from the one-argument overload only in where it starts. The first piece follows
        // the last piece of PreMap's last segment, so this level continues where PreMap ends.
        for (int i = 0; i < Map.Length; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < Map[i].arr.Length; j++)
                {
                    if (j == 0)
                    {
                        Func_设置位置(Map[i].arr[j], PreMap[PreMap.Length - 1].arr[PreMap[PreMap.Length - 1].arr.Length - 1]);
                    }
                    else
                    {
                        Func_设置位置(Map[i].arr[j], Map[i].arr[j - 1]);
                    }
                }
            }
            else
            {
                for (int j = 0; j < Map[i].arr.Length; j++)
                {
                    if (j == 0)
                    {
                        Func_设置位置(Map[i].arr[j], Map[i - 1].arr[Map[i - 1].arr.Length - 1]);
                    }
                    else
                    {
                        Func_设置位置(Map[i].arr[j], Map[i].arr[j - 1]);
                    }
                }
            }
        }
    }


    #region Func_获取动画长度
    /// <summary>
    /// Returns the length in seconds of the first clip named name in the animator's controller. If
    /// no clip matches, it falls back to the clip at index 0.
    /// </summary>
    float Func_获取动画时间长度(Animator ator, string name)
    {
        RuntimeAnimatorController rtaac = ator.runtimeAnimatorController;
        AnimationClip[] clips = rtaac.animationClips;
        int num = 0;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
            {
                num = i;
                break;
            }
        }
        return clips[num].length;
    }
    #endregion

    #region 终点小人动画
    /// <summary>
    /// Plays the end-of-level sequence at the following level's start. The child named player2
    /// turns, one of three GamePool effect pairs plus a heart effect and a sound play, and after
    /// 0.5 s an animation chosen by Player2Type plays twice before idle. It reads
    /// list_list[cur_new_map.Length] before its first yield, so it must be started before Func_下一关
    /// shifts list_list. Only the cached animator is used after the yield.
    /// </summary>
    IEnumerator Func_终点小人动画()
    {
        int index = cur_new_map.Length;
        Animator ator = list_list[index][0].gameObject.transform.Find("player2").GetComponent<Animator>();
        ator.transform.DORotate(Vector3.up * 270, 0.5f, RotateMode.FastBeyond360);
        // Draws rand in 0..0.9. Below 0.3 plays the first effect pair, below 0.6 the second, and
        // otherwise the third. Each effect sits one unit below the start piece.
        float rand = UnityEngine.Random.Range(0f, 0.9f);
        if (rand < 0.3f)
        {
            GamePool.Spawn气球(this);
           ParticleSystem ps1 = GamePool.Spawn通过终点放气球(this);
            ps1.transform.position = list_list[index][0].transform.position - Vector3.up * 1f;
            ps1.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        }
        else if (rand < 0.6f)
        {
            GamePool.Spawn小卡片(this);
            ParticleSystem ps2 = GamePool.Spawn通过终点放小卡片(this);
            ps2.transform.position = list_list[index][0].transform.position - Vector3.up * 1f;
            ps2.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        }
        else if (rand < 0.9f)
        {
            GamePool.Spawn火箭发射(this);
            ParticleSystem ps0 = GamePool.Spawn通过终点放烟花(this);
            ps0.transform.position = list_list[index][0].transform.position - Vector3.up * 1f;
        }
        ParticleSystem ps = GamePool.Spawn心型特效(this);
        ps.transform.position = ator.transform.position + Vector3.up * 1 + new Vector3(-0.5f, 0, 0);

        GamePool.Spawn终点相遇(this);
        yield return new WaitForSeconds(0.5f);
        Player2Type type = ator.gameObject.GetComponent<Player_2>().type;
        if (type == Player2Type.cube || type == Player2Type.girl || type == Player2Type.chiken || type == Player2Type.penigem)
        {
            ator.Play("Jump", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Jump"));
            ator.Play("Jump", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Jump"));
            ator.Play("Idle1", 0, 0);
        }
        else if (type == Player2Type.owl)
        {
            ator.Play("Talk", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Rolling"));
            ator.Play("Talk", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Rolling"));
            ator.Play("Idle2", 0, 0);
        }
        else if (type == Player2Type.animal)
        {
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Rolling"));
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度(ator, "Rolling"));
            ator.Play("Idle2", 0, 0);
        }
    }
    #endregion

    #region 通过存盘点函数
    /// <summary>
    /// 通过存盘点函数
    /// </summary>
    public void Func_通过一个存盘点()
    {
        // Runs when a segment is finished. It restarts the music and clears per-segment counters.
        // It advances count_存盘点 and Cur_Command_Index together, so list_list, cur_new_map and the
        // command lists all point at the new segment.
        if (DDPool.GetMusicEnabled())
        {
            DDPool.StopMusic();
            DDPool.PlayMusic("背景音", true);
        }
        //存盘点清零temp
        player.temp_speed = 0;
        //失败次数清零
        Count_失败次数 = 0;
        //移动指令清零
        cm_index = 0;
        //存盘点记数++
        count_存盘点++;
        Cur_Command_Index++;


        // After the level's last segment, count_存盘点 equals cur_new_map.Length, and the weather is
        // left for Func_下一关 to set.
        if (count_存盘点 < cur_new_map.Length)
        {
            Func_产生天气(cur_new_map[count_存盘点].map_index);
        }

		// Any drop still running on the segment just left is stopped.
		Func_地图停止掉落();
    }
    #endregion

    #region 下一关
    /// <summary>
    /// 下一关
    /// </summary>
    public void Func_下一关()
    {
        // Moves play to the following level. It resets counters, starts the end sequence and
        // raises CurrentLevel. It queues the old segments for deletion and promotes next to
        // current. Then it generates and saves a new following level and builds it over the next
        // frames.
        speed_失败前的速度 = 0;
        speed_通过存盘点的速度 = 0;
        //重置参数
        count_存盘点 = 0;
        Cur_Command_Index = 0;
        Count_失败次数 = 0;
        count_连续吃到钻石 = 0;
        count_中心点击 = 0;
        cm_index = 0;
        if (player && player.speed_ps && player.speed_ps.gameObject.activeSelf)
        {
            player.speed_ps.gameObject.SetActive(false);
        }
        if (cor_小人动画 != null)
        {
            StopCoroutine(cor_小人动画);
        }
        // Started before list_list is shifted, so the coroutine's lookup at cur_new_map.Length
        // still finds the start where player2 stands.
        cor_小人动画 = StartCoroutine(Func_终点小人动画());


        // Raised before the pools and the segment count are computed, so both use the level being
        // entered. The new following level is seeded with this number.
        GamePref.sInstance.CurrentLevel += 1;

        Func_根据当前等级设置障碍池();
        DDEvent.SendEvent(GameEventType.进入下一关);


        //协程删除垃圾
        for (int i = 0; i < cur_new_map.Length; i++)
        {
            // The finished level's lists are queued for deletion, then removed from the front, so
            // list_list[0] becomes the promoted level's first segment. With 3 finished segments,
            // RemoveAt(0) runs three times.
            list_new_垃圾.Add(list_list[i]);
        }
        for (int i = 0; i < cur_new_map.Length; i++)
        {
            list_list.RemoveAt(0);
        }


        //地图数组数据传递完毕
        cur_new_map = next_new_map;
        //指令数据传递
        cur_new_cm_list.Clear();
        // The elements are copied, so cur_new_cm_list stays a separate list and clearing
        // next_new_cm_list afterwards does not empty it.
        cur_new_cm_list.AddRange(next_new_cm_list);
        next_new_cm_list.Clear();


        //生成地图数据
        next_new_map = new Map[Func_产生多少个小关()];
        for (int i = 0; i < next_new_map.Length; i++)
        {
            next_new_map[i] = Func_生成一个Map(Func_返回一个小关多长(), true, true, true);
        }
        // The new following level is positioned after the last piece of the level just promoted.
        Func_设置当前地图元素位置(next_new_map, cur_new_map);

        if (cor_删除垃圾 != null)
        {
            StopCoroutine(cor_删除垃圾);
        }
        // The restarted coroutine begins again at the first queued list and passes over pieces it
        // has already destroyed.
        cor_删除垃圾 = StartCoroutine(Func_删除垃圾());
        MapJson json = new MapJson(cur_new_map, next_new_map);
        string json_temp = DDJson.ToJson(json);
        // The save is rewritten with the new pair before the new level is visible, so a later
        // Start reads this pair.
        File.WriteAllText(path, json_temp);
        //指令数据生成
        Func_根据数组生成指令(next_new_map, ref next_new_cm_list);

        //生成天气环境
        Func_产生天气(cur_new_map[count_存盘点].map_index);

        // The new following level's segments are added to list_list over the next frames, not in
        // this call.
        StartCoroutine(Func_1秒内生成下一关());

    }
    #endregion

    #region 1秒内生成下一关
    /// <summary>
    /// Builds the new following level one segment at a time. It waits on each coroutine so
    /// list_list keeps segment order, and each segment takes about a second. Only after all
    /// segments exist does it add the arrow, number and character at index cur_new_map.Length.
    /// </summary>
    public IEnumerator Func_1秒内生成下一关()
    {
        for (int i = 0; i < next_new_map.Length; i++)
        {
            if (i == 0)
            {
                yield return StartCoroutine(E_Func_根据数组实例化地图(next_new_map[i].arr, next_new_map[i].map_index));
            }
            else
            {
                int number = Func_计算百分比(next_new_map, i);
                yield return StartCoroutine(E_Func_根据数组实例化地图_存盘点(next_new_map[i].arr, next_new_map[i].map_index, number));
            }
        }


        //关卡数字（下一关）
        list_list[cur_new_map.Length][0].Func_显示箭头();
        Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel + 1, list_list[cur_new_map.Length][0].transform);

        Func_在终点实例化随机动物或者小女孩(list_list[cur_new_map.Length][0].transform);
    }
    #endregion


    /// <summary>
    /// 产生天气
    /// </summary>
    public void Func_产生天气(int number)
    {
        // Chooses weather by map_index: 1-3 and 7-9 give snow, 4-6 and anything under 1 give the
        // energy field, 10-12 rain, 13-16 stars, 17-20 poison, 21-24 yezi_prefab and 25-27 flash.
        // 28 and above leave the current weather unchanged. An existing weather object is replaced
        // only when its GameObject name differs from the expected one.
        if (number == 1 || number == 2 || number == 3 || number == 7 || number == 8 || number == 9)
        {
            if (weather != null)
            {
                if (weather.name != "Weather_Snowing")
                {
                    Destroy(weather.gameObject);

                    // Each new instance is placed first, and its resulting world position is then
                    // passed to Func_设置跟随角色.
                    weather = Instantiate(snow_prefab);
                    weather.transform.localPosition = new Vector3(-10.7f, 3.1f, 14.7f);
                     weather.transform.localRotation =Quaternion.Euler(new Vector3(-90, 90, 0));

                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(snow_prefab);
                weather.transform.localPosition = new Vector3(-10.7f, 3.1f, 14.7f);
                weather.transform.localRotation = Quaternion.Euler(new Vector3(-90, 90, 0));
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 9)
        {
            if (weather != null)
            {
                if (weather.name != "EnergyField")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(energyField_prefab);
                    weather.transform.localPosition = new Vector3(0, -6, 0);
                    weather.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(energyField_prefab);
                weather.transform.localPosition = new Vector3(0, -6, 0);
                weather.transform.localRotation = Quaternion.Euler(Vector3.zero);
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 13)
        {
            if (weather != null)
            {
                if (weather.name != "Rain")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(rain_prefab);
                    weather.transform.localPosition = new Vector3(0, 6, 6);
                    weather.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(rain_prefab);
                weather.transform.localPosition = new Vector3(0, 6, 0);
                weather.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 17)
        {
            if (weather != null)
            {
                if (weather.name != "Star_weather")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(star_prefab);
                    // The star, poison, yezi and flash weather sit at the world origin. The
                    // earlier kinds use local offsets, which act as world positions because
                    // Instantiate without a parent creates root objects.
                    weather.transform.position = Vector3.zero;
                    weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(star_prefab);
                weather.transform.position = Vector3.zero;
                weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 21)
        {
            if (weather != null)
            {
                if (weather.name != "poison")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(posion_prefab);
                    weather.transform.position = Vector3.zero;
                    weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(posion_prefab);
                weather.transform.position = Vector3.zero;
                weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 25)
        {
            if (weather != null)
            {
                if (weather.name != "yezi")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(yezi_prefab);
                    weather.transform.position = Vector3.zero;
                    weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(yezi_prefab);
                weather.transform.position = Vector3.zero;
                weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
        else if (number < 28)
        {
            if (weather != null)
            {
                if (weather.name != "flash")
                {
                    Destroy(weather.gameObject);
                    weather = Instantiate(flash_prefab);
                    weather.transform.position = Vector3.zero;
                    weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                    weather.Func_设置跟随角色(true, weather.transform.position);
                }
            }
            else
            {
                weather = Instantiate(flash_prefab);
                weather.transform.position = Vector3.zero;
                weather.transform.rotation = Quaternion.Euler(Vector3.zero);
                weather.Func_设置跟随角色(true, weather.transform.position);
            }
        }
    }

    /// <summary>
    /// Accessor over count_失败次数, which is serialized so it appears in the inspector.
    /// </summary>
    public int Count_失败次数
    {
        get
        {
            return count_失败次数;
        }
        set
        {
            count_失败次数 = value;
        }
    }

    #region 开始游戏
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void Func_开始或者重玩()
    {
        // In the Start state this begins play: it runs the intro camera coroutine and switches to
        // Game. In any other state it reloads the main scene, which runs Start again from scratch.
        if (Cur_State == GameState.Start)
        {
            GamePool.Spawn按钮点击(this);
            MainUIRoot.Instance.Func_退出首页进入游戏();
            StartCoroutine(Func_StartMove());
            Cur_State = GameState.Game;
        }
        else
        {
            GamePool.Spawn按钮点击(this);
            DDLoadLevel.LoadRoot(DALTELIO_SceneName.main);
        }
    }
    #endregion


    /// <summary>
    /// Holds the player after a restart until the screen is tapped. While waiting, run is off, the
    /// animator plays at half speed and the tap prompt shows. A tap counts only when Is_Load_Vip is
    /// false and no UI element is selected. The animator speed saved on entry is then restored.
    /// </summary>
    public IEnumerator Func_失败继续()
    {
        player.exit_start = false;
        var tempSpeed = player.ator.speed;
        player.ator.speed = 0.5f;
        player.run = false;
        taptorun.Func_动画();
        while (true)
        {
            yield return null;
            if (Input.GetMouseButtonDown(0) && !Is_Load_Vip && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
            {
                taptorun.Func_停止动画();
                break;
            }
        }

        player.ator.speed = tempSpeed;
        player.run = true;
    }
    #region 失败继续当前关卡

    /// <summary>
    /// 继续当前关卡保存
    /// </summary>
    public void Func_继续当前关卡()
    {
        // Music restarts before the ad is checked.
        GamePool.Spawn按钮点击(this);
        MainUIRoot.Instance.Func_点击SaveMe_lowSpeed_Skip();
        if (DDPool.GetMusicEnabled())
        {
            DDPool.StopMusic();
            DDPool.PlayMusic("背景音", true, false);
        }
        // With a reward ad ready, play continues only if the ad reports success. Otherwise it
        // continues at once, whether or not a page ad is ready.
        if (DDAd.sInstance.RewardAdIsReady())
        {
            DDAd.sInstance.RewardAdShow((bool aSuccess) =>
            {
                if (aSuccess)
                {
                    _Func_继续当前关卡();
                }
            });
        }
        else if (DDAd.sInstance.PageAdIsReady())
        {
            _Func_继续当前关卡();
        }
        else
        {
            _Func_继续当前关卡();
        }
    }


    /// <summary>
    /// Restarts the segment in play with the selected character. It undoes the drop on every piece
    /// and rewinds touch points and eaten diamonds. It moves or respawns the player at the
    /// segment's first piece with the saved speed, resets the camera, colliders and obstacles,
    /// returns to Game and waits for a tap.
    /// </summary>
    public void _Func_继续当前关卡()
    {
        //重置地图
        Func_重置地图();
        //数据归零
        count_连续吃到钻石 = 0;
        count_中心点击 = 0;
        cm_index = 0;
        //颤动 停
        tw.Kill();

        //路径障碍归零
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            // passed is cleared on every piece of the segment so the run counts again.
            list_list[count_存盘点][i].passed = false;
            if (list_list[count_存盘点][i].touch && list_list[count_存盘点][i].touch.tws != null)
            {
                list_list[count_存盘点][i].touch.Func_取消动画();
            }
        }
        #region 重新创建实际吃到的钻石
        int count_钻石 = 0;
        // Diamonds eaten on this segment are recreated on their pieces and counted. Eaten diamonds
        // on earlier segments stay gone.
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].is_diamond && list_list[count_存盘点][i].is_eat)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list_list[count_存盘点][i].transform);
                list_list[count_存盘点][i].is_diamond = true;
                list_list[count_存盘点][i].is_eat = false;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
                count_钻石++;
            }
        }
        #endregion

        // useed_CM is set on pieces that have a touch point and cleared on all others.
        for (int num = 0; num < list_list[count_存盘点].Count; num++)
        {
            if (list_list[count_存盘点][num].touch != null)
            {
                list_list[count_存盘点][num].useed_CM = true;
            }
            else
            {
                list_list[count_存盘点][num].useed_CM = false;
            }
        }



        // A missing player is created at the segment start. An existing penguin from slow mode is
        // swapped for the selected character before it is moved there.
        if (player == null)
        {

            player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type), cur_new_map[count_存盘点].arr[0].pos + Vector3.up * 0.5f, Quaternion.identity);
            player.Func_重置状态();
            player.ator.Play("Run");
            // speed_通过存盘点的速度 of 0 means no speed was recorded since the level began, so the
            // level's starting speed is used.
            if (speed_通过存盘点的速度 == 0)
            {
                player.Func_根据关卡等级设置初始速度();
            }
            else
            {
                player.Speed = speed_通过存盘点的速度;
            }
        }
        else
        {
            if (player.type == PlayerType.penguin)
            {
                Destroy(player.gameObject);
                player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type));
            }
            player.transform.position = cur_new_map[count_存盘点].arr[0].pos + Vector3.up * 0.5f;
            player.Func_重置状态();
            player.ator.Play("Run");
            if (speed_通过存盘点的速度 == 0)
            {
                player.Func_根据关卡等级设置初始速度();
            }
            else
            {
                player.Speed = speed_通过存盘点的速度;
            }
        }


        player.transform.rotation = Quaternion.Euler(Vector3.zero);
        if (!gameshadow.gameObject.activeSelf)
        {
            gameshadow.gameObject.SetActive(true);
        }
        gameshadow.Func_设置阴影跟随的角色(player);
        player.dir = Vector3.forward;
        player.run = false;


        if (player.tw_cam != null)
        {
            player.tw_cam.Kill();
        }
        // Camera tweens are killed before the tilt and target are reset, so a running tween cannot
        // overwrite them.
        DALTELIO_Camera.Instance.tw1.Kill();
        DALTELIO_Camera.Instance.tw2.Kill();
        DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
        DALTELIO_Camera.Instance.target = player.transform;
        // On the level's first segment, the player2 character and the Box011 child of the first
        // start piece are hidden. Pieces left from the previous level are deactivated at once
        // instead of waiting for deletion.
        if (count_存盘点 == 0)
        {
            Transform[] children = list_list[0][0].GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].gameObject.CompareTag("player2"))
                {
                    children[i].gameObject.SetActive(false);
                    break;
                }
            }

            list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);

            for (int i = 0; i < list_new_垃圾.Count; i++)
            {
                for (int j = 0; j < list_new_垃圾[i].Count; j++)
                {
                    if (list_new_垃圾[i][j] != null)
                    {
                        if (list_new_垃圾[i][j].gameObject.activeSelf)
                        {
                            list_new_垃圾[i][j].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        //重置碰撞体
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].piece.type == PieceType.col_cuboid ||
                list_list[count_存盘点][i].piece.type == PieceType.row_cuboid)
            {
                list_list[count_存盘点][i].Func_重置Hit碰撞体();
            }
        }
        //重置障碍
        Func_重置障碍();
        // Game only stores the state, so no failure logic runs.
        Cur_State = GameState.Game;

        Func_修正进度条(count_钻石);





        if (_失败标志 != null)
        {
            Destroy(_失败标志.gameObject);
        }

        // The player stays still until a tap resumes running.
        StartCoroutine(Func_失败继续());
    }

    /// <summary>
    /// Recomputes progress from the segments already passed, counting arr.Length - 1 pieces per
    /// segment. For example, segments of 21, 31 and 51 pieces give a total of 100. On segment 2 the
    /// passed count is 50, the bar is 50/100 of 375 = 187.5 wide, and the score text shows the
    /// saved Score plus 50.
    /// </summary>
    void Func_修正进度条(int count)
    {
        float f_count_all = 0f;
        for (int i = 0; i < Instance.cur_new_map.Length; i++)
        {
            f_count_all += Instance.cur_new_map[i].arr.Length - 1;
        }
        float f_count = 0f;
        for (int i = 0; i < Instance.cur_new_map.Length; i++)
        {
            if (i < count_存盘点)
                f_count += Instance.cur_new_map[i].arr.Length - 1;
        }
        // 375 is the bar's full width in UI units, and 28 its fixed height.
        MainUIRoot.Instance.slider.sizeDelta = new Vector2(((f_count / f_count_all) * 375f), 28);
        MainUIRoot.Instance.text_score.text = (GamePref.sInstance.Score + (int)f_count).ToString();
        MainUIRoot.Instance.text_food.text = GamePref.sInstance.Food_Count.ToString();
        player.score = (int)f_count;
    }

    /// <summary>
    /// Bar-only form of Func_修正进度条. It leaves the score and food texts and player.score unchanged.
    /// </summary>
    void Func_跳过修正进度条()
    {
        float f_count_all = 0f;
        for (int i = 0; i < Instance.cur_new_map.Length; i++)
        {
            f_count_all += Instance.cur_new_map[i].arr.Length - 1;
        }
        float f_count = 0f;
        for (int i = 0; i < Instance.cur_new_map.Length; i++)
        {
            if (i < count_存盘点)
                f_count += Instance.cur_new_map[i].arr.Length - 1;
        }
        MainUIRoot.Instance.slider.sizeDelta = new Vector2(((f_count / f_count_all) * 375f), 28);
    }
    #endregion

    #region 点击lowSpeed
    public void Func_点击lowSpeed()
    {
        // Enters slow mode after a successful reward ad, or at once when no reward ad is ready.
        GamePool.Spawn按钮点击(this);
        MainUIRoot.Instance.Func_点击SaveMe_lowSpeed_Skip();
        if (DDAd.sInstance.RewardAdIsReady())
        {
            DDAd.sInstance.RewardAdShow((bool aSuccess) =>
            {
                if (aSuccess)
                {
                    Func_New_进入慢速模式();
                }

            });
        }
        else
        {
            Func_New_进入慢速模式();
        }
    }

    /// <summary>
    /// Restarts the segment in play like _Func_继续当前关卡, but with a penguin at a fixed speed of 1.8
    /// and slow-mode music. A penguin also prevents Func_地图掉落 from starting a drop.
    /// </summary>
    void Func_New_进入慢速模式()
    {
        Func_重置地图();
        #region 数据归零
        count_连续吃到钻石 = 0;
        count_中心点击 = 0;
        cm_index = 0;
        #endregion

        #region 路径障碍归零 
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            list_list[count_存盘点][i].passed = false;
            if (list_list[count_存盘点][i].touch && list_list[count_存盘点][i].touch.tws != null)
            {
                list_list[count_存盘点][i].touch.Func_取消动画();
            }
        }
        #endregion
        #region 重新创建实际吃到的钻石
        int count_钻石 = 0;
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].is_diamond && list_list[count_存盘点][i].is_eat)
            {
                DALTELIO_Food food = Instantiate(prefab_food, list_list[count_存盘点][i].transform);
                list_list[count_存盘点][i].is_diamond = true;
                list_list[count_存盘点][i].is_eat = false;
                food.transform.localPosition = new Vector3(0, 0.9f, 0);
                food.transform.DORotate(Vector3.up * 360, 5, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
                count_钻石++;
            }
        }
        #endregion

        for (int num = 0; num < list_list[count_存盘点].Count; num++)
        {
            if (list_list[count_存盘点][num].touch != null)
            {
                list_list[count_存盘点][num].useed_CM = true;
            }
            else
            {
                list_list[count_存盘点][num].useed_CM = false;
            }
        }

        // The player is always destroyed here, so the penguin is built whatever character was
        // selected.
        if (player != null)
        {
            Destroy(player.gameObject);
            player = null;
        }
        if (player == null)
        {

            // The penguin is placed 0.5 above the segment's first scene piece, not at the stored
            // Piece position.
            player = Instantiate(Func_根据动物类型加载prefab(PlayerType.penguin));
            player.transform.position = list_list[count_存盘点][0].transform.position + Vector3.up * 0.5f;
            player.transform.rotation = Quaternion.Euler(Vector3.zero);
            player.Func_重置状态();
            player.Speed = 1.8f;
            player.ator.Play("Run", 0, 0f);
            if (!gameshadow.gameObject.activeSelf)
            {
                gameshadow.gameObject.SetActive(true);
            }
            gameshadow.Func_设置阴影跟随的角色(player);
        }


        if (player.tw_cam != null)
        {
            player.tw_cam.Kill();
        }
        DALTELIO_Camera.Instance.tw1.Kill();
        DALTELIO_Camera.Instance.tw2.Kill();
        DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
        DALTELIO_Camera.Instance.target = player.transform;

        if (count_存盘点 == 0)
        {
            Transform[] children = list_list[0][0].GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].gameObject.CompareTag("player2"))
                {
                    children[i].gameObject.SetActive(false);
                    break;
                }
            }

            list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);

            for (int i = 0; i < list_new_垃圾.Count; i++)
            {
                for (int j = 0; j < list_new_垃圾[i].Count; j++)
                {
                    if (list_new_垃圾[i][j] != null)
                    {
                        if (list_new_垃圾[i][j].gameObject.activeSelf)
                        {
                            list_new_垃圾[i][j].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        //重置碰撞体
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].piece.type == PieceType.col_cuboid ||
                list_list[count_存盘点][i].piece.type == PieceType.row_cuboid)
            {
                list_list[count_存盘点][i].Func_重置Hit碰撞体();
            }
        }
        //重置障碍
        Func_重置障碍();
        Cur_State = GameState.Game;

        // The slow-mode track replaces the background music for as long as the penguin runs.
        if (DDPool.GetMusicEnabled())
        {
            DDPool.StopMusic();
            DDPool.PlayMusic("慢速背景音乐", true);
        }
        //修正进度条
        Func_修正进度条(count_钻石);

        if (_失败标志 != null)
        {
            Destroy(_失败标志.gameObject);
        }

        StartCoroutine(Func_失败继续());
    }
    #endregion

    #region 跳过当前关卡
    /// <summary>
    /// 跳过当前关卡
    /// </summary>
    public void Func_点击Skip()
    {
        // Restarts the music, then skips after a successful reward ad, or at once when no reward
        // ad is ready.
        GamePool.Spawn按钮点击(this);
        MainUIRoot.Instance.Func_点击SaveMe_lowSpeed_Skip();
        if (DDPool.GetMusicEnabled())
        {
            DDPool.StopMusic();
            DDPool.PlayMusic("背景音", true, false);
        }
        if (DDAd.sInstance.RewardAdIsReady())
        {
            DDAd.sInstance.RewardAdShow((bool aSuccess) =>
            {
                if (aSuccess)
                {
                    Func_跳过当前关卡();
                }

            });
        }
        else
        {
            Func_跳过当前关卡();
        }
    }

    /// <summary>
    /// Moves the player past the segment in play. When segments remain, it passes one and resumes
    /// at the next segment's start at the speed held before failing. On the last segment it runs
    /// Func_下一关 and places the player at the new level's start. With 3 segments, count_存盘点 0 or 1
    /// moves to the next segment and 2 moves to the next level.
    /// </summary>
    private void Func_跳过当前关卡()
    {
        //重置地图
        Func_重置地图();
        //停止韦达变量
        DALTELIO_Camera.Instance.tw1.Kill();
        DALTELIO_Camera.Instance.tw2.Kill();
        count_连续吃到钻石 = 0;

        //恢复变量
        count_中心点击 = 0;
        cm_index = 0;

        //当角色为null
        if (player == null)
        {
            //实例化人物
            player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type), cur_new_map[count_存盘点].arr[0].pos + Vector3.up * 0.5f, Quaternion.identity);
        }
        else
        {
            if (player.type == PlayerType.penguin)
            {
                Destroy(player.gameObject);
                player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type));
            }
        }
        player.Func_重置状态();
        player.ator.Play("Run", 0, 0f);

        #region 角色还没有通过最后一个存盘点
        // cur_new_map.Length - 2 is the last index that still has a following segment in this
        // level.
        if (count_存盘点 <= cur_new_map.Length - 2)
        {
            GamePool.Spawn角色过存盘点(this);
            Func_通过一个存盘点();

            // Recorded after Func_重置状态, so a later continue restores this speed instead of the
            // level's starting speed.
            speed_通过存盘点的速度 = player.Speed;

            player.transform.position = cur_new_map[count_存盘点].arr[0].pos + Vector3.up * 0.5f;
            player.transform.rotation = Quaternion.Euler(Vector3.zero);
            // speed_失败前的速度 is the highest speed at a failure, so the skip keeps the pace already
            // reached.
            player.Speed = speed_失败前的速度;
            if (!gameshadow.gameObject.activeSelf)
            {
                gameshadow.gameObject.SetActive(true);
            }
            gameshadow.Func_设置阴影跟随的角色(player);

            if (player.tw_cam != null)
            {
                player.tw_cam.Kill();
            }
            DALTELIO_Camera.Instance.tw1.Kill();
            DALTELIO_Camera.Instance.tw2.Kill();
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
            DALTELIO_Camera.Instance.target = player.transform;

            Cur_State = GameState.Game;

            Func_跳过修正进度条();

            // The percentage label on the segment just entered is hidden.
            Transform Bill = list_list[count_存盘点][0].transform.Find("Bill");
            if (Bill != null && Bill.gameObject.activeSelf)
            {
                Bill.gameObject.SetActive(false);
            }

            if (_失败标志 != null)
            {
                Destroy(_失败标志.gameObject);
            }


            StartCoroutine(Func_失败继续());
        }
        #endregion
        #region 角色已经通过最后一个存盘点， 直接强行过最后一个存盘点
        else
        {
            player.run = false;

            #region 下一关

            // After Func_下一关, count_存盘点 is 0, so the positions below refer to the promoted level's
            // first start piece.
            Func_下一关();
            player.transform.position = cur_new_map[count_存盘点].arr[0].pos + Vector3.up * 0.5f;
            player.transform.rotation = Quaternion.Euler(Vector3.zero);
            if (!gameshadow.gameObject.activeSelf)
            {
                gameshadow.gameObject.SetActive(true);
            }
            gameshadow.Func_设置阴影跟随的角色(player);

            #region 分数
     

                // The player's score is added to the saved Score and then cleared.
                GamePref.sInstance.Score += player.score;
            player.score = 0;
            #endregion

            if (player.tw_cam != null)
            {
                player.tw_cam.Kill();
            }
            DALTELIO_Camera.Instance.isShot = false;
            DALTELIO_Camera.Instance.tw1.Kill();
            DALTELIO_Camera.Instance.tw2.Kill();
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
            DALTELIO_Camera.Instance.target = player.transform;

            Cur_State = GameState.Game;

            player.StartCoroutine(player.Func_到达下一关动画跳过版());

            //修正进度条
            Func_跳过修正进度条();

            if (_失败标志 != null)
            {
                Destroy(_失败标志.gameObject);
            }
            #endregion
        }
        #endregion

        //重置碰撞体
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].piece.type == PieceType.col_cuboid ||
                list_list[count_存盘点][i].piece.type == PieceType.row_cuboid)
            {
                list_list[count_存盘点][i].Func_重置Hit碰撞体();
            }
        }
    }


    #endregion

    #region 下10关

    /// <summary>
    /// Jumps ten levels ahead and rebuilds everything in one frame. It destroys all live pieces,
    /// resets counters, and generates, saves and builds a new current and following level. It then
    /// resets the player and camera to the first start piece and empties the progress UI.
    /// </summary>
    public void Func_下10关()
    {
        Cur_State = GameState.Start;
        GamePref.sInstance.CurrentLevel += 10;

        for (int i = 0; i < list_list.Count; i++)
        {
            for (int j = 0; j < list_list[i].Count; j++)
            {
                Destroy(list_list[i][j].gameObject);
            }
        }
        list_list.Clear();

        speed_失败前的速度 = 0;
        speed_通过存盘点的速度 = 0;
        //重置参数
        count_存盘点 = 0;
        Cur_Command_Index = 0;
        Count_失败次数 = 0;
        count_连续吃到钻石 = 0;
        count_中心点击 = 0;
        cm_index = 0;
        if (player && player.speed_ps && player.speed_ps.gameObject.activeSelf)
        {
            player.speed_ps.gameObject.SetActive(false);
        }
        Func_根据当前等级设置障碍池();
        if (DDPool.GetMusicEnabled())
        {
            DDPool.StopMusic();
            DDPool.PlayMusic("背景音", true, false);
        }

        Cur_State = GameState.Start;
        DALTELIO_Camera.Instance.tw1.Kill();
        DALTELIO_Camera.Instance.tw2.Kill();
        DDEvent.SendEvent(GameEventType.进入下一关);
        // Seeded segment count for the new current level.
        int count_map = Func_产生多少个小关();
        //地图数组数据传递完毕
        cur_new_map = new Map[count_map];
        for (int i = 0; i < cur_new_map.Length; i++)
        {
            cur_new_map[i] = Func_生成一个Map(Func_返回一个小关多长(), true, true, true);
        }
        Func_设置当前地图元素位置(cur_new_map);

        // The following level gets one more segment when the count is 7 or less, so 3 becomes 4
        // and 8 stays 8.
        if (count_map <= 7)
        {
            count_map += 1;
        }

        next_new_map = new Map[count_map];
        for (int i = 0; i < next_new_map.Length; i++)
        {
            next_new_map[i] = Func_生成一个Map(Func_返回一个小关多长(), true, true, true);
        }
        Func_设置当前地图元素位置(next_new_map, cur_new_map);

        MapJson json = new MapJson(cur_new_map, next_new_map);
        string json_temp = DDJson.ToJson(json);
        File.WriteAllText(path, json_temp);

        #region 地图实例化
        for (int i = 0; i < cur_new_map.Length; i++)
        {
            if (i == 0)
            {
                Func_根据数组实例化地图(cur_new_map[i].arr, cur_new_map[i].map_index);
            }
            else
            {
                int number = Func_计算百分比(cur_new_map, i);
                Func_根据数组实例化地图_存盘点(cur_new_map[i].arr, cur_new_map[i].map_index, number);
            }

        }

        for (int i = 0; i < next_new_map.Length; i++)
        {
            if (i == 0)
            {
                Func_根据数组实例化地图(next_new_map[i].arr, next_new_map[i].map_index);
            }
            else
            {
                int number = Func_计算百分比(next_new_map, i);
                Func_根据数组实例化地图_存盘点(next_new_map[i].arr, next_new_map[i].map_index, number);
            }

        }

        list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);
        Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel, list_list[0][0].transform);
        Func_隐藏start的关卡数字(list_list[0][0].transform);
        Func_根据数组生成指令(cur_new_map, ref cur_new_cm_list);



        //关卡数字（下一关）
        list_list[cur_new_map.Length][0].Func_显示箭头();
        Func_实例化start起点的数字(GamePref.sInstance.CurrentLevel + 1, list_list[cur_new_map.Length][0].transform);
        Func_根据数组生成指令(next_new_map, ref next_new_cm_list);
        //实例化随机动物
        Func_在终点实例化随机动物或者小女孩(list_list[cur_new_map.Length][0].transform);
        #endregion


        #region 天气
        Func_产生天气(cur_new_map[count_存盘点].map_index);
        #endregion

        #region 角色重置

        if (player != null)
        {
            speed_通过存盘点的速度 = 0;
            speed_失败前的速度 = 0;
            // A penguin from slow mode is replaced by the selected character. The camera is
            // detached first and retargeted afterwards.
            if (player.type == PlayerType.penguin)
            {
                DALTELIO_Camera.Instance.transform.SetParent(null);
                DALTELIO_Camera.Instance.target = null;

                Destroy(player.gameObject);
                player = Instantiate(Func_根据动物类型加载prefab(Cur_Player_Type));


                DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
                DALTELIO_Camera.Instance.target = player.transform;
                DALTELIO_Camera.Instance.isShot = true;
            }

            player.transform.localScale = Vector3.one;
            player.transform.position = list_list[0][0].transform.position + Vector3.up * 0.5f;
            player.transform.rotation = Quaternion.Euler(Vector3.zero);
            player.exit_start = false;
            player.die = false;
            player.Func_start界面动画();
            player.Func_根据关卡等级设置初始速度();
            player.run = false;
            player.dir = Vector3.forward;
            player.coll.enabled = true;
            player.temp_speed = 0;

            // delta_pos restores the camera offset recorded in Start.
            DALTELIO_Camera.Instance.transform.position = delta_pos + player.transform.position;
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            player.score = 0;
            if (!gameshadow.gameObject.activeSelf)
            {
                gameshadow.gameObject.SetActive(true);
            }
            gameshadow.Func_设置阴影跟随的角色(player);
        }

        #endregion


        // Hides the first object tagged player2 under the first start piece.
        Transform[] children = list_list[0][0].GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].gameObject.CompareTag("player2"))
            {
                children[i].gameObject.SetActive(false);
                break;
            }
        }
        // The level number and arrow are hidden again if they are showing.
        if (list_list[0][0].transform.Find("Point").gameObject.activeSelf)
        {
            list_list[0][0].transform.Find("Point").gameObject.SetActive(false);
            list_list[0][0].transform.Find("关卡箭头").gameObject.SetActive(false);
        }
        cm_index = 0;
        Cur_Command_Index = 0;
        count_存盘点 = 0;
        // The bar is emptied and the score text shows only the saved Score.
        MainUIRoot.Instance.slider.sizeDelta = new Vector2(0, 28);
        MainUIRoot.Instance.text_score.text = GamePref.sInstance.Score.ToString();
        MainUIRoot.Instance.text_food.text = GamePref.sInstance.Food_Count.ToString();

        if (_失败标志 != null)
        {
            Destroy(_失败标志.gameObject);
        }


        list_list[0][0].transform.Find("start/Box011").gameObject.SetActive(false);
    }
    #endregion

    #region 展示小地图
    /// <summary>
    /// 展示小地图
    /// </summary>
    public void Func_展示小地图()
    {
        // Switches to a top-down orthographic view above the failure marker. It pauses tw and
        // hides passed segments, scaled-down water effects and the main UI. _失败标志 must exist,
        // because the camera destination uses its position.
        if (tw != null)
        {
            tw.Pause();
        }
        // Does nothing further while the player scene is loaded. tw has already been paused by
        // then.
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
       

        GamePool.Spawn按钮点击(this);
        // Segments before count_存盘点 are deactivated.
        if (count_存盘点 > 0)
        {
            for (int i = 0; i < count_存盘点; i++)
            {
                for (int j = 0; j < list_list[i].Count; j++)
                {
                    list_list[i][j].gameObject.SetActive(false);
                }
            }
        }

        // Water effects whose parent is scaled below 1 on x are hidden. The array is kept for
        // Func_退出小地图.
        ps_water_arr = FindObjectsOfType<Ps_Water>();
        for (int i = 0; i < ps_water_arr.Length; i++)
        {
            if (ps_water_arr[i].transform.parent.localScale.x < 1f)
            {
                ps_water_arr[i].gameObject.SetActive(false);
            }
        }

        #region 关闭人物 

        MainUIRoot.Instance.gameObject.SetActive(false);
        mini_map_mask.gameObject.SetActive(true);
        DALTELIO_Camera.Instance.target = null;
        DALTELIO_Camera.Instance.transform.SetParent(null);
        // The camera moves 10 units above the marker over 1 s, looks straight down, and switches
        // to an orthographic size of 20.
        DALTELIO_Camera.Instance.transform.DOMove(_失败标志.transform.position + Vector3.up * 10f, 1f);
        DALTELIO_Camera.Instance.transform.DORotate(new Vector3(90, 0, 0), 1f);
        DALTELIO_Camera.Instance.GetComponent<Camera>().orthographic = true;
        DALTELIO_Camera.Instance.GetComponent<Camera>().orthographicSize = 20;

        #endregion

    }

    #endregion

    #region 退出小地图
    public void Func_退出小地图()
    {
        // Restores the UI and the perspective camera, hides the rainbow and resumes tw.
        GamePool.Spawn按钮点击(this);
        MainUIRoot.Instance.gameObject.SetActive(true);
        #region 地图彩虹和水效果
        if (ps_rainbow != null)
        {
            if (ps_rainbow.gameObject.activeSelf)
            {
                ps_rainbow.gameObject.SetActive(false);
            }
        }

        // Requires Func_展示小地图 to have run first, because ps_water_arr is filled only there.
        for (int i = 0; i < ps_water_arr.Length; i++)
        {
            if (!ps_water_arr[i].gameObject.activeSelf)
            {
                ps_water_arr[i].gameObject.SetActive(true);
            }
        }
        #endregion

        mini_map_mask.gameObject.SetActive(false);
        DALTELIO_Camera.Instance.target = null;
        DALTELIO_Camera.Instance.transform.SetParent(null);
        DALTELIO_Camera.Instance.Func_关闭小地图回到记录的位置();
        DALTELIO_Camera.Instance.GetComponent<Camera>().orthographic = false;

        if (tw != null)
        {
            tw.Play();
        }
    }

    #endregion

    #region 游戏失败
    /// <summary>
    /// Runs one second after a failure state is set. It counts the failure, plays the sound and the
    /// UI animation, and stops the speed effect.
    /// </summary>
    public IEnumerator Func_游戏失败()
    {
        yield return new WaitForSeconds(1f);


        #region 失败次数 
        Count_失败次数++;
        #endregion

        #region 失败音效
        GamePool.Spawn失败(this);
        #endregion

        if (player && player.speed_ps && player.speed_ps.gameObject.activeSelf)
        {
            player.speed_ps.gameObject.SetActive(false);
        }

        #region 失败动画
        MainUIRoot.Instance.StartCoroutine(MainUIRoot.Instance.Func_失败动画());
        #endregion

        if (_失败标志 != null)
        {
            Destroy(_失败标志.gameObject);
        }
        // The old marker is replaced by a new one at pos_失败标志, turned toward the camera and
        // bobbing 0.3 upward every 2 s.
        _失败标志 = Instantiate(prefab_失败标志);
        _失败标志.transform.position = pos_失败标志;
        _失败标志.transform.LookAt(DALTELIO_Camera.Instance.transform);
        _失败标志.transform.DOMoveY(pos_失败标志.y + 0.3f, 2f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Restart);
        // The camera records its pose at this point, for Func_关闭小地图回到记录的位置 to return to later.
        DALTELIO_Camera.Instance.Func_游戏失败记录位置和旋转();
    }
    #endregion


    /// <summary>
    /// Builds a floating label on parent: number followed by a percent sign. One digit object per
    /// char is placed at 0.4 spacing, and the row is shifted left by half its width so it is
    /// centred. The row is wrapped in an object named Bill that bobs between local y 1 and 1.2. For
    /// example, 45 puts digits at 0 and 0.4 and the sign at 0.8, and the row shifts by -0.4.
    /// </summary>
    public void Func_实例化Start村盘点上百分比(int number, Transform parent)
    {
        char[] arr = number.ToString().ToCharArray();
        float f_Y = 1f;
        float f_scale = 1f;
        float f_份额 = 0.4f;
        // With more than four chars, the spacing becomes 1.2/(n-1), so the row spans 1.2 units.
        if (arr.Length > 4)
        {
            f_scale = 4f / arr.Length;
            f_份额 = 1.2f / (arr.Length - 1);
        }
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < arr.Length; i++)
        {
            GameObject go = Instantiate(Func_传入一个char返回一个预设(arr[i]), parent);
            go.transform.localPosition = new Vector3(i * f_份额, f_Y, 0);
            list.Add(go);
        }
        GameObject go2 = Instantiate(percent_prefab, parent);
        go2.transform.localPosition = new Vector3(arr.Length * f_份额, f_Y, 0);
        list.Add(go2);

        GameObject go3 = new GameObject("precent");
        go3.transform.SetParent(parent);
        go3.transform.localPosition = new Vector3(0, f_Y, 0);
        float f_width = list[list.Count - 1].transform.localPosition.x - list[0].transform.localPosition.x;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.SetParent(go3.transform);
        }
        // Centring subtracts half the distance from the first to the last object, which includes
        // the percent sign.
        go3.transform.localPosition = new Vector3(go3.transform.localPosition.x - f_width * 0.5f, go3.transform.localPosition.y, go3.transform.localPosition.z);

        GameObject go4 = new GameObject("Bill");
        go4.transform.SetParent(parent);
        go4.transform.localPosition = new Vector3(0, f_Y, 0);
        go3.transform.SetParent(go4.transform);
        go4.transform.DOLocalMoveY(1.2f, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Builds the level number above a start piece at height 2.2, centred like the percentage
    /// label. It sits inside an object named Point that spins once every 20 s and bobs toward 2.3.
    /// For example, 12345 has 5 digits, so each digit is scaled to 0.8 and spaced 0.3, giving a
    /// 1.2-unit row shifted by -0.6.
    /// </summary>
    public void Func_实例化start起点的数字(int number, Transform parent)
    {
        char[] arr = number.ToString().ToCharArray();
        float f_scale = 1f;
        float f_份额 = 0.4f;
        if (arr.Length > 4)
        {
            f_scale = 4f / arr.Length;
            f_份额 = 1.2f / (arr.Length - 1);
        }
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < arr.Length; i++)
        {
            GameObject go = Instantiate(Func_传入一个char返回一个预设(arr[i]), parent);
            go.transform.localPosition = new Vector3(i * f_份额, 2.2f, 0);
            go.transform.localScale = Vector3.one * f_scale;
            list.Add(go);
        }


        GameObject go3 = new GameObject();
        go3.transform.SetParent(parent);
        go3.transform.localPosition = new Vector3(0, 2.2f, 0);
        float f_width = list[list.Count - 1].transform.localPosition.x - list[0].transform.localPosition.x;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.SetParent(go3.transform);
        }
        go3.transform.localPosition = new Vector3(go3.transform.localPosition.x - f_width * 0.5f, go3.transform.localPosition.y, go3.transform.localPosition.z);

        // Func_隐藏start的关卡数字 and Func_激活start的关卡数字 look this object up by the name Point.
        GameObject go4 = new GameObject("Point");
        go4.transform.SetParent(parent);
        go4.transform.localPosition = new Vector3(0, 2.2f, 0);
        go3.transform.SetParent(go4.transform);
        // Both tweens loop forever on go4.
        go4.transform.DORotate(Vector3.up * 360, 20, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        go4.transform.DOLocalMoveY(2.3f, 5f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Returns n0 for '0' through n9 for '9'. Any other char returns null.
    /// </summary>
    public GameObject Func_传入一个char返回一个预设(char _char)
    {
        switch (_char)
        {
            case '0':
                return n0;
            case '1':
                return n1;
            case '2':
                return n2;
            case '3':
                return n3;
            case '4':
                return n4;
            case '5':
                return n5;
            case '6':
                return n6;
            case '7':
                return n7;
            case '8':
                return n8;
            case '9':
                return n9;
            default:
                return null;
        }
    }

    #region 实例化小怪物
    /// <summary>
    /// One chance in 30 (Range(0,30) returns 1) to add a random critter from cirtters as a child of
    /// cube.
    /// </summary>
    public void Func_随机添加小昆虫(Transform cube)
    {
        if (UnityEngine.Random.Range(0, 30) == 1)
        {
            Instantiate(cirtters[UnityEngine.Random.Range(0, cirtters.Length)], cube);
        }
    }
    #endregion

    #region 终点随机角色
    /// <summary>
    /// 终点随机角色
    /// </summary>
    /// <param name="start"></param>
    public void Func_在终点实例化随机动物或者小女孩(Transform start)
    {
        // Even odds between an animal and one of three girls. The animal comes from a PlayerType
        // drawn from 0..28, and values the switch does not list leave prefab null.
        int rand = UnityEngine.Random.Range(0, 2);
        GameObject prefab = null;
        if (rand == 0)
        {
            switch ((PlayerType)UnityEngine.Random.Range(0, 29))
            {
                case PlayerType.Cat: prefab = DDResourcesDD.Load<GameObject>("Player2/Cat"); break;
                case PlayerType.Dog: prefab = DDResourcesDD.Load<GameObject>("Player2/Dog"); break;
                case PlayerType.Owl: prefab = DDResourcesDD.Load<GameObject>("Player2/Owl"); break;
                case PlayerType.Rat: prefab = DDResourcesDD.Load<GameObject>("Player2/Rat"); break;
                case PlayerType.Turtle: prefab = DDResourcesDD.Load<GameObject>("Player2/Turtle"); break;
                case PlayerType.Chicken: prefab = DDResourcesDD.Load<GameObject>("Player2/Chicken"); break;
                case PlayerType.cube_bear: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Bear"); break;
                case PlayerType.cube_cat: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Cat"); break;
                case PlayerType.cube_cow: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Cow"); break;
                case PlayerType.cube_dog: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Dog"); break;
                case PlayerType.cube_fox: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Fox"); break;
                case PlayerType.cube_goat: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Goat"); break;
                case PlayerType.cube_goral: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Goral"); break;
                case PlayerType.cube_hippopotamus: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Hippopotamus"); break;
                case PlayerType.cube_koala: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Koala"); break;
                case PlayerType.cube_lion: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Lion"); break;
                case PlayerType.cube_monkey: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Monkey"); break;
                case PlayerType.cube_orangutan: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Orangutan"); break;
                case PlayerType.cube_panda: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Panda"); break;
                case PlayerType.cube_pig: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Pig"); break;
                case PlayerType.cube_rabbit: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Rabbit"); break;
                case PlayerType.cube_raccoon: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Raccoon"); break;
                case PlayerType.cube_rhino: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Rhino"); break;
                case PlayerType.cube_sheep: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-sheep"); break;
                case PlayerType.cube_sloth: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Sloth"); break;
                case PlayerType.cube_tiger: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Tiger"); break;
                case PlayerType.cube_turtle: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Turtle"); break;
                case PlayerType.cube_wolf: prefab = DDResourcesDD.Load<GameObject>("Player2/Cube-Animal-Wolf"); break;
                case PlayerType.penguin: prefab = DDResourcesDD.Load<GameObject>("Player2/Penguin"); break;
                default:
                    break;
            }
            // Named player2 so that Func_终点小人动画 can find it by name. It is placed at local
            // (0.8,0.5,0) and turned 225 degrees.
            GameObject go = Instantiate(prefab, start);
            go.name = "player2";
            go.transform.localPosition = new Vector3(0.8f, 0.5f, 0);
            go.transform.localRotation= Quaternion.Euler(Vector3.up * 225);
            go.GetComponent<Animator>().Play("Idle1");
        }
        else
        {
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0: prefab = DDResourcesDD.Load<GameObject>("Player2/Girl/BlackhairPrefab"); break;
                case 1: prefab = DDResourcesDD.Load<GameObject>("Player2/Girl/RedhairPrefab"); break;
                case 2: prefab = DDResourcesDD.Load<GameObject>("Player2/Girl/YellowGirlPrefab"); break;
                default:
                    break;
            }
            GameObject go = Instantiate(prefab, start);
            go.name = "player2";
            go.transform.localPosition = new Vector3(0.8f, 0.5f, 0); go.transform.localRotation = Quaternion.Euler(Vector3.up * 225); go.GetComponent<Animator>().Play("Idle1");
        }
    }
    #endregion

    #region 关卡数字 start

    /// <summary>
    /// 隐藏start的关卡数字
    /// </summary>
    /// <param name="start"></param>
    public void Func_隐藏start的关卡数字(Transform start)
    {
        // Both children must exist under start, because the Find results are used directly.
        start.Find("Point").gameObject.SetActive(false);
        start.Find("关卡箭头").gameObject.SetActive(false);
    }

    /// <summary>
    /// 激活start的关卡数字
    /// </summary>
    /// <param name="start"></param>
    public void Func_激活start的关卡数字(Transform start)
    {
        // Reverses Func_隐藏start的关卡数字 on the same two children.
        start.Find("Point").gameObject.SetActive(true);
        start.Find("关卡箭头").gameObject.SetActive(true);
    }

    #endregion
    #region 增加不是障碍的栏杆


    /// <summary>
    /// 增加不是障碍的栏杆
    /// </summary>
    /// <param name="cube"></param>
    public void Func_增加不是障碍的栏杆(MonoPiece cube)
    {
        // From level 3, a plain cube with no food, touch point or obstacle has a 2 in 100 chance
        // (Range(0,100) returns 98 or 99) to get a railing or a fire hydrant, at even odds between
        // the two.
        if (GamePref.sInstance.CurrentLevel >= 3)
        {

            if (cube.piece.type == PieceType.cube &&
                !cube.is_diamond &&
                cube.touch == null &&
                cube.ob == null &&
                UnityEngine.Random.Range(0, 100) > 97)
            {
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                {

                    Instantiate(langan_Prefab, cube.transform);
                }
                else
                {

                    Instantiate(FireHydrant_noob, cube.transform);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Enables colliders on the row and col cuboids of the segment in play only.
    /// </summary>
    public void Func_jump等于true激活Hit()
    {
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].piece.type == PieceType.row_cuboid || list_list[count_存盘点][i].piece.type == PieceType.col_cuboid)
            {
                list_list[count_存盘点][i].Func_开启碰撞体();
            }
        }
    }

    /// <summary>
    /// Disables the same colliders that Func_jump等于true激活Hit enables.
    /// </summary>
    public void Func_jump等于false关闭Hit()
    {
        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            if (list_list[count_存盘点][i].piece.type == PieceType.row_cuboid || list_list[count_存盘点][i].piece.type == PieceType.col_cuboid)
            {
                list_list[count_存盘点][i].Func_关闭碰撞体();
            }
        }
    }

    #region 地图掉落

    public void Func_地图掉落()
    {
        // A penguin never starts a drop, so slow mode runs without pieces falling.
        if (player.type == PlayerType.penguin)
        {
            return;
        }
        map_drop = StartCoroutine(E_Func_地图掉落());
    }

    /// <summary>
    /// Turns the horizontal distance between target and cube into a sound volume. Under 2 units
    /// gives 1, 2 to 3 gives 0.6, 3 to 4 gives 0.3, and 4 or more gives 0. For example, 2.5 units
    /// gives 0.6.
    /// </summary>
    float Func_计算距离(Transform target, Transform cube)
    {
        Vector3 player_temp = new Vector3(target.position.x, 0, target.position.z);
        Vector3 cube_temp = new Vector3(cube.position.x, 0, cube.position.z);
        float f_dis = Vector3.Distance(player_temp, cube_temp);
        if (f_dis >= 4) { return 0; }
        if (f_dis >= 3) { return 0.3F; }
        if (f_dis >= 2) { return 0.6F; }
        return 1f;
    }

    /// <summary>
    /// Drops the segment in play piece by piece, with volume falling with distance. On level 1's
    /// first segment it may pause for the hold prompt until drop_flag clears.
    /// </summary>
    public IEnumerator E_Func_地图掉落()
    {

        for (int i = 0; i < list_list[count_存盘点].Count; i++)
        {
            yield return new WaitForSeconds(dropSpeed);
            // After each dropSpeed delay, a non-empty piece sinks 10 units and shrinks to zero
            // over 0.5 s.
            if (list_list[count_存盘点][i].piece.type != PieceType.empty)
            {
                float f_vol = Func_计算距离(player.transform, list_list[count_存盘点][i].transform);
                GamePool.Spawn地图块掉落(this).volume = f_vol;
                list_list[count_存盘点][i].transform.DOLocalMoveY(-10f, 0.5f);
                list_list[count_存盘点][i].transform.DOScale(0, 0.5f);
            }

            // Waits until the first piece's scale is exactly zero, that is, until its shrink tween
            // has finished.
            while (GamePref.sInstance.CurrentLevel == 1 && count_存盘点 == 0 && list_list[count_存盘点][0].transform.localScale != Vector3.zero)
            {
                yield return null;
            }
            // Shows the hold prompt in the language the device reports, plus the finger prompt,
            // and freezes the player.
            if (GamePref.sInstance.CurrentLevel == 1 && count_存盘点 == 0 && !input_loog_tap)
            {
                if (DDLang.IsCN_OR_TW())
                    touchAndHoldChinese.Func_动画();
                else
                    touchAndHold.Func_动画();

                touchFinger.Func_播放动画();
                drop_flag = true;

                // The speed is saved in temp_speed before being zeroed, so it can be restored.
                player.temp_speed = player.Speed;
                player.Speed = 0;
                player.ator.speed = 0;
            }

            // The drop pauses here until drop_flag is cleared.
            while (drop_flag)
            {
                yield return null;
            }
        }
    }

    #region 地图停止掉落
    /// <summary>
    /// Stops the drop and clears the handle, so a second call does nothing.
    /// </summary>
    public void Func_地图停止掉落()
    {
        if (map_drop != null)
        {
            StopCoroutine(map_drop);
            map_drop = null;
        }
    }
    #endregion

    #region 重置地图
    /// <summary>
    /// Undoes the drop on every live segment. Non-empty pieces return to local height -0.5, the y
    /// of every computed piece position, and to full scale, while x and z are kept.
    /// </summary>
    public void Func_重置地图()
    {
        for (int i = 0; i < list_list.Count; i++)
        {
            for (int j = 0; j < list_list[i].Count; j++)
            {
                if (list_list[i][j].piece.type != PieceType.empty)
                {
                    list_list[i][j].transform.localPosition = new Vector3(list_list[i][j].transform.localPosition.x, -0.5f, list_list[i][j].transform.localPosition.z);
                    list_list[i][j].transform.localScale = Vector3.one;
                }
            }
        }
    }
    #endregion

    #endregion
}

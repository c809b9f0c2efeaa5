/*
 * Runs one player character: each frame Update casts a ray down to find the ground piece under the
 * character, scores pieces the first time they are reached, handles checkpoints, level ends and
 * falls, and turns taps into the turn or jump command stored on the touched piece. Taps made while
 * airborne are held in wait_com and applied by OnCollisionEnter on landing. Holding the press
 * raises Speed to its cap, and releasing it drops Speed back to 2. FixedUpdate moves the Rigidbody
 * along dir using Speed for horizontal motion and hSpeed for vertical motion. The coroutines play
 * menu, checkpoint, level-end and death sequences and mostly wait on clip lengths read from the
 * Animator. State is shared heavily with the GameRoot, GamePref, GamePool and DALTELIO_Camera
 * singletons.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class DALTELIO_Player : MonoBehaviour {

    public Animator ator;
    /// <summary>
    /// Filled from the layer-0 state right after "Run" is played when a level or checkpoint
    /// restarts, and then checked to decide whether ator.speed is rescaled to half of Speed.
    /// </summary>
    public AnimatorStateInfo info;
    /// <summary>
    /// 不能在Update中更改
    /// </summary>
    [SerializeField]
    private const float HighestSpeed = 4.5f;
    /// <summary>
    /// While airborne, Speed is forced to this value; the speed from before the jump is kept in
    /// temp_speed and restored on landing.
    /// </summary>
    private const float Speed_跳跃的hSpeed = 2;
    /// <summary>
    /// Set once in Awake from the physics gravity; FixedUpdate multiplies it by dir.y during a
    /// jump.
    /// </summary>
    private float Speed_跳跃的vSpeed;
    /// <summary>
    /// Backing field; write through Speed so the cap and the animator scaling are applied.
    /// </summary>
    private float speed;


    /// <summary>
    /// Values above HighestSpeed are clamped, so setting 6 stores 4.5; lower values, including 0,
    /// are stored as given.
    /// </summary>
    public float Speed {
        get {
            return speed;
        }
        set {
            if (value <= HighestSpeed)
                speed = value;
            else
                speed = HighestSpeed;
            // Run animation playback grows with speed: at Speed 2 the animator runs at 1.1 and at
            // the 4.5 cap at 1.225. Nothing is changed while run is false.
            if (run)
                ator.speed = 1 + speed * 0.05f;
        }
    }

    [HideInInspector]
    public ParticleSystem speed_ps;
    void Awake() {
        // Half the magnitude of gravity's y component; with the common -9.81 gravity this is 4.905
        // units per second.
        Speed_跳跃的vSpeed = -Physics.gravity.y * 0.5f;
        // Rigidbody, Animator and Collider are fetched here, so they must be on the same
        // GameObject before Start or any movement runs.
        rigi = GetComponent<Rigidbody>();
        ator = GetComponent<Animator>();
        coll = GetComponent<Collider>();
    }
    /// <summary>
    /// Movement direction: x and z select the heading, and y is 1 only during a jump because a jump
    /// adds Vector3.up.
    /// </summary>
    public Vector3 dir = Vector3.forward;
    public Rigidbody rigi;
    /// <summary>
    /// Counts pieces reached in the current level; it is added to GamePref's Score and reset to 0
    /// when the level is completed.
    /// </summary>
    public int score;
    public PlayerType type;
    /// <summary>
    /// Holds the pre-jump or pre-pause speed; 0 means nothing is stored, which the fall handling in
    /// Update checks before restoring.
    /// </summary>
    public float temp_speed = 0;
    /// <summary>
    /// Keeps the menu animation loop in Func_开始界面动画 running; the loop only checks it after each
    /// clip ends.
    /// </summary>
    public bool circle = true;
    public GameShadow shadow;
    /// <summary>
    /// Local position where the food-eating effect is placed on this character.
    /// </summary>
    public Vector3 cir_point;
    public Coroutine cor_开始界面动画;
    public Collider coll;
    /// <summary>
    /// Height above the pivot where every downward ray starts, so the ray begins above the ground
    /// surface.
    /// </summary>
    private float ray_high = 1;
    /// <summary>
    /// Time of the last press stored while airborne; -1 means no press has been stored yet.
    /// </summary>
    private float mLastTouchBeganTime = -1;
    void Start () {
        // The tutorial hint objects are only looked up on level 1; on other levels these fields
        // keep whatever was assigned before.
        if (GamePref.sInstance.CurrentLevel == 1) {
            finger = GameObject.FindGameObjectWithTag("finger").GetComponent<Help_Finger>();
            tap = GameObject.FindGameObjectWithTag("tap").GetComponent<Help_Finger>();
            tapChinese = GameObject.Find("TapChinese").GetComponent<Help_Finger>();
        }
    }
    /// <summary>
    /// Stops any running menu loop before starting a new one, so only one loop drives the animator
    /// at a time.
    /// </summary>
    public void Func_start界面动画() {
        if (cor_开始界面动画 != null)
            StopCoroutine(cor_开始界面动画);
        circle = true;
        cor_开始界面动画 = StartCoroutine(Func_开始界面动画());
    }
    [SerializeField]
    public bool jump = false;
    public bool Jump {
        get {
            return jump;
        }
        // The hit-activation and hit-closing calls on GameRoot only fire while the character is
        // alive and running; after death or when stopped only the flag changes.
        set {
            jump = value;
            if (jump && !die && run)
                GameRoot.Instance.Func_jump等于true激活Hit();
            else if(!Jump && !die && run)
                GameRoot.Instance.Func_jump等于false关闭Hit();
        }
    }
    public bool die = false;
    [SerializeField]
    private bool touched = false;
    /// <summary>
    /// True while the level-1 tutorial has frozen the character at a "timescale" marker, waiting
    /// for the first tap.
    /// </summary>
    private bool enter_timesacle = false;

    /// <summary>
    /// False while inside the "start" trigger and true after leaving it; many input paths ignore
    /// taps and holds until it is true.
    /// </summary>
    public bool exit_start = false;
    /// <summary>
    /// True while overlapping a "touch" trigger; taps made then count toward the center-hit streak.
    /// </summary>
    public bool inCenterCir = false;

    /// <summary>
    /// Set by OnCollisionEnter when a jump lands and cleared at the end of every Update, so it
    /// lasts at most one frame.
    /// </summary>
    bool mCurrentGroundEvent;
    /// <summary>
    /// Vertical speed used by FixedUpdate; the jump vertical speed during a jump and 0 after
    /// landing.
    /// </summary>
    private float hSpeed;
    /// <summary>
    /// How long the current press has been held; holds of 0.3 s or more count as long presses.
    /// </summary>
    private float mTouchTime;
    /// <summary>
    /// Gameplay checks run only in GameState.Game while alive; input handling follows, and an
    /// airborne tap returns early so it is buffered instead of acted on.
    /// </summary>
    void Update()
    {
        if(GameRoot.Instance.Cur_State == GameState.Game && !die)
        {
            // Ray from ray_high above the character straight along its local down axis, checked
            // only against the "ground" layer.
            Ray ray = new Ray(transform.position + Vector3.up * ray_high,-transform.up);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("ground")))
            {
        
                // The passed flag makes scoring and checkpoint handling happen once per piece,
                // although the ray hits it on many frames.
                if (!hitInfo.collider.transform.parent.GetComponent<MonoPiece>().passed)
                {
                    hitInfo.collider.transform.parent.GetComponent<MonoPiece>().passed = true;
                    // Start pieces are marked passed but are not scored; the event is still sent
                    // with the current score.
                    if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece.type != PieceType.start)
                    {
                        score++;
                    }
                    // The event is sent for every newly passed piece, including start pieces, so
                    // listeners can receive the same score twice in a row.
                    RENLAVO.DDEvent.SendEvent(GameEventType.完成一个地图单元, score);
                    // Reaching a housige piece enables CanTouch, which lets later taps on start or
                    // housige pieces collect food.
                    if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().housige )
                    {
                        if (!GameRoot.Instance.CanTouch)
                        {
                            GameRoot.Instance.CanTouch = true;
                        }
                    }

                    // An end piece closes a checkpoint segment; Func_通过一个存盘点 runs first, so the
                    // count compared below already includes this one.
                    if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece.type == PieceType.end)
                    {
                        

                        exit_start = false;
                        GameRoot.Instance.Func_通过一个存盘点();

                        // When the checkpoint count equals the number of map segments the level is
                        // over; otherwise the character is slid onto the next segment's first
                        // tile.
                        if (GameRoot.Instance.count_存盘点 == GameRoot.Instance.cur_new_map.Length)
                        {
                            GameRoot.Instance.Func_下一关();
                            GamePref.sInstance.Score += score;
                            score = 0;
                            if (run)
                            {
                                GamePool.Spawn过关(this);
                                RENLAVO.DDAnalytics.LogEvent("level "+GamePref.sInstance.CurrentLevel);
                                if (ps_smoke != null)
                                    ps_smoke.gameObject.SetActive(false);
                                // The level-end sequence only starts if the character is still
                                // running, so reaching the end after stopping only banks the
                                // score.
                                StartCoroutine(Func_达到下一关动画());
                            }
                                
                            
                            
                        }
                        else
                        {
                            // Between segments, Func_路过存盘点位置纠正 pauses normal motion and moves the
                            // character onto the first tile of the segment at the current
                            // checkpoint index.
                            StartCoroutine(Func_路过存盘点位置纠正());
                        }
                            
                            


                    }

                   
                    

                }

                // This check runs every frame while standing on such a piece, not only on first
                // contact, so Func_触发 can be called repeatedly.
                if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece .touchOb)
                {
                    MonoPiece pie = hitInfo.collider.transform.parent.GetComponent<MonoPiece>();
                    // The obstacle is looked up three entries ahead of the current piece in the
                    // current segment's list; nothing happens if that slot has no obstacle.
                    if (GameRoot.Instance.list_list[GameRoot.Instance.count_存盘点][pie.index + 3].ob != null)
                        GameRoot.Instance.list_list[GameRoot.Instance.count_存盘点][pie.index + 3].ob.Func_触发(this);
                }


            }
            else
            {
                // No ground below means a fall: movement stops, the collider is disabled so
                // nothing else collides, and the camera stops following.
                die = true;
                run = false;
                RENLAVO.DDAnalytics.LogEvent("level " + GamePref.sInstance.CurrentLevel);
                coll.enabled = false;
                GamePool.Spawn动物掉落(this);
                DALTELIO_Camera.Instance.target = null;

               // A fall during a jump leaves Speed at the jump value 2; it is restored from
               // temp_speed so later reads see the pre-jump speed.
               if(Speed == Speed_跳跃的hSpeed && temp_speed!=0)
                    Speed = temp_speed;
                GameRoot.Instance.gameshadow.gameObject.SetActive(false);

                GameRoot.Instance.Cur_State = GameState.End;
                // The failure marker is placed one unit above the fall point; an obstacle death
                // places it two units up.
                GameRoot.Instance.pos_失败标志 = new Vector3(transform.position.x, transform.position.y + 1,transform.position.z);

            }
            

            // Level-1 tutorial pause, only before the first checkpoint: a second ray checks layer
            // 13 for a marker tagged "timescale".
            if(GamePref.sInstance.CurrentLevel == 1 && GameRoot.Instance.count_存盘点 == 0){
                if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << 13) )
                {
                    if (hitInfo.collider.tag == "timescale")
                    {
                        Vector3 dian = hitInfo.collider.transform.position;
                        dian = new Vector3(dian.x, 0, dian.z);
                        Vector3 zhen = transform.position;
                        zhen = new Vector3(zhen.x, 0, zhen.z);
                        // Distances are compared on the XZ plane only, so the character's height
                        // does not matter; the 0.05 tolerance relies on passing close to the
                        // marker centre at current speeds.
                        if (Vector3.Distance(dian, zhen) <= 0.05f && !enter_timesacle && !hitInfo.collider.transform.parent.GetComponent<Cir_Touch>().play_com)
                        {
                            enter_timesacle = true;
                            // Speed is saved before being zeroed, and the tap handler restores it
                            // from temp_speed when it clears enter_timesacle.
                            temp_speed = Speed;
                            Speed = 0;
                            ator.speed = 0;

                            hitInfo.collider.transform.parent.GetComponent<Cir_Touch>().Func_教程停住();
                            finger.Func_播放动画();
                            if(RENLAVO.DDLang.IsCN_OR_TW())
                                tapChinese.Func_播放动画();
                            else
                                tap.Func_播放动画();
                            GameRoot.Instance.drop_flag = true;
                            if (ps_smoke != null)
                                ps_smoke.gameObject.SetActive(false);
                        }



                  
                    }
                }
            }

            // Casts the same ray again to find the piece under the character;
            // GetComponentInChildren is used here instead of GetComponent.
            Ray ray2 = new Ray(transform.position + Vector3.up * ray_high, -transform.up);
            RaycastHit hitInfo2;
            if (Physics.Raycast(ray2, out hitInfo2, float.PositiveInfinity, 1 << LayerMask.NameToLayer("ground")))
            {

                MonoPiece pie = hitInfo2.collider.transform.parent.GetComponentInChildren<MonoPiece>();
                if (pie != null && pie.touch != null && !pie.touch.play_cir && !pie.touch.play_com)
                {
                 
                    // The loop animation length shrinks as speed grows: at Speed 2.5 it is 0.2 s.
                    pie.touch.Func_循环动画(0.5f / Speed);
                }
            }
        }

        // Entered on a fresh press, or in the frame after a landing when a press was stored within
        // the last 0.4 s.
        if ((mCurrentGroundEvent && mLastTouchBeganTime > Time.time - 0.4f ) || Input.GetMouseButtonDown(0))
        {
            // Only acts while airborne: a new press is stored in wait_com for OnCollisionEnter to
            // apply on landing, and the return stops the same press from also being handled as a
            // grounded tap below.
            if (GameRoot.Instance.Cur_State == GameState.Game && exit_start && !die && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null && !GameRoot.Instance.Is_Load_Vip && jump)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    mLastTouchBeganTime = Time.time;
                    wait_com = true;
                }
                mCurrentGroundEvent = false;
                return;
            }
        }


        // Grounded tap handling; it needs a fresh press, no selected UI element and no VIP
        // loading.
        if (Input.GetMouseButtonDown(0) && GameRoot.Instance.Cur_State == GameState.Game  && !die && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null && !GameRoot.Instance.Is_Load_Vip && !Jump)
        {
            // On level 1 before the first checkpoint, taps are ignored until the tutorial has
            // frozen the character at a marker.
            if (GamePref.sInstance.CurrentLevel == 1 && !enter_timesacle && GameRoot.Instance.count_存盘点 == 0)
            {
                return;
            }
            if(die)
                return;
            touched = true;
            // A rotation tween still running from the previous command is snapped to its final
            // angle and killed, so the new turn starts from an exact heading. Only the first
            // non-null tween in the order forward, left, right is handled.
            if(tw_forward != null)
            {
                rigi.rotation = Quaternion.Euler(Vector3.zero);
                tw_forward.Kill();
                tw_forward = null;
            }else if(tw_left != null)
            {
                rigi.rotation = Quaternion.Euler(Vector3.up * -90);
                tw_left.Kill();
                tw_left = null;
            }else if(tw_right != null)
            {
                rigi.rotation = Quaternion.Euler(Vector3.up * 90);
                tw_right.Kill();
                tw_right = null;
            }
            Ray ray = new Ray(transform.position + Vector3.up * ray_high, -transform.up);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("ground")))
            {
                // Only pieces with a touch component carry a command; other pieces fall through to
                // the food check below.
                if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().touch != null)
                {
                    // The tutorial tap resumes motion with the saved speed and stops the hint
                    // animations in the same language branch that started them.
                    if (GamePref.sInstance.CurrentLevel == 1 && enter_timesacle)
                    {
                        run = true;
                        Speed = temp_speed;
                        finger.Func_停住动画();
                        if(RENLAVO.DDLang.IsCN_OR_TW())
                            tapChinese.Func_停住动画();
                        else
                            tap.Func_停住动画();
                        enter_timesacle = false;

                        GameRoot.Instance.drop_flag = false;
                    }
                    MonoPiece pc = hitInfo.collider.transform.parent.GetComponent<MonoPiece>();
                    DALTELIO_Command com = hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece.com;
                    // play_com blocks reuse: once a piece's command has been performed it cannot
                    // be triggered again.
                    if (!pc.touch.play_com)
                    {
                        if (com.jump)
                        {
                            GamePool.Spawn跳跃(this);
                            dir = com.dir;
                            // Heading is chosen from the command direction: x -1 turns to yaw -90,
                            // x 1 to yaw 90, z 1 to yaw 0. Any other direction changes dir without
                            // a rotation tween. The turn takes 0.5/Speed seconds, so 0.2 s at
                            // Speed 2.5.
                            if (dir.x == -1)
                                tw_left = rigi.DORotate(Vector3.up * -90,0.5f / Speed).OnComplete(() => {
                                    tw_left.Kill();
                                    tw_left = null;
                                });
                            else if (dir.x == 1)
                                tw_right = rigi.DORotate(Vector3.up * 90, 0.5f / Speed).OnComplete(() => {
                                    tw_right.Kill();
                                    tw_right = null;
                                });
                            else if (dir.z == 1)
                                tw_forward = rigi.DORotate(Vector3.up * 0, 0.5f / Speed).OnComplete(() => {
                                    tw_forward.Kill();
                                    tw_forward = null;
                                });
                            // These character types use a "Jump" clip; all others use "Run_Jump".
                            if (type == PlayerType.cube_cow || type == PlayerType.Rat || type == PlayerType.Dog || type == PlayerType.Turtle ||type == PlayerType.Owl)
                            {
                                ator.Play("Jump", 0, 0);
                            }
                            else
                            {
                                ator.Play("Run_Jump", 0, 0);
                            }
                            // temp_speed keeps the larger of its current value and the present
                            // speed, so landing restores at least the pre-jump speed.
                            if (Speed >= temp_speed)
                                temp_speed = Speed;
                            Jump = true;
                            // Setting Jump before Speed lets the Jump setter notify GameRoot while
                            // run and die still reflect normal play.
                            Speed = Speed_跳跃的hSpeed;
                            dir += Vector3.up;
                            hSpeed = Speed_跳跃的vSpeed;
                            shadow.Func_逐渐变小后变大(1);
                        }
                        else
                        {
                            GamePool.Spawn转向(this);
                            dir = com.dir;
                            if (dir.x == -1)
                                tw_left = rigi.DORotate(Vector3.up * -90, 0.5f / Speed).OnComplete(() => {
                                    tw_left.Kill();
                                    tw_left = null;
                                });
                            else if (dir.x == 1)
                                tw_right = rigi.DORotate(Vector3.up * 90, 0.5f / Speed).OnComplete(() => {
                                    tw_right.Kill();
                                    tw_right = null;
                                });
                            else if (dir.z == 1)
                                tw_forward = rigi.DORotate(Vector3.up * 0, 0.5f / Speed).OnComplete(() => {
                                    tw_forward.Kill();
                                    tw_forward = null;
                                });

                        }
                        // Marks the command as used and places the click effect 0.51 units above
                        // the piece centre.
                        pc.touch.Func_合拼动画();
                        pc.useed_CM = true;
                        ParticleSystem ps = GamePool.Spawn点击特效(this);
                        ps.transform.position = pc.gameObject.transform.position + Vector3.up * 0.51f;


                        // Taps inside the centre trigger build a streak: each spawns a light
                        // column, and the seventh in a row spawns a rainbow on the UI root 100
                        // units up and resets the count to 0. An off-centre tap resets the count.
                        if (inCenterCir)
                        {
                            ParticleSystem ps2 = GamePool.Spawn_随机颜色光柱(this, ref GameRoot.Instance.rand_随机光柱);
                            ps2.transform.rotation = Quaternion.Euler(new Vector3(-90,0,0));
                            ps2.transform.position = pc.gameObject.transform.position + Vector3.up * 0.51f;
                            GameRoot.Instance.count_中心点击++;
                            if (GameRoot.Instance.count_中心点击 == 7)
                            {
                                GameRoot.Instance.ps_rainbow = GamePool.Spawn_彩虹(this);
                                GamePool.Spawn彩虹出现(this);
                                GameRoot.Instance.ps_rainbow.transform.SetParent(MainUIRoot.Instance.transform);
                                GameRoot.Instance.ps_rainbow.transform.localPosition = Vector3.up * 100;

                                GameRoot.Instance.count_中心点击 = 0;
                            }

                        }
                        else
                        {
                            GameRoot.Instance.count_中心点击 = 0;
                        }
                        // Points GameRoot at the command after the one just performed.
                        GameRoot.Instance.cm_index = com.list_index + 1;



                    }
                }




               
                // Repeats the CanTouch enabling from Update, so a tap on a housige piece can
                // collect food in the same frame.
                if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().housige)
                {
                    if (!GameRoot.Instance.CanTouch)
                    {
                        GameRoot.Instance.CanTouch = true;
                    }
                }
                    

                // Food from tapping is only given on start or housige pieces and only once
                // CanTouch is set; the popup is placed from the character's viewport position.
                if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece.type == PieceType.start  || hitInfo.collider.transform.parent.GetComponent<MonoPiece>().housige)
                {
                    if(GameRoot.Instance.CanTouch)
                    {
                        
                        GamePref.sInstance.Food_Count++;
                        RENLAVO.DDEvent.SendEvent(GameEventType.吃食物);
                        Vector3 view_1 = DALTELIO_Camera.Instance .cam.WorldToViewportPoint(transform.position);
                        GameObject touch_food = GamePool.Spawn_FoodTouch(this);
                        touch_food.transform.localPosition = RENLAVO.DDPositionAt.getPositionAt(view_1.x, view_1.y, true);
                        touch_food.GetComponent<Food_Touch>().Func_动画();
                        GamePool.Spawn吃钻石(this);
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && GameRoot.Instance.Cur_State == GameState.Game && exit_start && !die)
        {
            // Releasing ends the hold: the hold timer restarts from 0 and the run smoke is hidden.
            touched = false;
            mTouchTime = 0;
            if (ps_smoke != null)
                ps_smoke.gameObject.SetActive(false);
        }
        // Clearing here limits the landing signal to the single Update that follows a landing.
        mCurrentGroundEvent = false;

        // Holding while grounded, outside the start area and not tutorial-paused speeds the
        // character up.
        if (Input.GetMouseButton(0) && !jump && exit_start && !enter_timesacle && GameRoot.Instance.Cur_State == GameState.Game && !die)
        {
            // On level 1 before the first checkpoint the boost waits until the long-press tutorial
            // has been completed.
            if(GamePref.sInstance.CurrentLevel == 1 && GameRoot.Instance.count_存盘点 == 0 && !GameRoot.Instance.input_loog_tap)
            {

                
            }
            else
            {
                // Holding jumps Speed straight to the 4.5 cap, which also sets the run animator
                // speed to 1.225.
                Speed = HighestSpeed;
            }

            mTouchTime += Time.deltaTime;
            
            // After 0.3 s of holding, the long-press tutorial is marked done once, and the run
            // smoke is created on first use or shown again if hidden.
            if(mTouchTime >= 0.3f)
            {
                // Completing the long-press tutorial restores temp_speed and stops the long-press
                // hint in the matching language.
                if (GamePref.sInstance.CurrentLevel == 1 && GameRoot.Instance.count_存盘点 == 0 && !GameRoot.Instance.input_loog_tap)
				{
                    GameRoot.Instance.input_loog_tap = true;
                    GameRoot.Instance.drop_flag =false;
                    Speed = temp_speed;
                    if (RENLAVO.DDLang.IsCN_OR_TW())
                        GameRoot.Instance.touchAndHoldChinese.Func_停止动画();
                    else
                        GameRoot.Instance.touchAndHold.Func_停止动画();
                    GameRoot.Instance.touchFinger.Func_停住动画();
				}
                if (ps_smoke == null)
                {
                    ps_smoke_prefab = RENLAVO.DDResourcesDD.Load<ParticleSystem>("RunSmoke");
                    ps_smoke = GameObject.Instantiate(ps_smoke_prefab,transform);
                    ps_smoke.transform.localPosition = Vector3.zero;
                    // The smoke is parented to the character at its origin and tilted 110 degrees
                    // on x.
                    ps_smoke.transform.localRotation = Quaternion.Euler(new Vector3(110,0,0));
                   
                }   
                else
                {
                    if(!ps_smoke.gameObject.activeSelf)
					{
                        ps_smoke.gameObject.SetActive(true);
                        ps_smoke.Play();
                    }
                    

                }  
            }
        }
        else
        {
            // When not holding, any speed of 2 or more on the ground outside the start area is set
            // back to 2, so releasing at 4.5 gives 2; speeds under 2 are left alone.
            if (!jump && Speed >= 2 && exit_start)
                Speed = 2;
        }
    }

    private ParticleSystem ps_smoke_prefab;
    public ParticleSystem ps_smoke;

    /// <summary>
    /// Movement switch for FixedUpdate and a guard for footsteps, the Jump setter and the level-end
    /// sequence.
    /// </summary>
    public bool run = false;

    /// <summary>
    /// A press stored while airborne; OnCollisionEnter runs the landing piece's command and clears
    /// it.
    /// </summary>
    private bool wait_com = false;
    void FixedUpdate()
    {
        if (run)
        {

            // Moves by velocity times the fixed step: at Speed 2.5 heading +z, 0.05 units per 0.02
            // s step. During a jump dir.y is 1, so the vertical step uses hSpeed.
            rigi.MovePosition(rigi.position + new Vector3(dir.x*Speed, dir.y*hSpeed, dir.z*Speed) * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// At most one of these tweens is usually alive; each tween's completion callback kills it and
    /// clears the field, and a new tap snaps and kills a running one.
    /// </summary>
    public Tween tw_left;
    public Tween tw_right;
    public Tween tw_forward;
    Coroutine cor_角色倒下;
    /// <summary>
    /// Camera shake started by the death sequence.
    /// </summary>
    public Tween tw_cam;

    /// <summary>
    /// Plays "Die", shakes the camera for the clip's length, then after 0.5 s plays the fall sound
    /// and moves the game to GameState.End.
    /// </summary>
    public IEnumerator Func_角色倒下()
    {
        ator.Play("Die",0,0);
        tw_cam = DALTELIO_Camera.Instance.cam.DOShakePosition(Func_获取动画时间长度("Die"), new Vector3(0.5f,0.5f,0f),5,90);
        yield return new WaitForSeconds(0.5f);
        GamePool.Spawn动物失败倒下(this);
        GameRoot.Instance.Cur_State = GameState.End;
    }
    /// <summary>
    /// Landing is recognised by touching a "ground"-tagged object while Jump is set; ground
    /// contacts while running are ignored.
    /// </summary>
    void OnCollisionEnter(Collision collisioninfo)
    {
        if (collisioninfo.gameObject.tag == "ground")
        {
            // Landing restores the pre-jump speed and clears vertical motion. Clearing Jump
            // notifies GameRoot through its setter, and mCurrentGroundEvent lets the next Update
            // see the landing.
            if (Jump && !die)
            {
                mCurrentGroundEvent = true;
                ator.Play("Run", 0, 0);
                dir.y = 0;
                Jump = false;
                Speed = temp_speed;
                hSpeed = 0;
                // A press buffered in the air runs the landing piece's command now, using the same
                // logic as a grounded tap but without the tutorial and food handling.
                if (wait_com)
                {
                    Ray ray = new Ray(transform.position + Vector3.up * ray_high, -transform.up);
                    RaycastHit hitInfo;
                    if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("ground")))
                    {
                        if (hitInfo.collider.transform.parent.GetComponent<MonoPiece>().touch != null)
                        {
                            MonoPiece pc = hitInfo.collider.transform.parent.GetComponent<MonoPiece>();
                            DALTELIO_Command com = hitInfo.collider.transform.parent.GetComponent<MonoPiece>().piece.com;
                            if (!pc.touch.play_com)
                            {
                                if (com.jump)
                                {
                                    GamePool.Spawn跳跃(this);
                                    dir = com.dir;
                                    // Before turning, a running rotation tween is snapped and
                                    // killed; only the jump branch does this here, so the turn
                                    // branch starts from wherever the rotation is.
                                    if (tw_forward != null)
                                    {
                                        rigi.rotation = Quaternion.Euler(Vector3.zero);
                                        tw_forward.Kill();
                                        tw_forward = null;
                                    }
                                    else if (tw_left != null)
                                    {
                                        rigi.rotation = Quaternion.Euler(Vector3.up * -90);
                                        tw_left.Kill();
                                        tw_left = null;
                                    }
                                    else if (tw_right != null)
                                    {
                                        rigi.rotation = Quaternion.Euler(Vector3.up * 90);
                                        tw_right.Kill();
                                        tw_right = null;
                                    }
                                    if (dir.x == -1)
                                        tw_left = rigi.DORotate(Vector3.up * -90, 0.5f / Speed).OnComplete(() => {
                                            tw_left.Kill();
                                            tw_left = null;
                                        });
                                    else if (dir.x == 1)
                                        tw_right = rigi.DORotate(Vector3.up * 90, 0.5f / Speed).OnComplete(() => {
                                            tw_right.Kill();
                                            tw_right = null;
                                        });
                                    else if (dir.z == 1)
                                        tw_forward = rigi.DORotate(Vector3.up * 0, 0.5f / Speed).OnComplete(() => {
                                            tw_forward.Kill();
                                            tw_forward = null;
                                        });
                                    if (type == PlayerType.cube_cow || type == PlayerType.Rat || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Owl)
                                    {
                                        ator.Play("Jump", 0, 0);
                                    }
                                    else
                                    {
                                        ator.Play("Run_Jump", 0, 0);
                                    }
                                    if (Speed >= temp_speed)
                                        temp_speed = Speed;
                                    Jump = true;
                                    Speed = Speed_跳跃的hSpeed;
                                    dir += Vector3.up;
                                    print("落地跳跃");
                                    hSpeed = Speed_跳跃的vSpeed;
                                    shadow.Func_逐渐变小后变大(1);
                                }
                                else
                                {
                                    GamePool.Spawn转向(this);
                                    dir = com.dir;
                                    if (dir.x == -1)
                                        tw_left = rigi.DORotate(Vector3.up * -90, 0.5f / Speed).OnComplete(() => {
                                            tw_left.Kill();
                                            tw_left = null;
                                        });
                                    else if (dir.x == 1)
                                        tw_right = rigi.DORotate(Vector3.up * 90, 0.5f / Speed).OnComplete(() => {
                                            tw_right.Kill();
                                            tw_right = null;
                                        });
                                    else if (dir.z == 1)
                                        tw_forward = rigi.DORotate(Vector3.up * 0, 0.5f / Speed).OnComplete(() => {
                                            tw_forward.Kill();
                                            tw_forward = null;
                                        });
                                }
                                pc.touch.Func_合拼动画();
                                pc.useed_CM = true;
                                ParticleSystem ps = GamePool.Spawn点击特效(this);
                                ps.transform.position = pc.gameObject.transform.position + Vector3.up * 0.51f;
                                if (inCenterCir)
                                {
                                    ParticleSystem ps2 = GamePool.Spawn_随机颜色光柱(this, ref GameRoot.Instance.rand_随机光柱);
                                    ps2.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 0));
                                    ps2.transform.position = pc.gameObject.transform.position + Vector3.up * 0.51f;
                                    GameRoot.Instance.count_中心点击++;
                                    if (GameRoot.Instance.count_中心点击 == 7)
                                    {
                                        GameRoot.Instance.ps_rainbow = GamePool.Spawn_彩虹(this);
                                        GamePool.Spawn彩虹出现(this);
                                        GameRoot.Instance.ps_rainbow.transform.SetParent(MainUIRoot.Instance.transform);
                                        GameRoot.Instance.ps_rainbow.transform.localPosition = Vector3.up * 100;

                                        GameRoot.Instance.count_中心点击 = 0;
                                    }
                                }
                                else
                                {
                                    GameRoot.Instance.count_中心点击 = 0;
                                }
                                GameRoot.Instance.cm_index = com.list_index + 1;
                            }
                        }
                    }
                    // Cleared even when no command ran, so a stale press never carries into a
                    // later landing.
                    wait_com = false;
                }
            }
        }
        // Hitting an "ob"-tagged obstacle kills the character once; the die check keeps a second
        // contact from restarting the sequence.
        if (collisioninfo.gameObject.tag == "ob" && !die)
        {
            die = true;
            RENLAVO.DDAnalytics.LogEvent("level " + GamePref.sInstance.CurrentLevel);
            GamePool.Spawn撞到障碍(this);
            DALTELIO_Camera.Instance.target = null;
            // die is already true here, so the Jump setter only clears the flag and sends nothing
            // to GameRoot.
            Jump = false;
            GameRoot.Instance.pos_失败标志 = new Vector3(transform.position.x, transform.position.y + 2,transform.position.z);
            run = false;
            if (speed_ps  && speed_ps.gameObject.activeSelf)
                speed_ps.gameObject.SetActive(false);
            // Any running death sequence is stopped before a new one starts, so only one drives
            // the animator and camera.
            if(cor_角色倒下 != null)
                StopCoroutine(cor_角色倒下);
            cor_角色倒下 = StartCoroutine(Func_角色倒下());
        }
    }

    /// <summary>
    /// Trigger contacts collect food, mark entry into centre zones and re-entry into the start
    /// area.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("food"))
        {
            GamePool.Spawn吃钻石(this);
            GamePref.sInstance.Food_Count++;
            GameRoot.Instance.count_连续吃到钻石++;
            // Ten or more food pickups in a row without missing a diamond piece show the speed
            // effect; it is created on the first streak and reactivated later.
            if (GameRoot.Instance.count_连续吃到钻石 >= 10)
            {
                if (speed_ps == null)
                {
                    ParticleSystem prefab = RENLAVO.DDResourcesDD.Load<ParticleSystem>("bg_Speed");
                    speed_ps = GameObject.Instantiate(prefab,transform);
                }   
                else
                {
                    if(speed_ps != null && !speed_ps.gameObject.activeSelf)
					{
                        speed_ps.gameObject.SetActive(true);
                    }
                    
                }
            }
            // Marking the diamond eaten stops OnCollisionExit from treating leaving this piece as
            // a missed diamond.
            if (coll.transform.parent.GetComponent<MonoPiece>().is_diamond)
                coll.transform.parent.GetComponent<MonoPiece>().is_eat = true;
            ParticleSystem eat = GamePool.Spawn吃钻石特效(this);
            eat.transform.parent = transform;
            eat.transform.localPosition = cir_point;
            eat.transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));
            RENLAVO.DDEvent.SendEvent(GameEventType.吃食物);
            // The food object is destroyed, so each one is collected once.
            Destroy(coll.gameObject);
        }
        if (coll.gameObject.CompareTag("touch"))
        {
            inCenterCir = true;
        }
        if (coll.gameObject.CompareTag("start"))
        {
            exit_start = false;
        }


    }

    /// <summary>
    /// Leaving the start trigger enables gameplay input and starts the map drop through GameRoot.
    /// </summary>
    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("touch"))
        {
            inCenterCir = false;
        }
        if (coll.gameObject.CompareTag("start"))
        {
            exit_start = true;
            GameRoot.Instance.Func_地图掉落();
        }

    }
    /// <summary>
    /// Leaving a ground piece that still holds an uneaten diamond breaks the food streak and hides
    /// the speed effect.
    /// </summary>
    void OnCollisionExit(Collision collisioninfo)
    {
        if (collisioninfo.gameObject.CompareTag("ground"))
        {
      

            MonoPiece mn = collisioninfo.transform.parent.GetComponent<MonoPiece>();
            // The null check covers ground objects whose parent has no MonoPiece.
            if (mn != null && mn.is_diamond && !mn.is_eat)
            {
                if (speed_ps != null)
                    speed_ps.gameObject.SetActive(false);
                GameRoot.Instance.count_连续吃到钻石 = 0;
            }

        }
    }

    /// <summary>
    /// Total length of the warm-up sequence; both orders in Func_热身运动 play the same two clips, so
    /// the sum matches either one.
    /// </summary>
    public float Func_热身运动的时间()
    {
        return Func_获取动画时间长度("Rolling") + Func_获取动画时间长度("Success");

    }

    public void Func_停止热身运动()
    {
        // Stopping clears the handle, so a later start does not try to stop an ended coroutine.
        if (cor_热身 != null)
        {
            StopCoroutine(cor_热身);
            cor_热身 = null;
        }
    }
    Coroutine cor_热身;
    /// <summary>
    /// Restarting stops the previous warm-up first, so only one sequence plays.
    /// </summary>
    public void Func_开始热身运动()
    {
        if (cor_热身 != null)
        {
            StopCoroutine(cor_热身);
        }
        cor_热身 = StartCoroutine(Func_热身运动());

    }
    /// <summary>
    /// Penguins play "Success" then "Rolling"; every other type plays them the other way round,
    /// each lasting its full clip length.
    /// </summary>
    private IEnumerator Func_热身运动()
    {
        if (type == PlayerType.penguin)
        {
            ator.Play("Success", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));
        }
        else{
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));
            ator.Play("Success", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
        }
    }

    /// <summary>
    /// Idle loop for the menu: each pass plays one of three clips with its matching sound and waits
    /// the clip length.
    /// </summary>
    public IEnumerator Func_开始界面动画()
    {



        string[] strs = new string[] { "Rolling", "Idle2", "Idle1" };
        // Random.Range with int arguments excludes the upper bound, giving 0, 1 or 2.
        int first_index = UnityEngine.Random.Range(0, 3);


        int record_index = 0;
        while (circle)
        {
            record_index = first_index;
            if (strs[first_index] == "Rolling")
            {
                GamePool.Spawn动物1(this);
            }
            else if (strs[first_index] == "Idle2")
            {
                GamePool.Spawn动物2(this);
            }
            else if (strs[first_index] == "Idle1")
            {
                GamePool.Spawn动物3(this);
            }
            ator.Play(strs[first_index],0,0);
            yield return new WaitForSeconds(Func_获取动画时间长度(strs[first_index]));

            // Rerolls until the index differs from the clip just played, so the same clip never
            // plays twice in a row.
            while (true)
            {
                first_index = UnityEngine.Random.Range(0, 3);
                if (first_index != record_index)
                    break;
            }


        }
    }

    /// <summary>
    /// A shorter level-end sequence that skips the move onto the next map; the character is first
    /// snapped to yaw 90.
    /// </summary>
    public IEnumerator Func_到达下一关动画跳过版()
    {
		DALTELIO_Camera.Instance.isShot = false;
        DALTELIO_Camera.Instance.passEnd = true;
        // The Chicken plays only "Success"; other non-"cube_animal" tags play "Success" then
        // "Rolling"; "cube_animal" plays "Rolling", "Success" and "Jump". Each branch turns the
        // character back to yaw 0 during its last clip.
        transform.rotation = Quaternion.Euler(Vector3.up * 90);


        if (type == PlayerType.Chicken)
        {
            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Success"));
            ator.Play("Success", 0, 0);


            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));

        }
        else if (transform.tag != "cube_animal")
        {
            ator.Play("Success", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
            ator.Play("Rolling", 0, 0);

            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Rolling"));
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));

        }
        else
        {
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));
            ator.Play("Success", 0, 0);

            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
            ator.Play("Jump", 0, 0);

            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Jump"));
            yield return new WaitForSeconds(Func_获取动画时间长度("Jump"));
        }
        if (type == PlayerType.penguin)
        {
			DALTELIO_Camera.Instance.passEnd = false;
            DALTELIO_Camera.Instance.transform.SetParent(null);
            DALTELIO_Camera.Instance.target = null;
            // A penguin is replaced by a fresh instance of the current player type at the first
            // tile of the current segment, and the camera is pointed at it before this object is
            // destroyed.
            GameRoot.Instance.player = GameObject.Instantiate(GameRoot.Instance.Func_根据动物类型加载prefab(GameRoot.Instance.Cur_Player_Type), GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f , Quaternion.identity);
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));
            DALTELIO_Camera.Instance.isShot = true;
            DALTELIO_Camera.Instance.target = GameRoot.Instance.player.transform;
            GameRoot.Instance.player.ator.Play("Run");
            GameRoot.Instance.player.info = GameRoot.Instance.player.ator.GetCurrentAnimatorStateInfo(0);
            // The new character's starting speed comes from the level number; its animator is then
            // set to half that speed if "Run" is already the current state.
            GameRoot.Instance.player.Func_根据关卡等级设置初始速度();

            if (GameRoot.Instance.player.info.IsName("Run"))
            {
                GameRoot.Instance.player.ator.speed = GameRoot.Instance.player.Speed * 0.5f;
            }
            GameRoot.Instance.player.run = true;
            GamePool.Spawn_烟幕(this).transform.position = transform.position + Vector3.up * 0.5f;

            // Destroying this object ends the coroutine, so nothing after this line runs for the
            // old penguin.
            Destroy(gameObject);
        }
        else{
			DALTELIO_Camera.Instance.passEnd = false;
            DALTELIO_Camera.Instance.isShot = true;
            rigi.rotation = Quaternion.Euler(Vector3.zero);
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));
            ator.Play("Run");
            info = ator.GetCurrentAnimatorStateInfo(0);
            Func_根据关卡等级设置初始速度();

            if (info.IsName("Run"))
            {
                ator.speed = Speed * 0.5f;
            }
            run = true;
        }
    }

    /// <summary>
    /// Stops normal motion and slides the character onto the next segment's first tile with the
    /// camera in follow mode, then resumes and bursts the "Bill" display on that segment's first
    /// piece.
    /// </summary>
    public IEnumerator Func_路过存盘点位置纠正()
    {
		DALTELIO_Camera.Instance.isShot = false;
        DALTELIO_Camera.Instance.follow = true;
        run = false;
        GameRoot.Instance.speed_通过存盘点的速度 = Speed;
        // The slide takes 2/Speed seconds, so at Speed 2.5 it lasts 0.8 s, matching a two-unit
        // move at running pace.
        float time = 2 / Speed;
        transform.DOMove(GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f, time,false).SetEase(Ease.Linear);
        yield return new WaitForSeconds(time);
        run = true;
        DALTELIO_Camera.Instance.isShot = true;
        DALTELIO_Camera.Instance.follow = false;
        // Looks for a child named "Bill" on the first piece of the current segment; it is hidden
        // after its burst effect is placed.
        Transform bill = GameRoot.Instance.list_list[GameRoot.Instance.count_存盘点][0].transform.Find("Bill");
        GamePool.Spawn_percent百分比数字爆炸(this).transform.position = bill.transform.position;
        bill.gameObject.SetActive(false);
        GamePool.Spawn数字碎开(this);

        // A penguin is swapped for a new instance at the same position and rotation, and the
        // shadow and camera are moved to it.
        if (type == PlayerType.penguin)
        {
            GameRoot.Instance.player = GameObject.Instantiate(GameRoot.Instance.Func_根据动物类型加载prefab(GameRoot.Instance.Cur_Player_Type), transform.position, transform.rotation);
            GameRoot.Instance.player.ator.Play("Run");
            GameRoot.Instance.player.info = GameRoot.Instance.player.ator.GetCurrentAnimatorStateInfo(0);
            GameRoot.Instance.player.Func_根据关卡等级设置初始速度();
            GameRoot.Instance.player.run = true;
            GameRoot.Instance.gameshadow.Func_设置阴影跟随的角色(GameRoot.Instance.player);
            DALTELIO_Camera.Instance.follow = false;
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));
            DALTELIO_Camera.Instance.isShot = true;
            DALTELIO_Camera.Instance.target = GameRoot.Instance.player.transform;
			GamePool.Spawn_烟幕(this).transform.position = transform.position + Vector3.up * 0.5f;
			Destroy(gameObject);
        }

    }



    /// <summary>
    /// Level-end sequence: stops the character, moves it to the first tile of the next map while
    /// turning it to yaw 90 and rotating the camera to 45 degrees, then plays the celebration and
    /// restarts the run.
    /// </summary>
    public IEnumerator Func_达到下一关动画()
    {
        DALTELIO_Camera.Instance.isShot = false;
        DALTELIO_Camera.Instance.passEnd = true;
        Speed = 0;
        run = false;
        // These types cover the move with the "Rolling" clip and all others with "Jump"; the move,
        // turn and camera tweens share that clip length.
        if (type == PlayerType.penguin ||type == PlayerType.Rat || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Owl || type == PlayerType.cube_cow)
        {

            float time = Func_获取动画时间长度("Rolling");
            // The DOMove tween moves to the first tile of the map at the current checkpoint index,
            // 0.5 units up.
            rigi.DOMove(GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f, time,false);
            rigi.DORotate(Vector3.up * 90, time).SetEase(Ease.Linear).OnPlay(() => {
                DALTELIO_Camera.Instance.transform.DORotate(new Vector3(45,0,0), time);
            });
            ator.Play("Rolling",0,0);
            yield return new WaitForSeconds(time);
        }
        else {

            float time = Func_获取动画时间长度("Jump");
            rigi.DOMove(GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f, time,false);
            rigi.DORotate(Vector3.up * 90, time).SetEase(Ease.Linear).OnPlay(() =>
            {
                DALTELIO_Camera.Instance.transform.DORotate(new Vector3(45, 0, 0), time);
            });
            ator.Play("Jump",0,0);

            yield return new WaitForSeconds(time);
        }
        if (type == PlayerType.Chicken)
        {
            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Success"));
            ator.Play("Success", 0, 0);


            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));

        }
        else if (transform.tag != "cube_animal")
        {
            ator.Play("Success", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
            ator.Play("Rolling", 0, 0);

            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Rolling"));
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));

        }
        else
        {
            ator.Play("Rolling", 0, 0);
            yield return new WaitForSeconds(Func_获取动画时间长度("Rolling"));
            // For "cube_animal" the Jump clip runs at double animator speed and the turn lasts
            // half the clip length; the previous animator speed is restored afterwards.
            float ator_speed = ator.speed;
            ator.speed = 2f;
            ator.Play("Jump", 0, 0);

            transform.DORotate(Vector3.zero, Func_获取动画时间长度("Jump")*0.5f);
            yield return new WaitForSeconds(Func_获取动画时间长度("Jump") * 0.5f);
            ator.speed = ator_speed;
        }
        // Penguins are replaced by a new instance as in the skip version, which also gets the
        // shadow; others reset rotation and camera and start running again.
        if (type == PlayerType.penguin)
        {
			DALTELIO_Camera.Instance.passEnd = false;
			DALTELIO_Camera.Instance.transform.SetParent(null);
            DALTELIO_Camera.Instance.target = null;
            GameRoot.Instance.player = GameObject.Instantiate(GameRoot.Instance.Func_根据动物类型加载prefab(GameRoot.Instance.Cur_Player_Type), GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f , Quaternion.identity);
			DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));
            DALTELIO_Camera.Instance.isShot = true;
            DALTELIO_Camera.Instance.target = GameRoot.Instance.player.transform;
            GameRoot.Instance.player.ator.Play("Run");
            GameRoot.Instance.player.info = GameRoot.Instance.player.ator.GetCurrentAnimatorStateInfo(0);
            GameRoot.Instance.player.Func_根据关卡等级设置初始速度();

            if (GameRoot.Instance.player.info.IsName("Run"))
            {
                GameRoot.Instance.player.ator.speed = GameRoot.Instance.player.Speed * 0.5f;
            }
            GameRoot.Instance.player.run = true;
            GameRoot.Instance.gameshadow.Func_设置阴影跟随的角色(GameRoot.Instance.player);
            GamePool.Spawn_烟幕(this).transform.position = transform.position + Vector3.up * 0.5f;

            Destroy(gameObject);
        }
        else{
			DALTELIO_Camera.Instance.passEnd = false;
            DALTELIO_Camera.Instance.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));
            DALTELIO_Camera.Instance.isShot = true;
            rigi.rotation = Quaternion.Euler(Vector3.zero);
            ator.Play("Run");
            info = ator.GetCurrentAnimatorStateInfo(0);
            Func_根据关卡等级设置初始速度();

            if (info.IsName("Run"))
            {
                ator.speed = Speed * 0.5f;
            }
            run = true;
        }
        

    }

    /// <summary>
    /// Looks up a clip length by exact clip name in the animator's controller.
    /// </summary>
    private float Func_获取动画时间长度(string name)
    {

        RuntimeAnimatorController ac = ator.runtimeAnimatorController; //获取Animator控制器 
        AnimationClip[] acs = ac.animationClips;//获取所有动画剪辑 
        int index = 0;
                    for (int i = 0; i < acs.Length; i++)
                    {
                        if (acs[i].name == name)
                        {
                            index = i;
                            break;
                        }
                    }
        // If no clip has that name, index stays 0 and the first clip's length is returned.
        return acs[index].length;

    }

    /// <summary>
    /// Starting speed grows 0.1 per level from 2 and restarts every 20 levels; every tenth level
    /// drops back to 2.
    /// </summary>
    public void Func_根据关卡等级设置初始速度()
    {
        // Levels that are multiples of 10 start at 2; the inner check only changes this for values
        // under 10.
        if (GamePref.sInstance.CurrentLevel % 10 == 0)
        {
            Speed = 2;
            if (GamePref.sInstance.CurrentLevel < 10)
                Speed = 2 + GamePref.sInstance.CurrentLevel * 0.1f;
        }
        else if (GamePref.sInstance.CurrentLevel >= 20)
        {
            // From level 20 on the remainder is used: level 23 gives 2.3 and level 37 gives 3.7.
            Speed = 2 + GamePref.sInstance.CurrentLevel % 20 * 0.1f;
        }
        else
        {
           // Levels under 20 that are not multiples of 10: level 5 gives 2.5 and level 15 gives
           // 3.5.
           Speed = 2 + GamePref.sInstance.CurrentLevel * 0.1f;
        }
        // GameRoot's drop speed is the inverse of the starting speed, so at 2.5 it is 0.4.
        GameRoot.Instance.dropSpeed = 1 / Speed;
    }

    /// <summary>
    /// Footstep sounds only play while running on the ground and alive.
    /// </summary>
    public void LeftRunMusic()
    {
        if (run && !Jump && !die)
            GamePool.Spawn左脚步声(this);
    }
    public void RightRunMusic()
    {
        if (run && !Jump && !die)
            GamePool.Spawn右脚步声(this);
    }

    /// <summary>
    /// Restores the fresh-run state: forward heading, outside the start area, alive, grounded and
    /// moving, with the collider enabled again.
    /// </summary>
    public void Func_重置状态()
    {
        temp_speed = 0;
        dir = Vector3.forward;
        exit_start = false;
        die = false;
        // Jump is cleared before run is set, so the Jump setter notifies GameRoot only if run was
        // already true.
        Jump = false;
        run = true;
        coll.enabled = true;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        rigi.rotation = Quaternion.Euler(Vector3.zero);
        wait_com = false;
    }

    /// <summary>
    /// Tutorial hint animators, looked up in Start only on level 1 and played or stopped by the
    /// tutorial pause.
    /// </summary>
    public Help_Finger finger;
    public Help_Finger tap;
    public Help_Finger tapChinese;

	public Camera orth_camera;

}

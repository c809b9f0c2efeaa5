/*
 * Each instance is one slot on the character-selection screen. Awake finds the slot's children by
 * name, fills the ad-progress labels for ad-unlocked types and subscribes to events;
 * ChangePlayer.Start then sets index and price and loads the saved state. The state setter picks
 * the visible children through Func_设置激活, which activates exactly the passed members of child and
 * hides the rest. A click either buys a locked slot with Food_Count and plays a gift-opening tween
 * chain, or selects an open slot and swaps the player in GameRoot. Reward ads raise LookAdsCount
 * and broadcast an event that every slot handles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class DALTELIO_Item : MonoBehaviour
{


    /// <summary>
    /// Owl, Chicken, Dog, Turtle and Rat are unlocked by ads or VIP; every other type is bought
    /// with food.
    /// </summary>
    public PlayerType type;
    public GameObject headframe;
    public GameObject tick;
    public GameObject gift;
    public GameObject gray_gift;
    public GameObject Diamond;
    public GameObject animal;
    public Button btn;
    public Text text;
    /// <summary>
    /// Set by ChangePlayer from the slot position; it is compared with Food_Count and deducted from
    /// it on purchase.
    /// </summary>
    public int price;
    /// <summary>
    /// Position in ChangePlayer.items, used as the save slot passed to GameGlobalInit.Func_修改存盘.
    /// </summary>
    public int index;
    public Text name;
    string str_name;
    /// <summary>
    /// Every object Func_设置激活 may toggle; objects not listed here are never changed by a state
    /// change.
    /// </summary>
    GameObject[] child;
    public Button vip;
    public Button ads;
    public Text ads_text;
    public Text ads_text1;
    public Transform flag;
    /// <summary>
    /// Serialized so it shows in the inspector; assign through state so that visibility follows the
    /// value.
    /// </summary>
    [SerializeField]
    ItemState _state;
    /// <summary>
    /// The setter reapplies visibility on every assignment, even when the value is unchanged. Ad
    /// types show the animal and frame in every state, plus the ad button when 未购买. Other types
    /// show the gift, price text and diamond when 未购买, and the frame and animal otherwise. Any
    /// value other than 未购买 and 已打开 takes the last branch, which adds the tick.
    /// </summary>
    public ItemState state
    {
        get { return _state; }
        set
        {
            _state = value;
            if (_state == ItemState.未购买)
            {
                // ads is only looked up in Awake for these five types, so only their branch passes
                // it.
                if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
                {
                    Func_设置激活(animal, headframe, ads.gameObject, name.gameObject);
                   
                }
                else
                {
                    Func_设置激活(gift, text.gameObject, Diamond);
                    
                    // Greys the gift's material; the purchase chain later tints it cyan.
                    gift.GetComponent<MeshRenderer>().material.color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1);
                }
            }
            else if (_state == ItemState.已打开)
            {
                if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
                {
                    Func_设置激活(animal, headframe, name.gameObject);
                }
                else
                {
                    Func_设置激活(headframe, animal, name.gameObject);
                }
            }
            else
            {
                if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
                {
                    Func_设置激活(animal,  headframe, name.gameObject, tick);
                }
                else
                {
                    Func_设置激活(headframe, animal, name.gameObject, tick);
                }
            }

   
        }
    }
	// Use this for initialization
    void Awake()
    {

        // Children are found by exact name; if one is missing, Find returns null and the access on
        // that line throws.
        headframe = transform.Find("head_frame").gameObject;
        tick = transform.Find("tick").gameObject;
        gift = transform.Find("gift").gameObject;
        gray_gift = transform.Find("gray_gift").gameObject;
        Diamond = transform.Find("Diamond").gameObject;
        btn = transform.Find("Button").GetComponent<Button>();
        text = transform.Find("Text").GetComponent<Text>();
        animal = transform.Find("Animal").gameObject;
        name = transform.Find("Name").GetComponent<Text>();
        name.transform.localPosition = new Vector3(0, 80, 0);
        animal.GetComponent<Animator>().Play("Idle1");
        // This runs after the Name lookup because it writes name.text.
        Func_根据类型取名字();

        // Only ad-unlocked prefabs are searched for flag, Btn_vip and Btn_ads, so other prefabs
        // need not contain them.
        if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
        {

            flag = transform.Find("flag");
            flag.gameObject.SetActive(false);
            vip = transform.Find("Btn_vip").GetComponent<Button>();
            vip.gameObject.SetActive(false);
            ads = transform.Find("Btn_ads").GetComponent<Button>();
            ads.transform.localPosition = Vector3.up * -100;
            ads_text = ads.transform.Find("Text").GetComponent<Text>();
            ads_text1 = ads.transform.Find("Text1").GetComponent<Text>();
            ads_text1.transform.localPosition = new Vector3(12.5f, 11, 0);

            // Must follow the ads_text and ads_text1 lookups, since it writes both.
            Func_设置看广告的次数();

           // ads appears only in this list, so slots that are not ad types never toggle an ad
           // button.
           child = new GameObject[] { headframe, tick, gift, gray_gift, Diamond, text.gameObject, animal, name.gameObject,ads.gameObject};
           // A VIP purchase event opens every locked ad slot at once.
           RENLAVO.DDEvent.AddListener(this, GameEventType.购买vip更新UI, Func_购买vip回调);
        }
        else
        {
            child = new GameObject[] { headframe, tick, gift, gray_gift, Diamond, text.gameObject, animal, name.gameObject };
        }
        btn.onClick.AddListener(Func_点击按钮);
        Func_设置gift();
        // Every slot subscribes, so one counted ad reaches all slots; types outside the five do
        // nothing in the callback.
        RENLAVO.DDEvent.AddListener(this,GameEventType.看广告_解锁角色,Func_看广告回调);
    }
    /// <summary>
    /// A selected slot stays selected and any other becomes 已打开; only the displayed state changes
    /// here, nothing is saved.
    /// </summary>
    public void Func_购买vip回调(object obj)
    {
        if (state != ItemState.已选中)
            state = ItemState.已打开;
    }

    /// <summary>
    /// Shows progress as current over required, with the current value capped at the requirement.
    /// With 20 ads seen, the dog (15) shows 15 and 15, and the owl (35) shows 20 and 35. Types
    /// outside the five leave both labels untouched.
    /// </summary>
    void Func_设置看广告的次数()
    {
        if (type == PlayerType.Dog)
        {
            if (GamePref.sInstance.LookAdsCount > Daltelio_Item_Data.dog_要求看广告的次数)
            {
              ads_text.text = Daltelio_Item_Data.dog_要求看广告的次数.ToString();
            }
            else
            {
                ads_text.text =GamePref.sInstance.LookAdsCount.ToString();
            }
            ads_text1.text = Daltelio_Item_Data.dog_要求看广告的次数.ToString();
        }
        else if (type == PlayerType.Owl)
        {
            if (GamePref.sInstance.LookAdsCount > Daltelio_Item_Data.owl_要求看广告的次数)
            {
                ads_text.text = Daltelio_Item_Data.owl_要求看广告的次数.ToString();
            }
            else
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            ads_text1.text = Daltelio_Item_Data.owl_要求看广告的次数.ToString();
        }
        else if (type == PlayerType.Rat)
        {
            if (GamePref.sInstance.LookAdsCount > Daltelio_Item_Data.rat_要求看广告的次数)
            {
                ads_text.text = Daltelio_Item_Data.rat_要求看广告的次数.ToString();
            }
            else
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            ads_text1.text = Daltelio_Item_Data.rat_要求看广告的次数.ToString();
        }
        else if (type == PlayerType.Turtle)
        {
            if (GamePref.sInstance.LookAdsCount > Daltelio_Item_Data.turtle_要求看广告的次数)
            {
                ads_text.text = Daltelio_Item_Data.turtle_要求看广告的次数.ToString();
            }
            else
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            ads_text1.text = Daltelio_Item_Data.turtle_要求看广告的次数.ToString();
        }
        else if (type == PlayerType.Chicken)
        {
            if (GamePref.sInstance.LookAdsCount > Daltelio_Item_Data.chicken_要求看广告的次数)
            {
                ads_text.text = Daltelio_Item_Data.chicken_要求看广告的次数.ToString();
            }
            else
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            ads_text1.text = Daltelio_Item_Data.chicken_要求看广告的次数.ToString();
        }
    }

    /// <summary>
    /// 通过看广告解锁角色
    /// </summary>
    public void Func_看N次广告解锁角色()
    {
        GamePool.Spawn按钮点击(this);
        // The ad is counted only when the callback reports success; a failed ad changes nothing.
        RENLAVO.DDAd.sInstance.RewardAdShow((aSuccess) =>
        {
            if (aSuccess)
            {
                Func_看广告记录存盘解锁角色();
            }
        });
    }
    /// <summary>
    /// Runs on every slot for each counted ad. The label is capped as in Func_设置看广告的次数. Each ad
    /// adds exactly one, so the equality test fires on the single ad that reaches the requirement:
    /// that ad saves 已打开, updates state, broadcasts 角色购买消息 and plays the unlock clip. Later ads
    /// only refresh the label.
    /// </summary>
    void Func_看广告回调(object obj)
    {
        if (type == PlayerType.Dog)
        {
            if (GamePref.sInstance.LookAdsCount < Daltelio_Item_Data.dog_要求看广告的次数)
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            else
            {
                ads_text.text = Daltelio_Item_Data.dog_要求看广告的次数.ToString();
            }
            if (GamePref.sInstance.LookAdsCount ==Daltelio_Item_Data.dog_要求看广告的次数)
            {
                GameGlobalInit.Func_修改存盘(index,ItemState.已打开);
                state = ItemState.已打开;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);
                StartCoroutine(Func_广告解锁角色作动画());
            }
        }
        else if(type == PlayerType.Owl)
        {
            if (GamePref.sInstance.LookAdsCount < Daltelio_Item_Data.owl_要求看广告的次数)
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            else
            {
                ads_text.text = Daltelio_Item_Data.owl_要求看广告的次数.ToString();
            }
            if (GamePref.sInstance.LookAdsCount == Daltelio_Item_Data.owl_要求看广告的次数)
            {
                GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
                state = ItemState.已打开;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);
                StartCoroutine(Func_广告解锁角色作动画());
            }
        }
        else if (type == PlayerType.Rat)
        {
            if (GamePref.sInstance.LookAdsCount < Daltelio_Item_Data.rat_要求看广告的次数)
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            else
            {
                ads_text.text = Daltelio_Item_Data.rat_要求看广告的次数.ToString();
            }
            if (GamePref.sInstance.LookAdsCount == Daltelio_Item_Data.rat_要求看广告的次数)
            {
                GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
                state = ItemState.已打开;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);
                StartCoroutine(Func_广告解锁角色作动画());
            }
        }
        else if (type == PlayerType.Turtle)
        {
            if (GamePref.sInstance.LookAdsCount < Daltelio_Item_Data.turtle_要求看广告的次数)
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            else
            {
                ads_text.text = Daltelio_Item_Data.turtle_要求看广告的次数.ToString();
            }
            if (GamePref.sInstance.LookAdsCount == Daltelio_Item_Data.turtle_要求看广告的次数)
            {
                GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
                state = ItemState.已打开;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);
                StartCoroutine(Func_广告解锁角色作动画());
            }
        }
        else if (type == PlayerType.Chicken)
        {
            if (GamePref.sInstance.LookAdsCount < Daltelio_Item_Data.chicken_要求看广告的次数)
            {
                ads_text.text = GamePref.sInstance.LookAdsCount.ToString();
            }
            else
            {
                ads_text.text = Daltelio_Item_Data.chicken_要求看广告的次数.ToString();
            }
            if (GamePref.sInstance.LookAdsCount == Daltelio_Item_Data.chicken_要求看广告的次数)
            {
                GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
                state = ItemState.已打开;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);
                StartCoroutine(Func_广告解锁角色作动画());
            }
        }
    }
    /// <summary>
    /// Increments before broadcasting so every listener reads the new count.
    /// </summary>
    void Func_看广告记录存盘解锁角色()
    {
        GamePref.sInstance.LookAdsCount ++;
        RENLAVO.DDEvent.SendEvent(GameEventType.看广告_解锁角色);
    }

    /// <summary>
    /// Plays Success once for the length of its clip, then returns to Idle1.
    /// </summary>
    IEnumerator Func_广告解锁角色作动画()
    {
        Animator ani = animal.GetComponent<Animator>();
        ani.Play("Success");
        yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
        ani.Play("Idle1");
    }


    /// <summary>
    /// Tilts the gift, moves its 问号 child and gives that child the material loaded as wenhao. It
    /// then starts two endless yoyo tweens, one for rotation and one for height, each lasting two
    /// seconds per leg.
    /// </summary>
    void Func_设置gift()
    {
        gift.transform.localRotation = Quaternion.Euler(Vector3.one * 10);
        Transform wenhao = gift.transform.Find("问号");
        wenhao.transform.localPosition = new Vector3(0, -0.2f, -0.5f);
        Material wenhao_mat = RENLAVO.DDResourcesDD.Load<Material>("wenhao");
        wenhao.GetComponent<MeshRenderer>().material = wenhao_mat;
        tw_1 = gift.transform.DOLocalRotate(Vector3.one*5, 2).SetEase(Ease.Flash, 2).SetLoops(-1, LoopType.Yoyo);
        tw_2 = gift.transform.DOLocalMoveY(10, 2).SetEase(Ease.Flash, 2).SetLoops(-1, LoopType.Yoyo);
    }
    DG.Tweening.Tween tw_1,tw_2;
    /// <summary>
    /// True while the purchase chain runs; it blocks a second purchase until the chain's last
    /// callback clears it.
    /// </summary>
    public bool doanimation;
    CantBuyPanel cantBuyPanel;



    /// <summary>
    /// True when go is one of the objects in obj.
    /// </summary>
    private bool Func_比较(GameObject go, params GameObject[] obj)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            if (obj[i] == go)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Objects passed here that are not in child are ignored. Checking activeSelf first avoids
    /// redundant SetActive calls. child is built in Awake, so this must not run before Awake.
    /// </summary>
    public void Func_设置激活(params GameObject[] obj)
    {
        for (int i = 0; i < child.Length; i++)
        {
            if (Func_比较(child[i], obj))
            {
                if (!child[i].activeSelf)
                {
                    child[i].SetActive(true);   
                }
            }
            else
            {
                if (child[i].activeSelf)
                {
                    child[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 根据当前进度初始化--第一次进来初始化
    /// </summary>
    /// <param name="_char"></param>
    public void Func_初始化(char _char)
    {
        // Maps one saved character: '0' to 未购买, '1' to 已打开, '2' to 已选中. Any other character leaves
        // state, and therefore visibility, as it was.
        switch (_char)
        {
            case '0':
                state = ItemState.未购买;
                break;
            case '1':
                state = ItemState.已打开;
                break;
            case '2' :
                state = ItemState.已选中;
                break;
        }
    }

    /// <summary>
    /// 根据看广告次数修改存盘--第一次
    /// </summary>
    public void Func_根据看广告次数初始化()
    {
        // Only writes the save through GameGlobalInit.Func_修改存盘 and does not touch state; it
        // relies on index already being set. Each ad type is saved as 已打开 once LookAdsCount
        // reaches its requirement.
        int ads_count = GamePref.sInstance.LookAdsCount;
        if (ads_count >= Daltelio_Item_Data.chicken_要求看广告的次数 && type == PlayerType.Chicken)
        {
            GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
        }
        else if (ads_count >= Daltelio_Item_Data.turtle_要求看广告的次数 && type == PlayerType.Turtle)
        {
            GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
        }
        else if (ads_count >= Daltelio_Item_Data.rat_要求看广告的次数 && type == PlayerType.Rat)
        {
            GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
        }
        else if (ads_count >= Daltelio_Item_Data.owl_要求看广告的次数 && type == PlayerType.Owl)
        {
            GameGlobalInit.Func_修改存盘(index, ItemState.已打开);
        }
        else if(ads_count >= Daltelio_Item_Data.dog_要求看广告的次数 && type == PlayerType.Dog)
        {
            GameGlobalInit.Func_修改存盘(index,ItemState.已打开);
        }
        // After that, the slot whose type value equals UsePlayer is written as 已选中. For example,
        // an owl with 40 ads seen that is also the current player gets 已打开 and then 已选中.
        if ((int)type == GamePref.sInstance.UsePlayer)
        {
            GameGlobalInit.Func_修改存盘(index, ItemState.已选中);
        }
    }



    public void Func_点击按钮()
    {
        GamePool.Spawn按钮点击(this);
        // Locked ad types return here; they unlock only through the ad button or VIP.
        if (state == ItemState.未购买)
        {
            //vip or ads
            if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
            {
                return;
            }
            if (GamePref.sInstance.Food_Count >= price)
            {
                // Inside the affordable branch, this stops a repeat click while the chain is still
                // playing.
                if (doanimation)
                {
                    return;
                }
                // Payment, the save and the broadcast all happen before any animation; the visible
                // state turns to 已打开 only at the end of the chain.
                GamePref.sInstance.Food_Count -= price;
                GameGlobalInit.Func_修改存盘(index,ItemState.已打开);//购买解锁
                doanimation = true;
                RENLAVO.DDEvent.SendEvent(GameEventType.角色购买消息);

                // The chain runs a 0.5 s shake, then shows only the gift tinted cyan, then a 1 s
                // stronger shake. After that come the burst effect, a 0.2 s wait, and finally the
                // open state and the pop-out coroutine.
                gift.transform.DOShakeScale(0.5f, new Vector3(100, 100, 100)*0.5f, 10).OnComplete(() =>
                {
                    Func_设置激活(gift);
                    gift.GetComponent<MeshRenderer>().material.color = new Color(0,1,1,1);

                    gift.transform.DOShakeScale(1, Vector3.one*100*1.1f, 50).OnComplete(() =>
                    {
                        var aEffect = GamePool.Spawn_giftboom礼盒爆炸(this);
                        // Divides localPosition by 100 and shifts the effect 10 units along
                        // negative z.
                        aEffect.transform.position = transform.localPosition/100 + new Vector3(0, 0, -10);
                        float a = 0;
                        // Tweens a local float from 0 to 1.2 over 0.2 s; the value is only stored,
                        // so the tween acts as a delay before OnComplete.
                        DOTween.To(() => a, (aValue) =>
                        {
                            a = aValue;
                        }, 1.2f, 0.2f).OnComplete(() =>
                        {
                            GamePool.Spawn打开礼盒(this);
                            animal.SetActive(true);
                            gift.SetActive(false);
                            // Moves the animal to the main layer and 100 units toward negative z
                            // while it pops out; Func_打开盒子角色蹦出 reverses both.
                            RENLAVO.DDLayerMask.SetGameObjectLayerForCreateGameObject(animal, GameLayerMaskType.main);
                            animal.transform.localPosition += Vector3.forward * -100;
                            // The frame is zeroed before state is set, so the setter's activation
                            // shows a collapsed frame that the coroutine then scales in.
                            headframe.transform.localScale = Vector3.zero;
                            state = ItemState.已打开;
                            StartCoroutine(Func_打开盒子角色蹦出());
                            doanimation = false;
                        });
                    });
                });



            }
            else
            {
                // Shown when food is short; FindObjectOfType returns an active CantBuyPanel in the
                // scene.
                cantBuyPanel = FindObjectOfType<CantBuyPanel>();
                cantBuyPanel.Enter();
            }
        }
        else if (state == ItemState.已打开)//选择角色
        {
            // Demotes whichever slot was selected so that only this one shows the tick; those
            // demotions are not saved here.
            foreach (var item in ChangePlayer.Instance.items)
            {
                if (item.state == ItemState.已选中)
                {
                    item.state = ItemState.已打开;
                }
            }
            state = ItemState.已选中;
            // Stores the enum's integer value, which Func_根据看广告次数初始化 later compares against type.
            GamePref.sInstance.UsePlayer = (int)type;
            GameGlobalInit.Func_修改存盘(index, ItemState.已选中);
            StartCoroutine(Func_播放Success动画());

            // On the start screen a new player is created 0.5 above arr[0] of
            // cur_new_map[count_存盘点] and wired to speed, animation and shadow. In other states,
            // when the type differs, only Cur_Player_Type changes and the old player is destroyed,
            // leaving player null.
            if (GameRoot.Instance.Cur_State == GameState.Start)
            {
                GameRoot.Instance.player = Instantiate(GameRoot.Instance.Func_根据动物类型加载prefab(type), GameRoot.Instance.cur_new_map[GameRoot.Instance.count_存盘点].arr[0].pos + Vector3.up * 0.5f, Quaternion.Euler(Vector3.zero));
                GameRoot.Instance.Cur_Player_Type = type;
                GameRoot.Instance.player.Func_根据关卡等级设置初始速度();
                GameRoot.Instance.player.Func_start界面动画();
                GameRoot.Instance.gameshadow.Func_设置阴影跟随的角色(GameRoot.Instance.player);
            }
            else if (type != GameRoot.Instance.Cur_Player_Type)
            {
                GameRoot.Instance.Cur_Player_Type = type;
                if (GameRoot.Instance.player != null)
                {
                    Destroy(GameRoot.Instance.player.gameObject);
                    GameRoot.Instance.player = null;
                }
            }
        }
    }
    /// <summary>
    /// After Success it restores Idle1, then puts back the layer and depth that the purchase chain
    /// changed, and scales the frame in with an overshoot.
    /// </summary>
    IEnumerator Func_打开盒子角色蹦出()
    {
        Animator ani = animal.GetComponent<Animator>();
        ani.Play("Success");
        yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
        ani.Play("Idle1");
        RENLAVO.DDLayerMask.SetGameObjectLayerForCreateGameObject(animal, GameLayerMaskType.head_frame);
        animal.transform.localPosition += Vector3.forward * 100;
        headframe.transform.DOScale(1.0f, 0.3f).SetEase(Ease.OutBack);
        GamePool.Spawn动物2(this);
    }
    /// <summary>
    /// Selection ends on Idle2, not Idle1.
    /// </summary>
    IEnumerator Func_播放Success动画()
    {
        Animator ani = animal.GetComponent<Animator>();
        ani.Play("Success");
        yield return new WaitForSeconds(Func_获取动画时间长度("Success"));
        ani.Play("Idle2");
    }
    /// <summary>
    /// 获取动画播放时间
    /// </summary>
    /// <returns></returns>
    private float Func_获取动画时间长度(string name)
    {
        Animator ator = animal.GetComponent<Animator>();
        RuntimeAnimatorController rac = ator.runtimeAnimatorController;
        AnimationClip[] clipArr = rac.animationClips;
        int index = 0;
        for (int i = 0; i < clipArr.Length; i++)
        {
            if (clipArr[i].name == name)
            {
                index = i;
                break;
            }
        }
        return clipArr[index].length;
    }

    /// <summary>
    /// Picks a display name per type. The label is emptied when DDLang.IsCN_OR_TW is true, and
    /// types not listed keep str_name at null.
    /// </summary>
    void Func_根据类型取名字()
    {
        switch (type)
        {
            case PlayerType.Cat:
                str_name = "Sandy";
                break;
            case PlayerType.Dog:
                str_name = "Ash";
                break;
            case PlayerType.Owl:
                str_name = "Angel";
                break;
            case PlayerType.Rat:
                str_name = "Lzefia";
                break;
            case PlayerType.Turtle:
                str_name = "Louise";
                break;
            case PlayerType.Chicken:
                str_name = "Danae";
                break;
            case PlayerType.cube_bear:
                str_name = "Chloe";
                break;
            case PlayerType.cube_cat:
                str_name = "Felicia";
                break;
            case PlayerType.cube_cow:
                str_name = "An";
                break;
            case PlayerType.cube_dog:
                str_name = "Snow";
                break;
            case PlayerType.cube_fox:
                str_name = "Ice";
                break;
            case PlayerType.cube_goat:
                str_name = "Celina";
                break;
            case PlayerType.cube_goral:
                str_name = "Amaya";
                break;
            case PlayerType.cube_hippopotamus:
                str_name = "Miya";
                break;
            case PlayerType.cube_koala:
                str_name = "Erika";
                break;
            case PlayerType.cube_lion:
                str_name = "Frederica";
                break;
            case PlayerType.cube_monkey:
                str_name = "Derica";
                break;
            case PlayerType.cube_orangutan:
                str_name = "Kimi";
                break;
            case PlayerType.cube_panda:
                str_name = "Queenie";
                break;
            case PlayerType.cube_pig:
                str_name = "Dione";
                break;
            case PlayerType.cube_rabbit:
                str_name = "Regina";
                break;
            case PlayerType.cube_raccoon:
                str_name = "Juno";
                break;
            case PlayerType.cube_rhino:
                str_name = "Amaris";
                break;
            case PlayerType.cube_sheep:
                str_name = "Sicily";
                break;
            case PlayerType.cube_sloth:
                str_name = "Cecile";
                break;
            case PlayerType.cube_tiger:
                str_name = "Angelina";
                break;
            case PlayerType.cube_turtle:
                str_name = "Sera";
                break;
            case PlayerType.cube_wolf:
                str_name = "Delores";
                break;
            case PlayerType.penguin:
                str_name = "Deirdre";
                break;
            default:
                break;
        }
        
        if (RENLAVO.DDLang.IsCN_OR_TW())
        {
            name.text = string.Empty;
        }
        else
        {
            name.text = str_name;
        }
    }
}
/// <summary>
/// The number of ads each type needs; the thresholds rise in the order dog, owl, rat, turtle,
/// chicken. The progress labels, the unlock event and the startup sync all compare LookAdsCount
/// with these values.
/// </summary>
class Daltelio_Item_Data
{
    public static int dog_要求看广告的次数 = 15;
    public static int owl_要求看广告的次数 = 35;
    public static int rat_要求看广告的次数 = 50;
    public static int turtle_要求看广告的次数 = 75;
    public static int chicken_要求看广告的次数 = 90;
}

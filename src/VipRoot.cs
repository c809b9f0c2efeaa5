/*
 * Runs the subscription popup: it scales in on Start, shows an owned marker for each plan already
 * held, and offers week, month and year purchases plus restore. Purchase and restore callbacks
 * share one success path that stores the plan flag, calls DDAd's SetBuyNoADSuccess, sets the
 * protection flag, opens saved items 1 to 5 and broadcasts 购买vip更新UI. buy_mask is shown whenever
 * any plan is owned. Closing fades the masks, slides the panel to local Y 2000 and only then pops
 * the scene and sets timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 订阅界面
/// </summary>
public class VipRoot : MonoBehaviour
{
    /// <summary>
    /// Each element needs an Animator on itself or a child; Start plays Idle1 or Idle2 on it at
    /// random.
    /// </summary>
    public Transform[] arr;


    public Image mask;
    public Sprite sprite_ios;
    public Sprite sprite_andorid;
    public Image start;
    /// <summary>
    /// Shown whenever at least one plan is owned; on close it is faded only if active.
    /// </summary>
    public Image buy_mask;

    /// <summary>
    /// item1, item2 and item3 mark the week, month and year plans as owned.
    /// </summary>
    public Image item1;
    public Image item2;
    public Image item3;
    void Awake()
    {
        start.sprite = sprite_andorid;
    }
    /// <summary>
    /// True from a close click until the slide-out completes, so repeated clicks start no second
    /// close.
    /// </summary>
    private bool is_do;
    // Use this for initialization
    void Start()
    {
        // Init sets the owned markers before the panel starts growing from zero scale.
        Init();
        Func_弹出();

        for (int i = 0; i < arr.Length; i++)
        {
            if (Random.Range(0f, 1f) > 0.5f)
            {
                // Normalized time 0 restarts the chosen state from its beginning on layer 0.
                arr[i].GetComponentInChildren<Animator>().Play("Idle1", 0, 0f);
            }
            else
            {
                arr[i].GetComponentInChildren<Animator>().Play("Idle2", 0, 0f);
            }
        }
    }

    void Init()
    {
        // Hidden first, then re-shown by any owned plan; with only MonthSubscription set, item2
        // and buy_mask show and item1 and item3 hide.
        buy_mask.gameObject.SetActive(false);

        if (GamePref.sInstance.WeekSubscription)
        {
            item1.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        }
        else
        {
            item1.gameObject.SetActive(false);
        }

        if (GamePref.sInstance.MonthSubscription)
        {
            item2.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        }
        else
        {
            item2.gameObject.SetActive(false);
        }

        if (GamePref.sInstance.YearSubscription)
        {
            item3.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        }
        else
        {
            item3.gameObject.SetActive(false);
        }
    }
    void Func_弹出()
    {
        transform.localScale = Vector3.zero;
        // Grows to full size over 0.5 s with an overshoot; SetUpdate(true) lets it animate while
        // timeScale is 0.
        transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
    }
    public void Func_点击退出()
    {
        GamePool.Spawn按钮点击(this);
        // Spawn按钮点击 runs before this guard, so it is called even for repeat clicks ignored here.
        if (is_do) return;
        is_do = true;

        mask.DOFade(0, 0.5f).SetUpdate(true);
        if (buy_mask.gameObject.activeSelf)
        {
            buy_mask.DOFade(0, 0.5f).SetUpdate(true);
        }
        // The reset of is_do, Is_Load_Vip, the scene pop and timeScale 1 all wait for this 0.5 s
        // unscaled slide to finish.
        transform.DOLocalMoveY(2000, 0.5f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            is_do = false;
            GameRoot.Instance.Is_Load_Vip = false;

            RENLAVO.DDLoadLevel.PopScene(1);
            Time.timeScale = 1;
        });
    }
    public void Func_点击Start()
    {
        GamePool.Spawn按钮点击(this);
        // item02 is the week plan: success sets WeekSubscription and shows item1, while a
        // non-empty errInfo is only logged and leaves all state unchanged.
        RENLAVO.DDIap.sInstance.Buy("item02", (string aItemID, string errInfo) =>
        {
            if (!string.IsNullOrEmpty(errInfo))
            {
                Debug.LogError(errInfo);
                return;
            }
            GamePref.sInstance.WeekSubscription = true;

            RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
            GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
            SuccessSubscribe成功订阅();

            item1.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        });
    }
    public void Func_点击Month()
    {
        GamePool.Spawn按钮点击(this);
        // item03 maps to MonthSubscription and item2; the other steps match the week purchase.
        RENLAVO.DDIap.sInstance.Buy("item03", (string aItemID, string errInfo) =>
        {
            if (!string.IsNullOrEmpty(errInfo))
            {
                Debug.LogError(errInfo);
                return;
            }
            GamePref.sInstance.MonthSubscription = true;

            RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
            GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
            SuccessSubscribe成功订阅();

            item2.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        });
    }
    public void Func_点击Year()
    {
        GamePool.Spawn按钮点击(this);
        // item04 maps to YearSubscription and item3; the other steps match the week purchase.
        RENLAVO.DDIap.sInstance.Buy("item04", (string aItemID, string errInfo) =>
        {
            if (!string.IsNullOrEmpty(errInfo))
            {
                Debug.LogError(errInfo);
                return;
            }
            GamePref.sInstance.YearSubscription = true;

            RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
            GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
            SuccessSubscribe成功订阅();

            item3.gameObject.SetActive(true);
            buy_mask.gameObject.SetActive(true);
        });
    }

    public void SuccessSubscribe成功订阅()
    {
        // Marks saved items 1 to 5 as 已打开, then broadcasts; DDEvent drops listeners with destroyed
        // owners before calling the rest.
        GameGlobalInit.Func_修改存盘(1, ItemState.已打开);
        GameGlobalInit.Func_修改存盘(2, ItemState.已打开);
        GameGlobalInit.Func_修改存盘(3, ItemState.已打开);
        GameGlobalInit.Func_修改存盘(4, ItemState.已打开);
        GameGlobalInit.Func_修改存盘(5, ItemState.已打开);

        RENLAVO.DDEvent.SendEvent(GameEventType.购买vip更新UI);
    }

    public void Func_恢复购买()//恢复购买
    {
        GamePool.Spawn按钮点击(this);
        // Each restored ID gets the same grants as buying it; IDs other than item02, item03 and
        // item04 are ignored.
        RENLAVO.DDIap.sInstance.RestoreImmediately((string aItemID) =>
        {
            if (aItemID == "item02")
            {
                GamePref.sInstance.WeekSubscription = true;

                RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
                GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
                SuccessSubscribe成功订阅();
                item1.gameObject.SetActive(true);
                buy_mask.gameObject.SetActive(true);
            }
            else if (aItemID == "item03")
            {
                GamePref.sInstance.MonthSubscription = true;

                RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
                GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
                SuccessSubscribe成功订阅();
                item2.gameObject.SetActive(true);
                buy_mask.gameObject.SetActive(true);
            }
            else if (aItemID == "item04")
            {
                GamePref.sInstance.YearSubscription = true;

                RENLAVO.DDAd.sInstance.SetBuyNoADSuccess(true);
                GamePref.sInstance.IsSubscription是否有订阅保护罩 = 1;
                SuccessSubscribe成功订阅();
                item3.gameObject.SetActive(true);
                buy_mask.gameObject.SetActive(true);
            }

        });
    }
    public void Func_显示用户协议()
    {
        GamePool.Spawn按钮点击(this);
        RENLAVO.DDIap.sInstance.OpenTermsOfUse();
    }
    public void Func_显示私隐政策()
    {
        GamePool.Spawn按钮点击(this);
        RENLAVO.DDIap.sInstance.OpenPrivacyPolity();
    }
}

/*
 * Runs the main screen's UI: a title screen that animates in, the in-game level, score, food and
 * progress texts, and a fail screen with replay and unlockable extra buttons. MainUIRoot stores
 * itself in the static Instance in Awake, then in Start fills the texts from GamePref.sInstance
 * and subscribes to DDEvent game events that refresh them. Func_首页动画 and Func_失败动画 are coroutines
 * that build their screens, and Func_退出首页进入游戏 and Func_点击SaveMe_lowSpeed_Skip hide what those
 * screens showed. Most button handlers return at once while the player scene is loaded additively,
 * so clicks under that scene do nothing here.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using RENLAVO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// SceneManager and DDLoadLevel receive these strings as scene names, so they have to match the
/// scene names exactly.
/// </summary>
public class DALTELIO_SceneName
{
    public const string main = "main";
    public const string player = "player";
    public const string vip = "vip";
}
public class MainUIRoot : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from their Start onward; a second
    /// MainUIRoot would overwrite it.
    /// </summary>
    public static MainUIRoot Instance;
    [Header("Game UI")]
    public Text cur_level;
    public Text next_level;
    public RectTransform slider;
    public Text text_score;
    public Text text_food;

    /// <summary>
    /// Chooses between the Chinese title and tap-to-start sprite and the title1 and title2 pair,
    /// both on the title screen and when leaving it.
    /// </summary>
    public bool isChinese;

    [Header("PlayeUI")]
    public Transform Tap_to_start;
    public Transform red_point;

    public Transform slider_parent;
    public Transform view_map;
    public Transform tap_to_rePlay;
    public Vector3 set_pos;
    public Vector3 changPlayer_pos;
    public Vector3 star_pos;
    public Vector3 banads_pos;
    public Vector3 tap_start_pos;
    public Vector3 slider_pos;
    public Vector3 view_map_pos;

    public GameObject cliclMask;

    public Transform title1;
    public Transform title2;
    public Transform titleChinese;

    public Transform image1;
    public Transform image2;
    public Transform image3;

    public GameObject socre;
    public GameObject food;

    public Sprite taptoStartChinese;
    private Sequence tw_tap_to_replay;
    private Tween tw_lowSpeed;
    private Tween tw_skip;

    public GameObject saveMe;
    public GameObject lowSpeed;
    public GameObject skip;

    public GameObject gameCamera;
    public GameObject ban_music;

    public ResetPanel resetPanel;

    private void Awake()
    {
        Instance = this;
        // The language type is set right before the check, so isChinese follows whatever
        // IsCN_OR_TW reports after that call.
        DDLang.SetLangType(DDLang.LangType.cn);
        if (DDLang.IsCN_OR_TW())
        {
            isChinese = true;
        }
    }
    void SetChinese()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Positions are computed before the title coroutine starts; Func_失败动画 later slides
        // view_map to the view_map_pos stored here.
        Func_初始化坐标();
        StartCoroutine(Func_首页动画());
        // next_level always shows CurrentLevel + 1, so a saved level of 7 shows 7 and 8.
        cur_level.text = GamePref.sInstance.CurrentLevel.ToString();
        next_level.text = (GamePref.sInstance.CurrentLevel + 1).ToString();
        text_food.text = GamePref.sInstance.Food_Count.ToString();
        text_score.text = GamePref.sInstance.Score.ToString();
        // Each handler except the progress one ignores its payload and rereads GamePref.sInstance
        // when the event arrives.
        DDEvent.AddListener(this, GameEventType.进入下一关, Func_下一关的UI显示);
        DDEvent.AddListener(this, GameEventType.完成一个地图单元, Func_进度条动画);
        DDEvent.AddListener(this, GameEventType.吃食物, Func_吃食物);
        DDEvent.AddListener(this, GameEventType.角色购买消息, Func_更新钻石数);
    }

    /// <summary>
    /// Same body as Func_吃食物: both redraw the food count from GamePref.
    /// </summary>
    void Func_更新钻石数(object obj)
    {
        text_food.text = GamePref.sInstance.Food_Count.ToString();
    }

    void Func_下一关的UI显示(object obj)
    {
        cur_level.text = GamePref.sInstance.CurrentLevel.ToString();
        next_level.text = (GamePref.sInstance.CurrentLevel + 1).ToString();
        // Puts the progress bar back to zero width; height 28 matches the value Func_进度条动画 keeps.
        slider.sizeDelta = new Vector2(0, 28);
    }
    void Func_吃食物(object obj)
    {
        text_food.text = GamePref.sInstance.Food_Count.ToString();
    }
    /// <summary>
    /// Each call widens the bar by 375 / total, where total counts pieces across every map in
    /// cur_new_map; 50 pieces give 7.5 per call, so 50 calls reach 375.
    /// </summary>
    void Func_进度条动画(object obj)
    {
        float total = 0;
        for (int i = 0; i < GameRoot.Instance.cur_new_map.Length; i++)
        {
            total += GameRoot.Instance.cur_new_map[i].arr.Length;
        }
        float w = 375f / total;
        slider.sizeDelta = new Vector2(slider.sizeDelta.x + w, 28);
        // The payload must be a boxed int; it is added to the saved Score for display only, and
        // Score itself is not written here.
        text_score.text = (GamePref.sInstance.Score + (int)obj).ToString();
    }

    public void Func_初始化坐标()
    {
        // Fractions passed to DDPositionAt: four positions share y 0.075 at x 0.15, 0.375, 0.625
        // and 0.85.
        set_pos = DDPositionAt.getPositionAt(0.15f, 0.075f);
        changPlayer_pos = DDPositionAt.getPositionAt(0.375f, 0.075f);
        star_pos = DDPositionAt.getPositionAt(0.625f, 0.075f);
        banads_pos = DDPositionAt.getPositionAt(0.85f, 0.075f);
        tap_start_pos = DDPositionAt.getPositionAt(0.5f, 0.3f);
        slider_pos = DDPositionAt.getPositionAt(0.5f, 0.95f);
        view_map_pos = DDPositionAt.getPositionAt(0.88f, 0.85f);
    }

    public void Func_退出首页进入游戏()
    {
        // Undoes what Func_首页动画 showed: the click mask, the title for the current language, the
        // image groups and the start prompt, then shows progress, score and food.
        cliclMask.SetActive(false);
        if (isChinese)
        {
            titleChinese.gameObject.SetActive(false);
        }
        else
        {
            title1.gameObject.SetActive(false);
            title2.gameObject.SetActive(false);
        }
        // The images' parents are hidden rather than the images, so Func_失败动画 only has to
        // reactivate the parents and reset the image positions.
        image1.parent.gameObject.SetActive(false);
        image2.parent.gameObject.SetActive(false);
        image3.parent.gameObject.SetActive(false);
        Tap_to_start.gameObject.SetActive(false);
        slider_parent.gameObject.SetActive(true);
        socre.SetActive(true);
        food.SetActive(true);
    }
    public void Func_点击SaveMe_lowSpeed_Skip()
    {
        // Hides every fail-screen object that Func_失败动画 turns on, including the mask and view_map.
        cliclMask.SetActive(false);
        saveMe.gameObject.SetActive(false);
        lowSpeed.gameObject.SetActive(false);
        skip.gameObject.SetActive(false);
        tap_to_rePlay.gameObject.SetActive(false);
        view_map.gameObject.SetActive(false);
        image1.parent.gameObject.SetActive(false);
        image2.parent.gameObject.SetActive(false);
        image3.parent.gameObject.SetActive(false);
    }

    public IEnumerator Func_首页动画()
    {
        float time = 0.5f;
        // The Chinese layout swaps the tap-to-start sprite and resizes the Image to it;
        // titleChinese starts at zero scale so it can pop in below.
        if (isChinese)
        {
            Image image = Tap_to_start.GetComponent<Image>();
            image.sprite = taptoStartChinese;
            image.SetNativeSize();
            title1.gameObject.SetActive(false);
            title2.gameObject.SetActive(false);
            titleChinese.transform.localScale = Vector3.zero;
            titleChinese.gameObject.SetActive(true);
        }
        else
        {

            title1.gameObject.SetActive(true);
            title2.gameObject.SetActive(true);
            titleChinese.gameObject.SetActive(false);
            title1.transform.localScale = Vector3.zero;
            title2.transform.localScale = Vector3.zero;
        }
        // All three images start 450 units below their resting point and slide back to local zero
        // at the end.
        image1.transform.localPosition = Vector3.down * 450;
        image2.transform.localPosition = Vector3.down * 450;
        image3.transform.localPosition = Vector3.down * 450;
        if (isChinese)
        {
            // OutBack with overshoot 3 makes each title grow past full size before settling; the
            // 0.1 s waits stagger title1 and title2.
            titleChinese.transform.DOScale(1, time).SetEase(Ease.OutBack, 3);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            title1.transform.DOScale(1, time).SetEase(Ease.OutBack, 3);
            yield return new WaitForSeconds(0.1f);
            title2.transform.DOScale(1, time).SetEase(Ease.OutBack, 3);
            yield return new WaitForSeconds(0.1f);
        }
        // Loops of -1 repeat without end, and these tweens are not stored in any field.
        Tap_to_start.DOShakeScale(1f, new Vector3(0.1f, 0.3f), 1, 10).SetLoops(-1, LoopType.Yoyo);
        Tap_to_start.DOShakeRotation(1f, 2f, 10).SetLoops(-1, LoopType.Yoyo);

        image1.DOLocalMove(Vector3.zero, time);
        image2.DOLocalMove(Vector3.zero, time);
        image3.DOLocalMove(Vector3.zero, time);
        red_point.DOShakeScale(1f, 0.1f, 2, 10).SetLoops(-1, LoopType.Yoyo);
        red_point.DOShakeRotation(1f, 45f, 10).SetLoops(-1, LoopType.Restart);

        // Enabled last, after the 0.1 s title waits, so taps during the title pop-in do not reach
        // the mask.
        cliclMask.SetActive(true);
        yield break;
    }

    void Func_设置按钮回到原来的位置()
    {
        // Start point for view_map's slide to view_map_pos, at x fraction 1.5 of DDPositionAt.
        view_map.localPosition = DDPositionAt.getPositionAt(1.5f, 0.85f);
    }
    public IEnumerator Func_失败动画()
    {
        // Waits one frame before building the fail screen.
        yield return null;
        float time = 0.5f;
        Func_设置按钮回到原来的位置();
        image1.transform.localPosition = Vector3.down * 450;
        image2.transform.localPosition = Vector3.down * 450;
        image3.transform.localPosition = Vector3.down * 450;
        image1.parent.gameObject.SetActive(true);
        image2.parent.gameObject.SetActive(true);
        image3.parent.gameObject.SetActive(true);
        view_map.gameObject.SetActive(true);
        saveMe.gameObject.SetActive(true);
        // Extra buttons unlock by GameRoot's fail count: lowSpeed from 10 fails, skip from 20;
        // with 12 fails lowSpeed shows and skip stays hidden.
        if (GameRoot.Instance.Count_失败次数 < 10)
        {
            lowSpeed.SetActive(false);
        }
        else
        {
            lowSpeed.SetActive(true);
        }
        if (GameRoot.Instance.Count_失败次数 < 20)
        {
            skip.SetActive(false);
        }
        else
        {
            skip.SetActive(true);
        }

        // Killing the previous sequence keeps repeated fails from stacking several squash loops on
        // tap_to_rePlay.
        if (tw_tap_to_replay != null)
        {
            tw_tap_to_replay.Kill();

        }
        // The prompt starts invisible and the mask's button disabled; both switch on in the fade's
        // OnComplete, 1.2 s later (0.7 s delay plus 0.5 s fade), so a tap cannot replay before the
        // prompt is visible.
        tap_to_rePlay.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        cliclMask.GetComponent<Button>().interactable = false;
        cliclMask.gameObject.SetActive(true);
        // Starting at x 0.9 and y 1.2 matches the state the squash ends in, so each restart of the
        // loop has no visible jump.
        tap_to_rePlay.transform.ddexSetLocalScaleX(0.9f);
        tap_to_rePlay.transform.ddexSetLocalScaleY(1.2f);
        // tw_scaleX and tw_scaleY run side by side inside tw_squash, so width and height pulse in
        // opposite directions in a repeating squash loop.
        Sequence tw_scaleX = DOTween.Sequence()
            .Append(tap_to_rePlay.transform.DOScaleX(1.2f, 0.3f))
            .Append(tap_to_rePlay.transform.DOScaleX(0.9f, 0.3f));
        Sequence tw_scaleY = DOTween.Sequence()
            .Append(tap_to_rePlay.transform.DOScaleY(0.9f, 0.3f))
            .Append(tap_to_rePlay.transform.DOScaleY(1.2f, 0.3f));
        Sequence tw_squash = DOTween.Sequence()
            .Append(tw_scaleX)
            .Join(tw_scaleY)
            .SetLoops(-1, LoopType.Restart);
        // tw_squash and the fade both start at time zero of one parent sequence, so killing
        // tw_tap_to_replay stops both.
        tw_tap_to_replay = DOTween.Sequence();
        tw_tap_to_replay.Join(tw_squash);
        tw_tap_to_replay.Join(tap_to_rePlay.GetComponent<Image>().DOFade(1, 0.5f).SetDelay(0.7f).OnComplete(() =>
        {
            tap_to_rePlay.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            cliclMask.GetComponent<Button>().interactable = true;
        }));
        // lowSpeed pops from zero to full size, then its OnComplete starts an endless pulse to 1.1
        // kept in tw_lowSpeed so the next fail can kill it; skip does the same with the default
        // ease instead of Flash.
        if (lowSpeed.activeSelf)
        {
            lowSpeed.transform.localScale = Vector3.zero;
            if (tw_lowSpeed != null)
            {
                tw_lowSpeed.Kill();
            }
            lowSpeed.transform.DOScale(1, time).OnComplete(() =>
            {
                tw_lowSpeed = lowSpeed.transform.DOScale(1.1f, 1).SetEase(Ease.Flash, 2).SetLoops(-1, LoopType.Yoyo);
            });
        }
        if (skip.activeSelf)
        {
            skip.transform.localScale = Vector3.zero;
            if (tw_skip != null)
            {
                tw_skip.Kill();

            }
            skip.transform.DOScale(1, time).OnComplete(() =>
            {
                tw_skip = skip.transform.DOScale(1.1f, 1).SetLoops(-1, LoopType.Yoyo);
            });
        }
        // All slide-ins take 0.5 s: view_map from the x 1.5 spot set above, the images from 450
        // units below.
        view_map.DOLocalMove(view_map_pos, time);
        image1.DOLocalMove(Vector3.zero, time);
        image2.DOLocalMove(Vector3.zero, time);
        image3.DOLocalMove(Vector3.zero, time);
    }

    public void Func_进入角色切换()
    {
        // GameRoot's tween is paused rather than killed, so its progress is kept; the pause
        // happens even when the player scene is already loaded.
        if (GameRoot.Instance.tw != null)
        {
            GameRoot.Instance.tw.Pause();
        }
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        // Additive mode keeps this scene and its state alive; the isLoaded check above stops a
        // second copy being added.
        SceneManager.LoadScene(DALTELIO_SceneName.player, LoadSceneMode.Additive);
        gameCamera.SetActive(false);

    }
    public void Func_点击分享()
    {
        // Same guard as the other social buttons: no click sound and no action while the player
        // scene is loaded.
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        string str = "I reached level " + GamePref.sInstance.CurrentLevel + ".";
        DDShare.DoShareNative(str);
    }

    public void Func_点击fackbook()
    {
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        DDFacebook.OpenFacebookPage();
    }

    public void Func_点击app()
    {
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        DDMoreApps.Open();
    }
    public void Func_点击背景音()
    {
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        // ban_music is shown while music is off; turning music on also calls PlayMusic with 背景音.
        if (DDPool.GetMusicEnabled())
        {
            DDPool.SetMusicEnabled(false);
            ban_music.SetActive(true);
        }
        else
        {
            DDPool.SetMusicEnabled(true);
            DDPool.PlayMusic("背景音", true, true);
            ban_music.SetActive(false);
        }
    }

    public void Func_点击twitter()
    {
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }

        GamePool.Spawn按钮点击(this);
        DDTwiter.OpenTwitterPage();
    }
    public void Func_评星()
    {
        if (SceneManager.GetSceneByName(DALTELIO_SceneName.player).isLoaded)
        {
            return;
        }
        GamePool.Spawn按钮点击(this);
        DDReview.Review评论评星();
    }
    public void Func_去广告()
    {
        // Unlike the share and social buttons, this one has no player-scene guard.
        GamePool.Spawn按钮点击(this);
        DDLoadLevel.PushScene(DALTELIO_SceneName.vip);
    }

    public void Func_点击重置关卡()
    {
        GamePool.Spawn按钮点击(this);
        float time = 0.5f;
        // Each call resets the panel: overlay fully transparent and content at zero scale, then
        // both animate over 0.5 s to alpha 0.8 and full size, so repeat clicks replay the pop-in.
        resetPanel.transform.localScale = Vector3.one;
        resetPanel.image.color = new Color(0, 0, 0, 0);
        resetPanel.root.localScale = Vector3.zero;
        resetPanel.root.DOScale(1, time).SetEase(Ease.OutBack);
        resetPanel.image.DOFade(0.8f, time);
    }

}

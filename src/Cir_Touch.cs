/*
 * Drives a four-circle touch hint. Init finds the children cir/cir1 to cir/cir4 and their inner
 * sprites, and Start hides them. Func_循环动画 builds eight tweens that loop without end on its first
 * call: each circle slides between a corner and the centre while its sprite shifts between red and
 * green. Later calls only replay that cached array. Func_合拼动画 pauses the tweens and fades the
 * sprites, Func_教程停住 only pauses them, and Func_取消动画 kills them and hides the circles, with
 * play_cir and play_com marking the active stage.
 */
using UnityEngine;
using DG.Tweening;

public partial class Cir_Touch : MonoBehaviour
{
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 p3;
    private Vector3 p4;

    private Transform cir1;
    private Transform cir2;
    private Transform cir3;
    private Transform cir4;
    private SpriteRenderer sp1;
    private SpriteRenderer sp2;
    private SpriteRenderer sp3;
    private SpriteRenderer sp4;

    /// <summary>
    /// Holds the eight tweens built by Func_循环动画: movement in slots 0 to 3 and colour in 4 to 7.
    /// Null means nothing has been built yet or Func_取消动画 has cleared it, and that null is what
    /// makes the next Func_循环动画 build new tweens.
    /// </summary>
    public Tween[] tws;

    public bool play_cir = false;
    public bool play_com = false;

    /// <summary>
    /// start is the corner offset used by the loop; mid is stored in p1 to p4, which nothing
    /// reads.
    /// </summary>
    float start = 0.4f;
    float mid = 0.1f;
    // Use this for initialization
    void Start()
    {
        // Init has to run first because it is what fills cir1 to cir4.
        Init();
        cir1.gameObject.SetActive(false);
        cir2.gameObject.SetActive(false);
        cir3.gameObject.SetActive(false);
        cir4.gameObject.SetActive(false);
    }

    void Init()
    {
        p1 = new Vector3(-mid, 0, mid);
        p2 = new Vector3(mid, 0, mid);
        p3 = new Vector3(mid, 0, -mid);
        p4 = new Vector3(-mid, 0, -mid);

        cir1 = transform.Find("cir/cir1");
        cir2 = transform.Find("cir/cir2");
        cir3 = transform.Find("cir/cir3");
        cir4 = transform.Find("cir/cir4");

        sp1 = cir1.Find("cir").GetComponent<SpriteRenderer>();
        sp2 = cir2.Find("cir").GetComponent<SpriteRenderer>();
        sp3 = cir3.Find("cir").GetComponent<SpriteRenderer>();
        sp4 = cir4.Find("cir").GetComponent<SpriteRenderer>();
    }

    public void Func_循环动画(float time)
    {
        // A cached array is resumed from wherever its tweens were paused rather than rebuilt, so
        // positions and colours are not reset.
        if (tws != null)
        {
            cir1.gameObject.SetActive(true);
            cir2.gameObject.SetActive(true);
            cir3.gameObject.SetActive(true);
            cir4.gameObject.SetActive(true);

            for (int i = 0; i < tws.Length; i++)
            {
                tws[i].Play();
            }
            play_cir = true;
        }
        else
        {
            cir1.gameObject.SetActive(true);
            cir2.gameObject.SetActive(true);
            cir3.gameObject.SetActive(true);
            cir4.gameObject.SetActive(true);
            sp1.color = Color.red;
            sp2.color = Color.red;
            sp3.color = Color.red;
            sp4.color = Color.red;
            // With start at 0.4 the circles sit at (-0.4,0,0.4), (0.4,0,0.4), (0.4,0,-0.4) and
            // (-0.4,0,-0.4), one per corner of the XZ plane.
            cir1.transform.localPosition = new Vector3(-start, 0, start);
            cir2.transform.localPosition = new Vector3(start, 0, start);
            cir3.transform.localPosition = new Vector3(start, 0, -start);
            cir4.transform.localPosition = new Vector3(-start, 0, -start);

            // Loops of -1 repeat forever and Yoyo plays each cycle back, so a circle takes time
            // seconds to reach the centre and time seconds to return.
            Tweener tws1 = cir1.DOLocalMove(Vector3.zero, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            Tweener tws2 = cir2.DOLocalMove(Vector3.zero, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            Tweener tws3 = cir3.DOLocalMove(Vector3.zero, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            Tweener tws4 = cir4.DOLocalMove(Vector3.zero, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            Tweener tws5 = sp1.DOColor(Color.green, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine);
            Tweener tws6 = sp2.DOColor(Color.green, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine);
            Tweener tws7 = sp3.DOColor(Color.green, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine);
            Tweener tws8 = sp4.DOColor(Color.green, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine);

            tws = new Tween[] { tws1, tws2, tws3, tws4, tws5, tws6, tws7, tws8 };
            play_cir = true;
        }
    }

    public void Func_合拼动画()
    {
        if (tws == null)
            return;

        for (int i = 0; i < tws.Length; i++)
        {
            tws[i].Pause();
        }
        play_cir = false;
        play_com = true;
        // These fade tweens are not stored in tws, so Func_取消动画 does not kill them.
        float time = 1;
        sp1.DOFade(0, time);
        sp2.DOFade(0, time);
        sp3.DOFade(0, time);
        sp4.DOFade(0, time);
    }

    public void Func_取消动画()
    {
        for (int i = 0; i < tws.Length; i++)
        {
            tws[i].Kill();
        }
        for (int i = 0; i < tws.Length; i++)
        {
            tws[i] = null;
        }
        tws = null;

        cir1.gameObject.SetActive(false);
        cir2.gameObject.SetActive(false);
        cir3.gameObject.SetActive(false);
        cir4.gameObject.SetActive(false);
        play_cir = false;
        play_com = false;
    }

    public void Func_教程停住()
    {
        for (int i = 0; i < tws.Length; i++)
        {
            tws[i].Pause();
        }
    }
}

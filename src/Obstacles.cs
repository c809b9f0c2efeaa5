/*
 * Defines obstacle variants on top of Game_Obstacle, which supplies `child`, `touch` and the
 * Awake/Init/Func_触发 hooks. Init returns each variant to its resting pose and kills any tweens it
 * holds. Func_触发 runs once while `touch` stays set, spawns an effect through GamePool, and plays a
 * DOTween sequence. Most durations come from 2.5 / player.Speed, so a faster player gets faster
 * motion. The rocket and log variants use a fixed divisor of 3 instead, then keep sliding in
 * Update.
 */
using UnityEngine;
using DG.Tweening;

public class Obstacle_3 : Game_Obstacle
{
    private Transform shadow;

    public override void Awake()
    {
        base.Awake();

        // The shadow must exist, because Init scales it the first time it builds the pulse tween.
        shadow = transform.Find("GameShadow_noscript");
    }

    Tween twinit;
    Tween twshadow;
    public override void Init()
    {
        // `tw1` is killed but not nulled; Func_触发 replaces it on the next trigger.
        if (tw1 != null)
            tw1.Kill();

        if (tw != null)
        {
            tw.Kill();
            tw = null;
        }

        // This restores the resting height that the drop in Func_触发 moved away from.
        child.transform.localPosition = Vector3.up * 1.5f;

        // The idle bob and shadow pulse are created only once; Func_触发 kills the bob, so after a
        // trigger the next Init starts a new one, while the shadow pulse keeps running.
        if (twinit == null)
        {
            twinit = child.DOLocalMoveY(1.3f, 1f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Restart);

            if (twshadow == null)
                twshadow = shadow.DOScale(0.6f, 1f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Restart);
        }
    }

    Tween tw;
    Tween tw1;
    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch) return;

        touch = true;

        var distance = 2.5f;

        // For example, Speed 5 gives 0.5 s; in about half of the triggers this is cut to between
        // 0.35 and 0.5 s.
        float time = distance / player.Speed;

        if (Random.Range(0f, 1f) > 0.5f)
        {
            time *= Random.Range(0.7f, 1.0f);
        }

        if (twinit != null)
        { twinit.Kill(); twinit = null; }

        GamePool.Spawn云朵掉落(this);
        // The child drops linearly to y 0.3, then bobs toward 0.7 forever until Init kills `tw`.
        tw1 = child.DOLocalMoveY(0.3f, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            tw = child.DOLocalMoveY(0.7f, 2f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Restart);
        });

    }
}

/// <summary>
/// 火箭
/// </summary>
public class Obstacle_4 : Game_Obstacle
{
    Tween tw;
    public override void Awake()
    {
        base.Awake();
    }

    public override void Init()
    {
        if (tw != null)
            tw.Kill();
        // The rocket waits 4 units along the child's local z and is hidden until triggered.
        child.transform.localPosition = new Vector3(0f, 0.5f, 4f);
        move = false;
        speed = 0f;
        gameObject.SetActive(false);
    }

    float speed = 0f;
    bool move = false;
    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch) return;

        touch = true;

        gameObject.SetActive(true);

        var distance = 2.5f;

        // This is fixed, not tied to player speed: about 0.83 s, after which speed becomes 4 /
        // 0.83 ≈ 4.8 units per second.
        float time = distance / 3f;

        DALTELIO_Camera.Instance.Func_警告();
        GamePool.Spawn警告(this);
        GamePool.Spawn火箭发射(this);
        // The child slides in to z 0 over `time`, and only on completion does Update start moving
        // it.
        tw = child.transform.DOLocalMove(new Vector3(0, 0.5f, 0f), time).SetEase(Ease.Linear).OnComplete(() =>
        {
            speed = 4 / time;
            move = true;
        });
    }


    void Update()
    {
        if (move)
        {
            // Translate uses the child's own axes, so the rocket keeps moving along its local −z
            // at the speed set on arrival.
            child.transform.Translate(Vector3.forward * -1f * Time.deltaTime * speed);
        }

    }
}

public class Obstacle_5 : Game_Obstacle
{
    Transform shadow;
    public override void Awake()
    {
        base.Awake();

        shadow = transform.Find("GameShadow_noscript");

        // Unlike the other variants, Awake calls Init itself, so the shadow starts at scale zero.
        Init();
    }

    Tween tw;
    Tween tw2;
    Tween tw3;
    Tween tw1;
    public override void Init()
    {
        if (tw != null)
            tw.Kill();

        if (tw1 != null)
            tw1.Kill();

        if (tw2 != null)
            tw2.Kill();

        if (tw3 != null)
            tw3.Kill();

        var gan = child.Find("gan");
        // The bar rests at 270° about z until triggered.
        gan.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 270f));

        shadow.transform.localScale = Vector3.zero;
    }

    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch) return;

        touch = true;

        var distance = 2.5f;

        float time = distance / player.Speed;

        if (Random.Range(0f, 1f) > 0.5f)
        {
            time *= Random.Range(0.7f, 1.0f);
        }

        var gan = child.Find("gan");

        GamePool.Spawn车杆落下(this);
        // The three steps take 40%, 30% and 30% of `time`. The bar swings to 380° (20° past a full
        // turn), back to 350°, then settles at 375°. For example, time 0.5 gives 0.2, 0.15 and
        // 0.15 s.
        tw = gan.transform.DOLocalRotate(Vector3.forward * 380, time * 0.4f, RotateMode.FastBeyond360).OnComplete(() =>
        {
            tw2 = gan.transform.DOLocalRotate(Vector3.forward * 350, time * 0.3f).OnComplete(() =>
             {
                 tw3 = gan.transform.DOLocalRotate(Vector3.forward * 375, time * 0.3f, RotateMode.FastBeyond360);
             });
        });

        // The shadow grows from zero to full size over the whole swing.
        tw1 = shadow.transform.DOScale(1f, time);

    }
}

public class Obstacle_6 : Game_Obstacle
{
    public override void Awake()
    {
        base.Awake();
    }

    Tween tw1;
    Tween tw2;
    Tween tw3;
    public override void Init()
    {
        if (tw1 != null)
            tw1.Kill();

        if (tw2 != null)
            tw2.Kill();

        if (tw3 != null)
            tw3.Kill();

        // The resting pose is tipped 90° about x.
        child.transform.localRotation = Quaternion.Euler(Vector3.right * 90);
    }

    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch) return;
        touch = true;

        var distance = 2.5f;

        float time = distance / player.Speed;

        GamePool.Spawn竖起(this);
        // The object stands up in 60% of `time`, overshoots to 20° in 20%, and settles at 0 in the
        // final 20%.
        tw1 = child.transform.DOLocalRotate(new Vector3(-20, 0, 0), time * 0.6f).OnComplete(() =>
        {
            tw2 = child.transform.DOLocalRotate(new Vector3(20, 0, 0), time * 0.2f).OnComplete(() =>
            {
                tw3 = child.transform.DOLocalRotate(new Vector3(0, 0, 0), time * 0.2f);
            });
        });
    }
}

/// <summary>
/// 圆木
/// </summary>
public class Obstacle_7 : Game_Obstacle
{
    public override void Awake()
    {
        base.Awake();
    }

    bool wood_move = false;
    bool oil_move = false;
    Tween tw1;
    Transform wood;
    Transform oil;
    public override void Init()
    {
        wood_move = false;
        oil_move = false;
        if (tw1 != null)
            tw1.Kill();

        child.transform.localPosition = new Vector3(0f, 0f, 4f);
        child.transform.localRotation = Quaternion.Euler(Vector3.zero);
        move = false;
        speed = 0f;
        gameObject.SetActive(false);

        // "Wood" and "Oil" are looked up again on each Init. Only the parts that exist get their
        // rotation reset and their spin flag set, so Update never touches a missing one.
        wood = child.transform.Find("Wood");
        oil = child.transform.Find("Oil");
        if (wood != null)
        {
            wood.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
            wood_move = true;
        }

        if (oil != null)
        {
            oil.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 90f));
            oil_move = true;
        }
    }

    float speed = 0f;
    bool move = false;
    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch) return;

        touch = true;

        gameObject.SetActive(true);

        var distance = 2.5f;

        float time = distance / 3f;

        DALTELIO_Camera.Instance.Func_警告();
        GamePool.Spawn警告(this);
        GamePool.Spawn木头滚动(this);
        tw1 = child.transform.DOLocalMove(new Vector3(0, 0f, 0f), time).SetEase(Ease.Linear).OnComplete(() =>
        {
            speed = 4 / time;
            move = true;
        });
    }


    void Update()
    {
        if (move)
        {
            // This uses the same speed rule as the rocket: 4 / (2.5 / 3) ≈ 4.8 units per second
            // along the child's local back axis.
            child.transform.Translate(Vector3.back * Time.deltaTime * speed);
        }

        if (oil_move)
        {
            // Both parts spin at 180° per second, but only once the object is active, since Init
            // deactivates it.
            oil.transform.Rotate(Vector3.back, Time.deltaTime * 180f);
        }

        if (wood_move)
        {
            wood.transform.Rotate(Vector3.left, Time.deltaTime * 180f);
        }
    }
}

/// <summary>
/// 静态障碍物
/// </summary>
public class Obstacle_Static : Game_Obstacle
{

    /// <summary>
    /// All behaviour comes from Game_Obstacle; this Start is empty.
    /// </summary>
    void Start()
    {

    }
}

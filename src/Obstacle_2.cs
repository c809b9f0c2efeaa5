/*
 * Like Obstacle_1, it grows its child from zero when first triggered, and it also starts an
 * endless spin about the local y axis. Init kills both tweens and resets the child's scale and
 * rotation, so a reused obstacle starts at zero size and unrotated.
 */
using UnityEngine;
using RENLAVO;
using DG.Tweening;
public class Obstacle_2 : Game_Obstacle
{
    private Tween tw;
    private Tween tw1;
    public override void Awake()
    {
        base.Awake();
    }
    public override void Init()
    {
        if (tw != null)
        {
            tw.Kill();
            tw = null;
        }
        if (tw1 != null)
        {
            tw1.Kill();
        }
        child.transform.localScale = Vector3.zero;
        child.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch)
        {
            return;
        }
        touch = true;

        float distance = 2.5f;
        // Grow time is 2.5 over player speed, shortened to 70 to 100 percent half the time; speed
        // 10 gives 0.25 s, or 0.175 to 0.25 s.
        float time = distance / player.Speed;
        if (Random.Range(0, 1f) > 0.5f)
        {
            time *= Random.Range(0.7f, 1f);
        }
        ParticleSystem ps = GamePool.Spawn_植物破土(this);
        GamePool.Spawn植物冒出(this);
        ps.transform.SetParent(transform);
        ps.transform.localPosition = Vector3.zero;
        ps.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        tw1 = child.transform.DOScale(1, time).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });

        // FastBeyond360 lets the 360 degree target make a full turn every 5 s, and Linear with
        // Restart keeps the spin speed steady across loops.
        tw = child.transform.DOLocalRotate(Vector3.up * 360, 5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
}

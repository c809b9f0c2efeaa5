/*
 * Grows its child from zero scale the first time a player triggers it and attaches a pooled
 * particle system; Init kills the grow tween and sets the child back to zero.
 */
using UnityEngine;
using RENLAVO;
using DG.Tweening;
public class Obstacle_1 : Game_Obstacle
{
    private Tween tw;
    public override void Awake()
    {
        base.Awake();
    }
    public override void Init()
    {
        if (tw != null)
        {
            tw.Kill();
        }
        child.transform.localScale = Vector3.zero;
    }
    public override void Func_触发(DALTELIO_Player player)
    {
        if (touch)
        {
            return;
        }
        touch = true;

        float distance = 2.5f;
        // Grow time is 2.5 divided by player speed, and half the time it is cut to 70 to 100
        // percent; speed 5 gives 0.5 s, or 0.35 to 0.5 s.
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
        tw = child.transform.DOScale(1, time).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });
    }
}

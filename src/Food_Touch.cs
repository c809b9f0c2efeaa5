using UnityEngine;
using DG.Tweening;

/// <summary>
/// The diamond that pops up where a tap collected food: it grows, rises and goes back to the
/// pool.
/// </summary>
public class Food_Touch : MonoBehaviour
{
    public void Func_动画()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        transform.DOLocalMoveY(transform.localPosition.y + 100, 0.6f).OnComplete(() =>
        {
            this.Despawn();
        });
    }
}

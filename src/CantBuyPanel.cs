using UnityEngine;
using DG.Tweening;

/// <summary>
/// The "not enough diamonds" panel of the character scene: Enter pops it in, and it closes itself
/// after a moment.
/// </summary>
public class CantBuyPanel : MonoBehaviour
{
    public void Enter()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            transform.DOScale(0, 0.2f).SetDelay(1f);
        });
    }
}

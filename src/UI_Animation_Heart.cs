/*
 * Pulses the object's scale toward 1.1 and back forever.
 */
using UnityEngine;
using DG.Tweening;

public class UI_Animation_Heart : MonoBehaviour
{
    void Start()
    {
        transform.DOScale(1.1f, 0.5f).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Yoyo);
    }
}

/*
 * Moves and shrinks the object toward the target and back, endlessly.
 */
using UnityEngine;
using DG.Tweening;

public class Start_Animation : MonoBehaviour
{
    public Transform target;
    void Start()
    {
        var t = 3f;
        // The end position is read once here, so later movement of the target is not followed.
        transform.DOMove(target.transform.position, t).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Yoyo);

        transform.DOScale(0.25f, t).SetEase(Ease.Flash, 2f).SetLoops(-1, LoopType.Yoyo);
    }
}

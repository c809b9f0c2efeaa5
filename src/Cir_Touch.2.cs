using UnityEngine;
using DG.Tweening;

public class Cir_Touch : MonoBehaviour
{
    public Tween[] tws;
    public int id;
    public Transform player_empty;

    /// <summary>
    /// Four looping bob tweens on the same Y position; the last one started takes effect each
    /// frame.
    /// </summary>
    private void Start()
    {
        tws = new Tween[4];
        tws[0] = transform.DOLocalMoveY(0.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        tws[1] = transform.DOLocalMoveY(0.2f, 1f).SetLoops(-1, LoopType.Yoyo);
        tws[2] = transform.DOLocalMoveY(0.3f, 1.5f).SetLoops(-1, LoopType.Yoyo);
        tws[3] = transform.DOLocalMoveY(0.5f, 2f).SetLoops(-1, LoopType.Yoyo);
    }


    /// <summary>
    /// tws is null until Start runs, hence the check.
    /// </summary>
    public void Func_取消动画()
    {
        if (tws != null)
        {
            for (int i = 0; i < tws.Length; i++)
            {
                tws[i].Kill();
            }
        }
    }


}

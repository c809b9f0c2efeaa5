/*
 * Shows a looping wobble on demand and hides it again by shrinking the object to zero scale
 * instead of disabling it.
 */
using UnityEngine;
using RENLAVO;
using DG.Tweening;

public class Help_Finger : MonoBehaviour
{
    public Tween tw;
    // Use this for initialization
    void Start()
    {
        transform.localScale = Vector3.zero;
    }
    public void Func_播放动画()
    {
        // The null check makes repeated play calls harmless, so a second call while the loop runs
        // does not stack another endless tween.
        if (tw == null)
        {
            transform.localScale = Vector3.one;
            tw = transform.DORotate(Vector3.forward * 30, 0.3f, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo);
        }

    }
    public void Func_停住动画()
    {
        if (tw != null)
        {
            tw.Kill();
            transform.localScale = Vector3.zero;
            tw = null;
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}

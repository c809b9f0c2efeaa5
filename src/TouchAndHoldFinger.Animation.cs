/*
 * Hidden at zero scale until played, the finger appears with both sprite renderers on, turns to 45
 * degrees on Z over one second, then rocks between 45 and 50 degrees forever; stopping hides it
 * and resets rotation.
 */
using UnityEngine;
using DG.Tweening;
public partial class TouchAndHoldFinger : MonoBehaviour
{
    Tween tw;
    Tween tw2;
    void Start()
    {
        transform.localScale = Vector3.zero;
    }
    public void Func_播放动画()
    {
        // Checking tw keeps a repeat call from restarting a sequence already running.
        if (tw == null)
        {
            transform.localScale = Vector3.one;
            spriteRendererBlue.enabled = true;
            spriteRendererGreen.enabled = true;
            tw = transform.DORotate(Vector3.forward * 45, 1).OnComplete(() =>
            {
                tw2 = transform.DORotate(Vector3.forward * 50, 0.2f).SetLoops(-1, LoopType.Yoyo);
            });
        }
    }
    public void Func_停住动画()
    {
        if (tw != null)
        {
            tw.Kill();
            transform.localScale = Vector3.zero;

            tw = null;
            tw2.Kill();
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}

/*
 * Drives a prompt Text: it switches to a Chinese label when MainUIRoot reports Chinese, fades
 * endlessly between its alpha and full opacity on request, and hides at alpha 0 when stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaoToRun : MonoBehaviour {
    Text text;
    Tween tw;
    void Start () {
        text = GetComponent<Text>();
        if (MainUIRoot.Instance.isChinese)
        {
            text.text = "点一下！";
        }
    }
	public void Func_动画()
    {
        // The null check keeps a second call from stacking another looping tween.
        if (tw==null)
        {
            tw = text.DOFade(1, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }
    public void Func_停止动画()
    {
        if (tw != null)
        {
            tw.Kill();
            text.color = new Color(1,1,1,0);
            tw = null;
        }
    }
}

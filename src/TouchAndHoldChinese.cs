/*
 * Fades a Text in and out endlessly on request and hides it when stopped; SetUpdate(true) keeps
 * the fade running even while timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TouchAndHoldChinese : MonoBehaviour {
    Text text;
    Tween tw;
    void Start () {
        text = GetComponent<Text>();
    }
	public void Func_动画()
    {
        if (tw==null)
        {
            tw = text.DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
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

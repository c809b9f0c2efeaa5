using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TouchAndHold : MonoBehaviour {
    Image image;
    Tween tw;
    void Start () {
        image = GetComponent<Image>();
    }
	public void Func_动画()
    {
        if (tw==null)
        {
            tw = image.DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        }
    }
    public void Func_停止动画()
    {
        if (tw != null)
        {
            tw.Kill();
            image.color = new Color(1,1,1,0);
            tw = null;
        }
    }
}

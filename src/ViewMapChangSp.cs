/*
 * When MainUIRoot reports Chinese, swaps this Image to sprite sp at native size on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewMapChangSp : MonoBehaviour {
    public Sprite sp;
	void Start () {
        if (MainUIRoot.Instance.isChinese)
        {
            var image = GetComponent<Image>();
            image.sprite = sp;
            image.SetNativeSize();
        }
    }
}

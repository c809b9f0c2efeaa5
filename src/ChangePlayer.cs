/*
 * Sets up the character-selection screen: each item gets its array position as index, its saved
 * state and a price, then the exit button slides in from below. The click handlers call PopScene
 * or PushScene.
 */
using UnityEngine;
using DG.Tweening;

public class ChangePlayer : MonoBehaviour
{
	public DALTELIO_Item[] items;
	public static ChangePlayer Instance;
	Vector3 exit_pos;
	public Transform exit;
	void Awake () {
		Instance = this;
	}
	void Start () {
		int itemPrice = 0;
		for (int i = 0; i < items.Length; i++) {
		    // Index must be set first, because the ad-count sync below saves by it.
		    items[i].index = i;
            items[i].Func_根据看广告次数初始化();
		    items[i].Func_初始化(GamePref.sInstance.PlayerItemStr[i]);
		    // Prices run 0, 200, 400 and so on by position.
		    items[i].price = itemPrice;
			itemPrice += 200;
			items[i].text.text = items[i].price.ToString();
		}

        exit_pos = RENLAVO.DDPositionAt.getPositionAt(0.15f, 0.07f, true);
	    exit.transform.localPosition = RENLAVO.DDPositionAt.getPositionAt(0.15f, -0.5f, true);

        exit.transform.DOLocalMove(exit_pos,0.5f);
	}

    public void Func_点击Exit()
    {
        if (GameRoot.Instance.tw!=null)
        {
            GameRoot.Instance.tw.Play();
        }
        GamePool.Spawn按钮点击(this);
        GameRoot.Instance.light.transform.rotation = Quaternion.Euler(120, 0, 0);
		RENLAVO.DDLoadLevel.PopScene(1);
        MainUIRoot.Instance.gameCamera.SetActive(true);
    }
    public void Func_点击vip()
    {
        GamePool.Spawn按钮点击(this);
        RENLAVO.DDLoadLevel.PushScene(DALTELIO_SceneName.vip);
    }
}

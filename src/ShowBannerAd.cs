/*
 * On Start, shows a banner ad through the shared DDAd instance.
 */
using RENLAVO;
using UnityEngine;

public class ShowBannerAd : MonoBehaviour {

	private void Start()
	{
        DDAd.sInstance.BannerAdShow();
    }
}

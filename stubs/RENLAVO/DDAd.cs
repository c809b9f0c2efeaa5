// Stand-in for the ad service, which is not rebuilt here: no ad is ever shown. A rewarded ad
// counts as watched at once and reports that to its callback; banner and page ads show nothing.
using System;
using UnityEngine;

namespace RENLAVO
{
    public class DDAd : IDDAdReward, IDDAdPage, IDDAdBanner
    {
        public static DDAd sInstance { get; } = new DDAd();

        bool noAds;

        public bool RewardAdIsReady()
        {
            return true;
        }

        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            Debug.Log("DDAd: rewarded ad watched");
            aBonusAction?.Invoke(true);
        }

        public bool PageAdIsReady()
        {
            return false;
        }

        public void __不要直接调用PageAdShowNow立刻无条件显示(Action<bool> aBonusAction = null)
        {
        }

        public void BannerAdShow(bool aBottom = true)
        {
        }

        public void BannerAdDestroy()
        {
        }

        /// <summary>Remembers that ads were bought away; no ad is shown here either way.</summary>
        public void SetBuyNoADSuccess(bool success)
        {
            noAds = success;
        }
    }
}

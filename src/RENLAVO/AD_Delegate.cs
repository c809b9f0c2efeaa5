/*
 * Three ad contracts: page ads and rewarded ads each report readiness and take an optional bool
 * callback, while banners show (at the bottom by default) and can be destroyed.
 */
namespace RENLAVO
{
    public interface IDDAdPage
    {
        bool PageAdIsReady();
        void __不要直接调用PageAdShowNow立刻无条件显示(System.Action<bool> aBonusAction = null);

    }
    public interface IDDAdReward
    {
        bool RewardAdIsReady();
        void RewardAdShow(System.Action<bool> aBonusAction = null);
    }


    public interface IDDAdBanner
    {
        void BannerAdShow(bool aBottom = true);
        void BannerAdDestroy();
    }
}

using UnityEngine;

namespace RENLAVO
{
    // public 定义商品类型， 苹果商店3种， 谷歌3种
    public enum DDIAPItemType
    {
        /// <summary>
        /// ConsumableItem is zero, so it is the default item type.
        /// </summary>
        ConsumableItem,        // 可以重复购买的商品
        NonConsumableItem,     // 永久类商品，比如去广告
        SubscriptionItem       // 订阅类
    }
}

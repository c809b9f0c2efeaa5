namespace RENLAVO
{
    /// <summary>
    /// Purchase backend. Items are registered by ID as consumable, non-consumable or subscription.
    /// Buy and RestoreImmediately report back through callbacks, and product names and prices are
    /// looked up by the same ID strings.
    /// </summary>
    public interface IDDIAP
    {
        /// <summary>
        /// 注册消耗品
        /// </summary>
        /// <param name="aItemID">Item identifier.</param>
        void RegComsumable可消耗(string aItemID);

        /// <summary>
        /// 注册非消耗品
        /// </summary>
        /// <param name="aItemID">Item identifier.</param>
        void RegNonComsumable不可消耗(string aItemID);
        /// <summary>
        /// 注册订阅
        /// </summary>
        /// <param name="aItemID">Item identifier.</param>
        void RegSubscription订阅(string aItemID);

        /// <summary>
        /// 寻找延迟的 已购买商品延迟
        /// IAP订阅是否过期不一定会有回调
        /// 所以将这些延迟，异步检查
        /// </summary>
        void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought);
        // =====================需要回调======================
        /// <summary>
        /// 立刻进行恢复购买
        /// </summary>
        /// <param name="aOnRestore">A on restore.</param>
        void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore);

        /// <summary>
        /// Buy the specified aItemID and aOnBuy.
        /// </summary>
        /// <param name="aItemID">Item identifier.</param>
        /// <param name="aOnBuy">A on buy.</param>
        void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy);
        // ===================================================

        //***************对应商品的接口*******************
        #region price
        bool HasProductInfo();
        /// <summary>
        /// Keyed by the same ID passed to Buy; HasProductInfo reports whether product data is
        /// there.
        /// </summary>
        string GetProductName(string aItemID);
        string GetProductPrice(string aItemID);
        #endregion

        /// <summary>
        /// Init this instance.
        /// </summary>
        void Init();
    }
}

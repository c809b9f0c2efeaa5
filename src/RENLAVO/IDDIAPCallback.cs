namespace RENLAVO
{
    public interface IDDIAPCallback
    {
        /// <summary>errInfo is empty when the item was bought.</summary>
        delegate void OnBuy(string aItemID, string errInfo);
        delegate void OnRestore(string aItemID);
        delegate void OnBought(string aItemID);
    }
}

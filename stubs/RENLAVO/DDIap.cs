// Stand-in for the app store, which is not rebuilt here: every purchase answers unpaid with an
// error text and grants nothing, and a restore restores nothing. Only a test's own call to
// SetBoughtForTest makes an item count as bought.
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    public class DDIap : IDDIAP
    {
        public static DDIap sInstance { get; } = new DDIap();

        readonly HashSet<string> bought = new HashSet<string>();

        /// <summary>For tests only: the store answers this item as bought, or no longer.</summary>
        public void SetBoughtForTest(string aItemID, bool isBought)
        {
            if (isBought)
            {
                bought.Add(aItemID);
            }
            else
            {
                bought.Remove(aItemID);
            }
        }

        public void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy)
        {
            if (bought.Contains(aItemID))
            {
                aOnBuy(aItemID, null);
                return;
            }
            aOnBuy(aItemID, "DDIap: no store here, " + aItemID + " was not bought");
        }

        public void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore)
        {
            foreach (string id in new List<string>(bought))
            {
                aOnRestore(id);
            }
        }

        public void RegComsumable可消耗(string aItemID)
        {
        }

        public void RegNonComsumable不可消耗(string aItemID)
        {
        }

        public void RegSubscription订阅(string aItemID)
        {
        }

        public void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought)
        {
        }

        public bool HasProductInfo()
        {
            return false;
        }

        public string GetProductName(string aItemID)
        {
            return aItemID;
        }

        public string GetProductPrice(string aItemID)
        {
            return "";
        }

        public void Init()
        {
        }

        public void OpenTermsOfUse()
        {
            Debug.Log("DDIap: would open the terms of use");
        }

        public void OpenPrivacyPolity()
        {
            Debug.Log("DDIap: would open the privacy policy");
        }
    }
}

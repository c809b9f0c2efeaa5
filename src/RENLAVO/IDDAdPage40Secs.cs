/*
 * Declares one page-ad method that accepts an optional Action<bool> callback, which defaults to
 * null when callers omit it.
 */
using System;
namespace RENLAVO
{
    public interface IDDAdPage40Secs
    {
        void PageAdShow40Sec间隔上次显示40秒(Action<bool> aBonusAction = null);
    }

}

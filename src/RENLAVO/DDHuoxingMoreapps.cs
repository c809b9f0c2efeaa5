/*
 * Implements IDDMoreApps with an Open method that has an empty body, so calls to it return without
 * any effect.
 */
using UnityEngine;

namespace RENLAVO
{
    public class DDHuoxingMoreapps : IDDMoreApps
    {
        public void Open()
        {

        }

    }

}

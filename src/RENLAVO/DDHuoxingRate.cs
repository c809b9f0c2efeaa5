/*
 * Implements IDDRATE with a Rate method whose body is empty, so calls to it return without any
 * effect.
 */
using UnityEngine;

namespace RENLAVO
{
    public class DDHuoxingRate : IDDRATE
    {
        public void Rate()
        {

        }
    }

}

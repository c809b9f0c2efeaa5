/*
 * Declares a bool-returning touch callback and the empty DDTouch class it receives.
 */
using UnityEngine;

namespace RENLAVO
{
    public delegate bool DDTouchCallback(DDTouch touch);

    public class DDTouch
    {
    }
}

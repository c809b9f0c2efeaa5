using UnityEngine;

namespace RENLAVO
{
    public static class DDPositionAt
    {
        /// <summary>
        /// Local UI position, from the screen's centre, of the point at the screen fractions x and
        /// y (0,0 bottom left, 1,1 top right). There is no safe area here, so aSafeArea changes
        /// nothing.
        /// </summary>
        public static Vector3 getPositionAt(float x, float y, bool aSafeArea = false)
        {
            return new Vector3((x - 0.5f) * Screen.width, (y - 0.5f) * Screen.height, 0);
        }
    }
}

/*
 * Sets one axis of a transform's local scale and leaves the other two as they were.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDTransformExtensions
    {
        public static void ddexSetLocalScaleX(this Transform transform, float x)
        {
            // localScale gives a copy, so the edited vector must be assigned back.
            Vector3 scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
        }

        public static void ddexSetLocalScaleY(this Transform transform, float y)
        {
            Vector3 scale = transform.localScale;
            scale.y = y;
            transform.localScale = scale;
        }
    }
}

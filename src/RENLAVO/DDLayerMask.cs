using UnityEngine;

namespace RENLAVO
{
    public static class DDLayerMask
    {
        /// <summary>Puts the object and all its children on the layer of the type.</summary>
        public static void SetGameObjectLayerForCreateGameObject(GameObject go, GameLayerMaskType type)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = (int)type;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// A railing beside the path (GameRoot.langan_Prefab).
/// </summary>
public class Langan : MonoBehaviour
{
}

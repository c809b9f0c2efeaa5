using UnityEngine;

/// <summary>
/// A water effect of a tile; GameRoot hides it on dropped tiles while the mini map shows.
/// </summary>
public class Ps_Water : MonoBehaviour
{
}

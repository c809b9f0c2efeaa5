/*
 * Declares DDShowFPS, a MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace RENLAVO
{
    public class DDShowFPS : MonoBehaviour
    {
    }
}

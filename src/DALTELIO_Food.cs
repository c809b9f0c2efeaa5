/*
 * Defines a MonoBehaviour whose only method, Start, has an empty body.
 */
using UnityEngine;

public class DALTELIO_Food : MonoBehaviour
{
    void Start()
    {
        
    }
}

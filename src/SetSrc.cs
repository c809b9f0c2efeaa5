/*
 * At Start, SpeedTile is replaced by the AudioSource on this GameObject, and CubeRhythm is left as
 * assigned.
 */
using UnityEngine;

public class SetSrc : MonoBehaviour
{
    public AudioSource SpeedTile;
    public AudioSource CubeRhythm;
    void Start()
    {
        SpeedTile = GetComponent<AudioSource>();
    }
}

/*
 * Defines a MonoBehaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class UI_Animation_Tap_to_start : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}

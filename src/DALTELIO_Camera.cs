/*
 * At Start, the camera's rotation is set to 45 degrees about X, with no yaw or roll.
 */
using DG.Tweening;
using UnityEngine;

public partial class DALTELIO_Camera : MonoBehaviour
{
    public Vector3 offest;
    public float speed;

    void Start()
    {
        transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
    }



    public Tween tw;
}

/*
 * Once Func_设置跟随角色 runs, Update tracks DALTELIO_Camera.Instance on x and z each frame, holding y
 * at the given pos height.
 */
using UnityEngine;

public class WeatherFollowPlayer : MonoBehaviour
{
    public bool follow;
    Transform target;
    Vector3 start;

    public void Func_设置跟随角色(bool flag,Vector3 pos)
    {
        follow = true;
         target =DALTELIO_Camera.Instance.transform;
        start = pos;
    }




    void Func_Follow()
    {
        transform.position = new Vector3(target.position.x,start.y, target.position.z);
    }

    void Update()
    {
        if (follow)
        {
            Func_Follow();
        }
    }






}

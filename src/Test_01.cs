/*
 * Logs each Update and FixedUpdate; Click logs a message and sets timeScale to zero.
 */
using UnityEngine;

public class Test_01 : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
        print("Update");
    }
    private void FixedUpdate()
    {
        print("FixedUpdate");
    }
    public void Click()
    {
        print("点击按钮");
        Time.timeScale = 0;
    }
}

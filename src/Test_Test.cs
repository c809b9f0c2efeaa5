/*
 * Moves a Rigidbody with a hand-rolled jump: while run is set, each physics step moves it
 * horizontally along dir at vSpeed and vertically at hSpeed, and Space starts a jump.
 */
using UnityEngine;

public class Test_Test : MonoBehaviour
{
    Vector3 dir = Vector3.forward;
    private float mgravity = 8f;
    private float vSpeed = 2f;

    float[] noiseValues;
    Rigidbody rigi;
    float hSpeed;

    public bool jump;
    public bool run;

    private void Awake()
    {
        rigi = GetComponent<Rigidbody>();
    }
    void Start()
    {
       
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            jump = true;
            dir += Vector3.up;
            hSpeed = 4f;
        }

    }
    private void FixedUpdate()
    {
        if (run)
        {
            rigi.MovePosition(rigi.position + new Vector3(dir.x * vSpeed, hSpeed, dir.z * vSpeed) * Time.fixedDeltaTime);
        }
        
        if (jump)
        {
            // Gravity of 8 per second takes the 4 set on Space to zero after 0.5 s, after which
            // the body descends until a collision resets hSpeed.
            hSpeed -= mgravity * Time.fixedDeltaTime;
        }
    }
    void OnCollisionEnter(Collision collisioninfo)
    {
        if (jump)
        {
            jump = false;
            hSpeed = 0;
        }
    }
}

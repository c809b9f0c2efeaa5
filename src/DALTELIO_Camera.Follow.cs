/*
 * Moves a camera relative to the `target` Transform and tweens its colour and pose with DOTween.
 * Awake stores the instance in the static `Instance` and caches the Camera component. Three
 * placement modes exist. When `isShot` is set, a damped chase runs in the physics step. When
 * `follow` is set, the same chase runs after Update. When `passEnd` is set and `follow` is not,
 * the camera snaps to a fixed offset. A separate pair of methods records the current pose and
 * later tweens back to it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 摄像头
/// </summary>
public partial class DALTELIO_Camera : MonoBehaviour
{
    public Transform target;
    public static DALTELIO_Camera Instance;
    public Camera cam;
    public bool isShot = false;
    private Vector3 pos;
    private Quaternion rot;
    public Tween tw1;
    public Tween tw2;

    private float smoothing = 100.0f;

    private float distance = 4.0f;
    private float height = 4.0f;
    private float heightDamping = 5.0f;
    private float rotationDamping = 7.0f;
    void Awake()
    {
        Instance = this;
        cam = GetComponent<Camera>();
    }

    public void Func_警告()
    {
        // With Ease.Flash, an overshoot of 2 means two flashes, so the background colour ends at
        // its starting value after the one second.
        cam.DOColor(Color.red, 1f).SetEase(Ease.Flash, 2f);
    }

    void FixedUpdate()
    {
        // This duplicates the chase in LateUpdate. If `isShot` and `follow` are both true, the
        // camera is placed twice per frame.
        if (target != null && isShot)
        {
            var rotationDegree = target.eulerAngles.y;

            var wantedHeight = target.position.y + height;

            // Inside FixedUpdate, Time.deltaTime is the fixed step. With Unity's default 0.02 s,
            // the yaw closes 7 × 0.02 = 14% of the remaining gap each step.
            var currentRotationDegree = transform.eulerAngles.y;

            var currentHeight = transform.position.y;

            // 根据rotationDamping从当前的旋转角度和前方的旋转角度 得到一个中间值
            currentRotationDegree = Mathf.LerpAngle(currentRotationDegree, rotationDegree, rotationDamping * Time.deltaTime);

            // 得到相机锁定的高度
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // 转换为角度
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationDegree, 0);

            // This places the camera `distance` (4) units behind the target along the damped yaw.
            // For example, with yaw 0 and the target at (0,0,10), pos is (0,0,6) before y is
            // replaced by the damped height.
            var pos = target.position - (currentRotation * Vector3.forward * distance);

            pos.y = currentHeight;
            transform.position = pos;

            // 看向物体
            transform.LookAt(target);
        }
    }

    public bool follow;
    public bool passEnd;
    /// <summary>
    /// LateUpdate runs after every Update, so the target's motion for this frame is already
    /// applied. `follow` wins over `passEnd`.
    /// </summary>
    void LateUpdate()
    {

        if (target != null)
        {
            if (follow)
            {
                var rotationDegree = target.eulerAngles.y;

                var wantedHeight = target.position.y + height;

                var currentRotationDegree = transform.eulerAngles.y;

                var currentHeight = transform.position.y;

                // 根据rotationDamping从当前的旋转角度和前方的旋转角度 得到一个中间值
                currentRotationDegree = Mathf.LerpAngle(currentRotationDegree, rotationDegree, rotationDamping * Time.deltaTime);

                // 得到相机锁定的高度
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

                // 转换为角度
                Quaternion currentRotation = Quaternion.Euler(0, currentRotationDegree, 0);

                var pos = target.position - (currentRotation * Vector3.forward * distance);
                pos.y = currentHeight;
                transform.position = pos;

                // 看向物体
                transform.LookAt(target);
            }
            else if (passEnd)
            {
                // This snaps with no damping and leaves the rotation as it is.
                Func_跟随palyer(target);
            }
        }
    }

    /// <summary>
    /// Call this before Func_关闭小地图回到记录的位置. Otherwise that method tweens toward the fields' default
    /// values.
    /// </summary>
    public void Func_游戏失败记录位置和旋转()
    {
        pos = transform.position;
        rot = transform.rotation;
    }

    public void Func_关闭小地图回到记录的位置()
    {
        // Both one-second tweens are kept in public fields so other code can kill them.
        tw2 = transform.DOMove(pos, 1f);
        tw1 = transform.DORotate(rot.eulerAngles, 1f);
    }


    public void Func_跟随palyer(Transform player)
    {
        // The offset is in world space, so unlike the damped chase it ignores which way the player
        // faces.
        var pos = player.position + new Vector3(0f, 4f, -4f);
        transform.position = pos;
    }
}

using DG.Tweening;
using UnityEngine;

public class DALTELIO_Camera : MonoBehaviour
{
    public static DALTELIO_Camera Instance;
    public Transform target;
    public bool isShot = true;
    public Vector3 offest;
    public float speed;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
    }



    public Tween tw;
    public Tween tw1;
    public Tween tw2;
    /// <summary>
    /// Follows target with a lerp while not failed; target must be set while isShot is true.
    /// </summary>
    void FixedUpdate()
    {
        if(GameRoot.Instance.Cur_State != GameState.Failure)
        {
            if (isShot)
            {
                Vector3 targetPos = target.position + offest;
                transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * speed);
            }
        }
        
    }

    /// <summary>
    /// Stops all camera tweens and freezes follow where the camera is.
    /// </summary>
    public void Func_游戏失败记录位置和旋转()
    {
        #region 游戏失败记录位置和旋转

        transform.DOKill(false);
        isShot = false;

        #endregion

    }

    /// <summary>
    /// Returns to the follow view from the minimap; follow resumes only once the move tween
    /// completes.
    /// </summary>
    public void Func_关闭小地图回到记录的位置()
    {
        #region 关闭小地图回到记录的位置
        transform.rotation = Quaternion.Euler(new Vector3(25, 0, 0));
        transform.DORotate(new Vector3(45, 0, 0), 2f, RotateMode.Fast);
        transform.DOMove(target.transform.position + offest, 1f).SetEase(Ease.Linear).OnComplete(
            ()=>
            {
               
                isShot = true;
            });
        #endregion

    }
}

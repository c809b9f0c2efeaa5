using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps a ground shadow under a DALTELIO_Player, flat on the floor, and can shrink and regrow it
/// on request.
/// </summary>
public class GameShadow : MonoBehaviour
{
    public DALTELIO_Player player;
    Tweener tw;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Func_跟随角色();
    }
    void Func_跟随角色()
    {
        if (player != null)
        {
            // Copies only x and z from the player and pins y at 0.01 so the shadow sits just above
            // the floor instead of overlapping it.
            transform.position = new Vector3(player.transform.position.x, 0.01f, player.transform.position.z);
            // Once the player drops to y -0.5 or lower the shadow switches itself off, and nothing
            // in this class switches it back on.
            if (player.transform.position.y <= -0.5f)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Links both ways, so the player can reach this shadow through its shadow field.
    /// </summary>
    public void Func_设置阴影跟随的角色(DALTELIO_Player player)
    {
        this.player = player;
        this.player.shadow = this;
    }

    /// <summary>
    /// Shrinks to half scale over the first half of time, then grows back to 1 over the second
    /// half; time 0.4 gives 0.2 down and 0.2 up.
    /// </summary>
    public void Func_逐渐变小后变大(float time)
    {
        // Kills the previous shrink or regrow so two calls in a row do not fight over the scale.
        if (tw != null)
        {
            tw.Kill();
            tw = null;
        }
        tw = transform.DOScale(0.5f, time / 2).OnComplete(() =>
        {
            tw = transform.DOScale(1f, time / 2);
        });
    }
}

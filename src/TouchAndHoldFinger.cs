using System.Collections;
using UnityEngine;
using RENLAVO;
using DG.Tweening;

public class TouchAndHoldFinger : MonoBehaviour
{
    public Animator animator;
    public SpriteRenderer spriteRendererBlue;
    public SpriteRenderer spriteRendererGreen;

    public void Func_播放动画()
    {
        StartCoroutine(ShowFinger());
    }

    /// <summary>
    /// Tutorial hand: it fades in, presses down, then shows the long-press state.
    /// </summary>
    IEnumerator ShowFinger()
    {
        yield return new WaitForSeconds(0.6f);
        //Show
        spriteRendererBlue.enabled = true;
        spriteRendererGreen.DOFade(1, 0.3f);

        //Down
        yield return new WaitForSeconds(0.2f);
        GameRoot.Instance.player.Func_停止跳跃();
        animator.Play("Down");

        yield return new WaitForSeconds(1.0f);
        //LongPress
        spriteRendererBlue.DOFade(1, 0.3f);
        spriteRendererGreen.DOFade(0, 0.3f);

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Kills all DOTween tweens globally, not only this object's, then restarts the map drop.
    /// </summary>
    public void Func_停止动画()
    {
        StopAllCoroutines();
        DOTween.KillAll();
        spriteRendererBlue.enabled = false;
        spriteRendererGreen.enabled = false;
        GameRoot.Instance.Func_地图掉落();
    }
}

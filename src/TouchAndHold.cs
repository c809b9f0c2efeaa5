/*
 * Plays a hold prompt. Func_动画 waits 1 s, sets the animator to Hold, then 0.2 s later shakes the
 * RectTransform upward and sets Visible. Func_停止动画 clears Visible, stops any pending sequence and
 * kills the tweens on this transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLAVO;
using DG.Tweening;



public partial class TouchAndHold : MonoBehaviour
{
    public Animator animator;
    public bool Visible;
    public static bool Hold;

    //执行抖动 
    public void Func_动画()
    {
        StartCoroutine(Co_動畫());
        
    }

    IEnumerator Co_動畫()
    {
        yield return new WaitForSeconds(1.0f);
        //Hold
        animator.SetBool("Hold", true);
        animator.SetBool("Up", false);
        yield return new WaitForSeconds(0.2f);

        (transform as RectTransform).DOPunchAnchorPos(new Vector2(0, 10f), 5, 3);
        
        Visible = true;//锁
    }

    //停止抖动 
    public void Func_停止动画()
    {
        Visible = false;//解锁
        StopAllCoroutines();
        DOTween.Kill(transform);
    }
}

/*
 * Stopping the finger prompt hides both sprites, kills every running DOTween tween rather than
 * only this object's, and starts GameRoot's map drop.
 */
using System.Collections;
using UnityEngine;
using RENLAVO;
using DG.Tweening;

public partial class TouchAndHoldFinger : MonoBehaviour
{
    public Animator animator;
    public SpriteRenderer spriteRendererBlue;
    public SpriteRenderer spriteRendererGreen;

    public void Func_停止动画()
    {
        StopAllCoroutines();
        DOTween.KillAll();
        spriteRendererBlue.enabled = false;
        spriteRendererGreen.enabled = false;
        GameRoot.Instance.Func_地图掉落();
    }
}

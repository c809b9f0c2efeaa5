/*
 * Finds the shadow child and pulses its scale toward 0.6 and back forever.
 */
using UnityEngine;
using DG.Tweening;

public class Player_2 : MonoBehaviour
{
    public Player2Type type;

    Transform shadow;
    void Start()
    {
        shadow = transform.Find("GameShadow_noscript");
        shadow.DOScale(0.6f, 1f).SetLoops(-1, LoopType.Yoyo);
    }
}

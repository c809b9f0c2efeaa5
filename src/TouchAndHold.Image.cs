/*
 * Caches this object's own Image component when TouchAndHold starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class TouchAndHold : MonoBehaviour {
    Image image;
    Tween tw;
    void Start () {
        image = GetComponent<Image>();
    }
}

/*
 * Switches its own or a child Animator to unscaled time.
 */
using UnityEngine;

public class VipAnimal : MonoBehaviour
{
    Animator ator;
    private void Start()
    {
        ator = GetComponentInChildren<Animator>();
        ator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
}

/*
 * Base for obstacles: Awake caches the direct child named "GameObject", and subclasses override
 * Init to reset and Func_触发 to react to a player.
 */
using UnityEngine;
using RENLAVO;

public class Game_Obstacle : MonoBehaviour
{
    public Transform child;
    public bool touch;
    public virtual void Awake()
    {
        child = this.transform.Find("GameObject");
    }
    public virtual void Init()
    {
    }
    public virtual void Func_触发(DALTELIO_Player player)
    {
    }
}

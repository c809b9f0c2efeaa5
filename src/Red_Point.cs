/*
 * Shows or hides a red dot according to the player item purchase string.
 */
using UnityEngine;

public class Red_Point : MonoBehaviour
{
    void Start()
    {
        Func_是否隐藏红点();
        // The dot is re-evaluated on each 角色购买消息 event as well as once at start.
        RENLAVO.DDEvent.AddListener(this, GameEventType.角色购买消息, Func_回调);
    }

    public void Func_回调(object obj)
    {
        Func_是否隐藏红点();
    }

    public void Func_是否隐藏红点()
    {
        // The dot is hidden first and shown only if some character is '0'. An empty string
        // therefore leaves it hidden.
        gameObject.SetActive(false);
        var all_bought = true;

        for (int i = 0; i < GamePref.sInstance.PlayerItemStr.Length; i++)
        {
            if (GamePref.sInstance.PlayerItemStr[i] == '0')
            {
                all_bought = false;
                break;
            }
        }

        if (!all_bought)
            gameObject.SetActive(true);
    }
}

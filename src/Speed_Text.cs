/*
 * Shows the player's speed to one decimal (3 becomes "3.0"), set on Start and refreshed on each
 * 修改速度 event; while no player exists the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speed_Text : MonoBehaviour {
    Text text;
    void Start () {
        text = GetComponent<Text>();
        RENLAVO.DDEvent.AddListener(this, GameEventType.修改速度, CallBack);
        if (GameRoot.Instance.player != null)
        {
            text.text = GameRoot.Instance.player.Speed.ToString("0.0");
        }
    }

    private void CallBack(object obj)
    {
        if (GameRoot.Instance.player != null)
        {
            text.text = GameRoot.Instance.player.Speed.ToString("0.0");
        }
    }
}

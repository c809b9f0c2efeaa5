/*
 * Every frame, writes GameRoot's speed_失败前的速度 to one decimal into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speed_die : MonoBehaviour {

    Text text;

	void Start () {
        text = GetComponent<Text>();
	}

	void Update () {
        if (GameRoot.Instance != null)
		{
            text.text = GameRoot.Instance.speed_失败前的速度.ToString("0.0");
        }
	}
}

/*
 * Confirms or dismisses a progress reset: Yes sets CurrentLevel to 1 and Score to 0 and reloads
 * the main scene, while No shrinks and fades the panel away.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ResetPanel : MonoBehaviour {

    public Image image;
    public Transform root;

    public Image yes;
    public Image no;
    public Image word;
    public Sprite yesSp;
    public Sprite noSp;
    public Sprite wordSp;

    private void Awake()
    {
        image = GetComponent<Image>();
        root = transform.Find("root");
    }

    // Use this for initialization
    void Start () {
        // SetNativeSize resizes each Image to its new sprite's pixel size, since the swapped
        // sprites may not match the old size.
        if (MainUIRoot.Instance.isChinese)
        {
            yes.sprite = yesSp;
            no.sprite = noSp;
            word.sprite = wordSp;
            yes.SetNativeSize();
            no.SetNativeSize();
            word.SetNativeSize();
        }
    }

    public void Click_Yes()
    {
        this.Spawn按钮点击();
        GamePref.sInstance.CurrentLevel = 1;
        GamePref.sInstance.Score = 0;
        RENLAVO.DDLoadLevel.LoadRoot(DALTELIO_SceneName.main);
    }

    public void Click_No()
    {
        this.Spawn按钮点击();
        float time = 0.2f;
        root.DOScale(0f, time);
        image.DOFade(0f, time).OnComplete(() => 
        {
            // A scale of zero keeps the panel hidden after the fade, while its GameObject stays
            // active.
            transform.localScale = Vector3.zero;
        });
    }
}

/*
 * Shows how many taps remain until the next text entry. After delayTime it fades every Image and
 * Text under it, itself included, and destroys the object when the fade ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoreTapGuide: MonoBehaviour {

    public float alphaFade;
    public float alphaOriginal = 1;
    public float delayTime = 1.5f;
    public float fadeTime = 1;

    int byNext;
    public Text text;

    // Use this for initialization
    void Start() {

        StartCoroutine(fadeAction());

        // Example: if the next entry's point is 120 and currentExp is 95, the label shows 25.
        byNext = TextManageData.MasterByID(UserData.instance.data.textManageProgress + 1).point - UserData.instance.data.currentExp;
        text.text = "あと" + byNext + "タップ";

    }

    IEnumerator fadeAction(){
        yield return new WaitForSeconds(delayTime);

        Image[] imeges = transform.GetComponentsInChildren<Image>();
        foreach (Image img in imeges) {
            img.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaOriginal, alphaFade, fadeTime);
        }

        Text[] texts = transform.GetComponentsInChildren<Text>();
        foreach (Text txt in texts) {
            txt.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaOriginal, alphaFade, fadeTime);
        }

        // Destroy is delayed by fadeTime, so the fade components finish first.
        Destroy(gameObject, fadeTime);
    }

    // Update is called once per frame
    void Update() {

    }
}

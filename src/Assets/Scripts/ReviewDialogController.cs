/*
 * Review prompt: yes records the review and opens the store page, no records never showing it
 * again, and later only closes. Each choice closes through the base class's OnCloseButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReviewDialogController : BasicWindowCtrlZenroTro {

    public Text messageText;
    public GameObject presentMessageText;
    public Text yesButtonText;
    public Text noButtonText;
    public Text afterButtonText;

    UserData userData;

	// Use this for initialization
	void Awake () {
		userData = UserData.instance;

		// The extra present message appears only while no review has been recorded.
		if (!userData.data.appReview) {
			presentMessageText.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Moved to last sibling every frame, so it draws above UI added later.
        this.gameObject.transform.SetAsLastSibling();
    }

    public void OnClickYes() {
        UserData.instance.data.appReview = true;
		UserData.Save();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Zenrotro.Nora&hl=ja");
        OnCloseButton();
    }

    public void OnClickNo() {
        userData.data.appReviewNeverShow = true;
		UserData.Save();
        OnCloseButton();
    }

    public void OnClickAfter() {
        OnCloseButton();
    }
}

/*
 * Same review prompt shown after the ending, without the present message or per-frame sorting;
 * Awake switches the music to bgm4. Yes and no save their flag before closing, so the choice
 * persists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// エンディング後のレビュー
/// </summary>
public class ReviewDialogControllerForEnding : BasicWindowCtrlZenroTro {

    public Text messageText;
    public Text yesButtonText;
    public Text noButtonText;
    public Text afterButtonText;

    UserData userData;

	// Use this for initialization
	void Awake () {
		userData = UserData.instance;

		BGMManager.instance.playBGM("bgm4");

    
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

    /// <summary>
    /// Loads the Main scene.
    /// </summary>
    private void DestroyButton() {
        SceneManager.LoadScene("Main");
    }
}

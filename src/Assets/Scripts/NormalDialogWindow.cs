/*
 * A yes/no dialog: Setup picks the button layout and message, and each button raises its event to
 * the subscriber and then destroys the dialog, so one window handles one answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalDialogWindow : MonoBehaviour {

    public delegate void OnClickYesButton();
    public event OnClickYesButton onClickYesButton;
    public delegate void OnClickNoButton();
    public event OnClickNoButton onClickNoButton;

    public Text DialogText;
    public Image YButton;
    public Image NButton;

    // Use this for initialization
    void Start() {

    }

    public void Setup(int type, string str) {

        // Type 0 shows only the yes button, centred; type 1 shows both at x −110 and 110; any
        // other type leaves the buttons as they were.
        if (type == 0) {
            YButton.transform.localPosition = new Vector3(0, YButton.transform.localPosition.y, 0);
            YButton.gameObject.SetActive(true);
            NButton.gameObject.SetActive(false);
        }else if (type == 1) {
            YButton.gameObject.SetActive(true);
            NButton.gameObject.SetActive(true);
            YButton.transform.localPosition = new Vector3(-110, YButton.transform.localPosition.y, 0);
            NButton.transform.localPosition = new Vector3(110, NButton.transform.localPosition.y, 0);
        }

        DialogText.text = str;
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void OnClickYes() {
        onClickYesButton();
        Destroy(this.gameObject);
    }
    public void OnClickNo() {
        onClickNoButton();
        Destroy(this.gameObject);
    }
}

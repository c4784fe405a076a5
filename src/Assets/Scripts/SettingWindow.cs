/*
 * Settings popup that fills its title and two labels from text master entries 4, 5 and 6 and
 * closes itself on either button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : MonoBehaviour {
	public Text Label1;
	public Text Label2;
	public Text TitleLabel;

	void Start () {

		TitleLabel.text = TextData.MasterByID (4).text;
		Label1.text = TextData.MasterByID (5).text;
		Label2.text = TextData.MasterByID (6).text;
	}
	
	void Update () {
	
	}

	public void OnClickEnter(){
		
		Destroy (gameObject);


	}

	public void OnClickCancel(){

		Destroy (gameObject);

	}
}

using UnityEngine;
using Parse;

/// <summary>
/// ゲーム起動時の初期化クラス
/// </summary>
public class ApplicationInitiater : MonoBehaviour {

	/// <summary>
	/// ゲーム画面の解像度（幅）
	/// </summary>
	public int scale;
	
	#region MonoBehaviour
	// Use this for initialization
	void Start ()
  {
    //画面の解像度を設定
    ScaleScreen();
	}

	// Update is called once per frame
	void Update () {

	}
	#endregion
	
	/// <summary>
	/// ゲーム画面の解像度を設定します
	/// </summary>
	private void ScaleScreen ()
  {

    // Fixes the height to scale and keeps the aspect ratio, e.g. 1080x1920 with scale 960 gives
    // 540x960.
    float raito = (float)scale / (float)Screen.height;
    int yoko = Mathf.RoundToInt(Screen.width * raito);
		Screen.SetResolution(yoko, scale, true);
    
   }	

}

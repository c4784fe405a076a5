using UnityEngine;

public class guiTextSizeFixer : MonoBehaviour
{
	public enum SIZEFIX		//高さか幅どちらの値にあわせるかを選ぶ
	{
		HEIGHT,
		WIDTH,
	}

	public SIZEFIX fixTo;
	public float size;

	// Use this for initialization
	void Start () 
	{
		Resize();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Resize();
	}

	/// <summary>
	/// Recomputes the font size every frame from the current screen size. For example, size 0.05 on
	/// a 1280-pixel-high screen gives 64.
	/// </summary>
	private void Resize()
	{
		//エラー処理
		if(this.GetComponent<GUIText>() == null) Debug.LogError("guiTextSizeFixer Error : No guiText exists.");

		float fixSize = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		fixSize *= size;
		
		this.GetComponent<GUIText>().fontSize = Mathf.FloorToInt(fixSize);
	}
}

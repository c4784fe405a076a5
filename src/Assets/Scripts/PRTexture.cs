/*
 * Shows a texture on a GUITexture and opens a stored URL when the object is tapped.
 */
using UnityEngine;

public class PRTexture : MonoBehaviour {
private string TargetURL;
        
        // Use this for initialization
        void Start () {
                
        }
        
        // Update is called once per frame
        void Update () {
                
        }
        
        //テクスチャからimageをセット
        public void SetTexture(Texture2D tex){
                this.GetComponent<GUITexture>().texture = tex;
                // Vertical scale follows the ratio of screen width to texture width: a 1080-pixel
                // screen with a 540-pixel texture gives a y scale of 2.
                float ratio = (float)Screen.width / tex.width;
                transform.localScale = new Vector3(1, ratio, 1);
                } 
        
        //遷移先URLをセット
        public void SetURL(string url){
                this.TargetURL = url; 
        }
        
        void OnMouseUpAsButton(){
                // An empty URL makes the tap do nothing.
                if(this.TargetURL == string.Empty){
                        return;
                }
                
                //ウィンドウを開く
                Application.OpenURL(this.TargetURL);
        }

}

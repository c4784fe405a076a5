/*
 * Static helpers that instantiate a prefab, or load one from Resources by name, and attach it
 * under a UI parent.
 */
using UnityEngine;

public class UGUITools : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }


    // UI ヒエラルキーに ノードを追加する
    public static GameObject AddChild(GameObject parent, GameObject prefab){
        GameObject go = Instantiate (prefab);
        if (parent != null) {
            // worldPositionStays is false, so the prefab keeps its local layout; a null parent
            // leaves the copy at the scene root with its scale untouched.
            go.transform.SetParent (parent.transform, false);
                        
                        //ヒエラルキー上で親要素があると３Dの倍率で作成されるので、Scale補正データを追加
                        go.transform.localScale = new Vector3 (1f, 1f, 1f);
        }
        return go;
    }
    //ロードしてSetParentを行う
    public static GameObject LoadAndAddChild(GameObject parent, string prefabName){
        GameObject prefab = Resources.Load (prefabName) as GameObject;
        return AddChild (parent, prefab);
    }

}

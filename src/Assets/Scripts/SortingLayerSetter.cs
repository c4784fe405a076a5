/*
 * Sets this object's Renderer to the serialized sorting layer name once, at Start.
 */
using UnityEngine;

public class SortingLayerSetter : MonoBehaviour {

    [SerializeField]
    private string _sortingLayerName = "Default";

    // Use this for initialization
    void Start () {
        GetComponent<Renderer>().sortingLayerName = _sortingLayerName;
    }
}

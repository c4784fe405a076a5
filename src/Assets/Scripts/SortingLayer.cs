/*
 * Applies a serialized sorting layer name and order to every Renderer on this GameObject, in play
 * mode and, because of ExecuteInEditMode, in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour
{
    [SerializeField]
    private int orderInLayer;

    private Renderer _renderer;

    [SortingLayer]
        [SerializeField]
        private string layerName = "Default";


    private void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    /// <summary>
    /// Reapplies both values when they are edited in the Inspector, so the scene view updates at
    /// once.
    /// </summary>
    private void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    /// <summary>
    /// Setting either property stores the value and pushes it to all Renderers found at that
    /// moment.
    /// </summary>
    public string LayerName
    {
        get { return layerName; }
        set
        {

            layerName = value;
            foreach (var r in GetComponents<Renderer>())
                r.sortingLayerName = layerName;

        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {

            orderInLayer = value;
            foreach (var r in GetComponents<Renderer>())
                r.sortingOrder = orderInLayer;
        }
    }
}

class SortingLayerAttribute : PropertyAttribute
{

}

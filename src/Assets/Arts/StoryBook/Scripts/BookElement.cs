/*
 * Looks back through earlier text records for the most recent one that carries a layout rect
 * string.
 */
using UnityEngine;

public class BookElement : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    protected string GetPrevRect(int current)
    {
        while (true)
        {
            TextManageData prev = TextManageData.MasterByID(current).GetPrev();
            if (prev == null)
            {
                return string.Empty;
            }
            // The first earlier record with a non-empty rect wins; if its rect is empty and its id
            // is below 1, the search ends empty, otherwise it continues from that record.
            if (prev.rect != string.Empty)
            {
                return prev.rect;
            }
            else if (prev.id < 1)
            {
                return string.Empty;
            }
            current = prev.id;
        }
    }
}

using UnityEngine;

public class OnClickSound : MonoBehaviour {
    public AudioClip clip;

    /// <summary>
    /// Cooldown in seconds, decreased every frame and allowed to go negative.
    /// </summary>
    float next;

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        next -= Time.deltaTime;
    }

    void OnMouseUpAsButton()
    {
        OnClick();
    }

    void OnClick()
    {
        if (next > 0)
        {
            return;
        }

        AudioSource.PlayClipAtPoint(clip, Vector3.zero);

        // Blocks further plays for two seconds after each one.
        next = 2.0f;
    }
}

using UnityEngine;

public class SoundRandomLoop : MonoBehaviour {
    public Vector2 Span;

    float wait;

    // Use this for initialization
    void Start () {
        SetWait();
    }

    // Update is called once per frame
    void Update () {

        wait -= Time.deltaTime;

        if (wait <= 0)
        {
            // Stop before Play makes the clip restart from its beginning.
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().Play();
            SetWait();
        }
    }

    void SetWait()
    {
        // Span.x is the minimum and Span.y the maximum delay in seconds.
        wait = Random.Range(Span.x, Span.y);
    }
}

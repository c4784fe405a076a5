/*
 * A persistent background-music player. Awake keeps the object across scene loads and publishes it
 * as instance. playBGM swaps the AudioSource clip, loaded from Resources by name, and Fade tweens
 * the volume through iTween and OnVolumeUpdated. activeClipName remembers the current track so a
 * repeated request is ignored; an empty name means silence.
 */
using System.Collections;
using UnityEngine;

public class BGMManager : MonoBehaviour
{
	public static BGMManager instance;
	public AudioSource audioSource;
	private string activeClipName = string.Empty;
	public float tweenDuration = 1f;
	
	public float from = 0;
	public float to = 0;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	    instance = this;
	    audioSource = GetComponent<AudioSource>();
	}

	public void Mute()
	{
		playBGM(string.Empty);
		activeClipName = string.Empty;
	}

	public void playBGM(string clipName)
	{
		Debug.Log("playBGM clipName:"+clipName);
		// Asking for the track that is already active does nothing, so it does not restart;
		// calling Mute while already silent is also a no-op.
		if(activeClipName == clipName)
			return;
		
		if(clipName != string.Empty)
		{
			Debug.Log("clipname="+clipName);
		    audioSource.Stop();
		    audioSource.clip = Resources.Load<AudioClip>(clipName);
		    audioSource.Play();
			activeClipName = clipName;
		}
		else
		{
		    audioSource.Stop();
			activeClipName = string.Empty;
		}
	}

	public void Fade()
	{
		Hashtable ht = new Hashtable();
		ht.Add("from",this.from);
		ht.Add("to",this.to);
		ht.Add("time",this.tweenDuration);
		ht.Add("onupdate","OnVolumeUpdated");
	
		// iTween calls OnVolumeUpdated each frame with a value running from "from" to "to". For
		// example, from 1 to 0 with time 1 fades out over one second.
		iTween.ValueTo(this.gameObject,ht);
	}
	
	/// <summary>
	/// The arguments are stored in the public fields, so a later Fade() with no arguments repeats
	/// the same tween.
	/// </summary>
	public void Fade(float paramFrom,float paramTo,float paramDuration)
	{
		from = paramFrom;
		to = paramTo;
		tweenDuration = paramDuration;
		Fade();
	}
	
	void OnVolumeUpdated(float a)
	{
		GetComponent<AudioSource>().volume = a;
	}
	
	// Use this for initialization
	void Start ()
	{	
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}

/*
 * Loads an AudioClip from Resources by name and plays it once at the main camera's position.
 */
using UnityEngine;

public class SoundEffect{

	public static void Play(string clipName){
		AudioClip audioClip = Resources.Load(clipName, typeof(AudioClip)) as AudioClip ;
		AudioSource.PlayClipAtPoint(audioClip , Camera.main.gameObject.transform.position );
	}
}

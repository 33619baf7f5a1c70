/*
 * At start, plays one randomly picked clip from ToPlay on this object's audio source.
 */
using UnityEngine;

public class PlayRandomAudio : MonoBehaviour {
	public AudioClip[] ToPlay;

	void Start () {
		audio.PlayOneShot(ToPlay[JabMath.RandomIntInRange(0,ToPlay.Length)]);
	}
}

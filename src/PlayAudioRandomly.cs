using UnityEngine;

public class PlayAudioRandomly : MonoBehaviour {
	public AudioSource[] sounds;

	/// <summary>
	/// Plays one of the sounds, picked at random.
	/// </summary>
	public void PlayRandomSound(bool force){
		sounds[Random.Range(0, sounds.Length)].Play();
	}
}

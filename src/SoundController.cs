using UnityEngine;

/// <summary>
/// Plays the game's clips by name: a looping clip replaces the music, any other plays once over it.
/// </summary>
public class SoundController : MonoBehaviour
{
	public AudioClip[] clips;
	public AudioSource musicSource;
	public AudioSource effectSource;
	static SoundController instance;

	public static SoundController Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<SoundController> ();

			return instance;
		}
	}

	public void Play (string clipName, bool loop, float volume)
	{
		AudioSource source = loop ? musicSource : effectSource;
		source.clip = System.Array.Find (clips, clip => clip.name == clipName);
		source.loop = loop;
		source.volume = volume;
		source.Play ();
	}
}

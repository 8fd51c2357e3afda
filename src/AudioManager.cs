/*
 * Plays named audio clips through one scene-wide AudioManager. soundNames and sounds are parallel
 * arrays matched by index. Short effects go to a pool of audioSources, and music goes to the
 * single backgroundAudio source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public string[] soundNames;
	public AudioClip[] sounds;
	public AudioSource[] audioSources;
	public AudioSource backgroundAudio;

	private static AudioManager instance;

	/// <summary>
	/// Looked up in the scene on first access, then cached for later calls.
	/// </summary>
	public static AudioManager Instance
	{
		get{
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<AudioManager>();
			}
			return instance;
		}
	}

	public static void PlaySound(string soundName){
		AudioClip audioClip = null;
		AudioSource audioSource = null;
		for (int x = 0; x < Instance.soundNames.Length; x++)
		{
			if(Instance.soundNames[x].Equals(soundName)){
				audioClip = Instance.sounds[x];
				break;
			}
		}

		// The loop keeps overwriting its pick, so the last source with no clip or not playing
		// wins; e.g. sources [playing, idle, idle] give index 2.
		foreach(AudioSource source in Instance.audioSources){
			if(source.clip == null){
				audioSource = source;
			}else if(!source.isPlaying){
				audioSource = source;
			}
		}
		// When every source is busy, source 0 is cut off and reused.
		if (audioSource == null) {
			Instance.audioSources[0].Stop();
			audioSource = Instance.audioSources[0];
		}
		audioSource.clip = audioClip;
		audioSource.Play();
	}

	public static void PlayBackgroundMusic(string soundName){
		AudioClip audioClip = null;
		AudioSource audioSource = null;
		for (int x = 0; x < Instance.soundNames.Length; x++)
		{
			if(Instance.soundNames[x].Equals(soundName)){
				audioClip = Instance.sounds[x];
				break;
			}
		}

		if (audioSource == null) {
			Instance.backgroundAudio.Stop();
			audioSource = Instance.backgroundAudio;
		}
		audioSource.clip = audioClip;
		audioSource.Play();
	}
}

/*
 * Plays short sound effects through one shared AudioSource, switched on or off by a saved volume.
 * Init builds the object whose Awake sets the static instance, and PlaySound needs that instance
 * before its first call.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager instance = null;
	private AudioSource audio_src;

	void Awake()
	{
		instance = this;
		audio_src = gameObject.AddComponent<AudioSource>();
	}

	public static void Init()
	{
		GameObject go = new GameObject();
		go.name = "AudioManager";
		go.AddComponent<AudioManager>();
	}

	// Sound counts as on for any saved volume other than 0, as music does in AudioBackground.
	public static bool GetSoundOnOff()
	{
		return PlayerPrefs.GetFloat("Global_Sound_Volume", 0) != 0;
	}

	public static bool SetSoundOnOff()
	{
		// With no saved key the volume reads 0, so sound starts off and the first toggle turns it
		// on.
		bool flag_on = !GetSoundOnOff();
		PlayerPrefs.SetFloat("Global_Sound_Volume", flag_on ? 1f : 0f);
		return flag_on;
	}

	// Clips are Resources "Sounds/<name>".
	public static void PlaySound(string str_name)
	{
		if (!GetSoundOnOff())
			return;
		// Swapping the clip on the single source cuts off any sound that is still playing.
		instance.audio_src.clip = (AudioClip)Resources.Load("Sounds/" + str_name, typeof(AudioClip));
		instance.audio_src.Play();
	}

	public static void PlayNewWaveSound()
	{
		PlaySound("start_wave");
	}
}

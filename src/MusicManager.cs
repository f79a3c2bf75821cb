/*
 * Keeps one audio manager alive across scene loads. After each load of the menu or gym scene, it
 * re-applies the saved MuteMusic and MuteSFX choices to the audio sources and to the mute icons
 * held by that scene's MusicMute. The play and mute methods save the choice to PlayerPrefs, then
 * set volumes according to the active scene, so they must run after that scene's sources have been
 * found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// This is for when you're assigning the objects to the music manager object.
public class MusicManager : MonoBehaviour
{
	/// <summary>
	/// Because this flag is static, it survives scene changes; only the first instance to wake sets
	/// it and is kept.
	/// </summary>
	private static bool created = false;
	public AudioClip menuBackground;
	public AudioSource musicSource;
	public AudioSource sfxSource;
	public AudioSource coachSource;
	public AudioSource timerSource;
	Scene activeScene;
	MusicMute musicMute;
	

	void Awake ()
	{
		if (!created) {
			// Later instances skip this step and are not marked to persist, so they go away with
			// their scene on the next load.
			DontDestroyOnLoad (this.gameObject);
			created = true;
			Debug.Log ("Awake: " + this.gameObject);
		}
	}

	/// <summary>
	/// Unity calls this after a scene finishes loading; scenes other than the two named here leave
	/// audio untouched.
	/// </summary>
	void OnLevelWasLoaded ()
	{
		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {
		case "MainMenu":
			musicMute = FindObjectOfType<MusicMute>();

			// On first launch both preferences are created as MuteOff, so music starts and both
			// mute icons are hidden.
			if (PlayerPrefs.HasKey ("MuteMusic") == false) {
				PlayerPrefs.SetString("MuteMusic", "MuteOff");
				musicMute.musicMuteIcon.SetActive (false);
				PlayMusic ();
			} else if (PlayerPrefs.GetString ("MuteMusic") == "MuteOn") {
				musicMute.musicMuteIcon.SetActive (true);
				MuteMusic ();
			} else if (PlayerPrefs.GetString ("MuteMusic") == "MuteOff") {
				musicMute.musicMuteIcon.SetActive (false);
				PlayMusic ();
			}

			if (PlayerPrefs.HasKey ("MuteSFX") == false) {
				PlayerPrefs.SetString ("MuteSFX", "MuteOff");
				musicMute.sfxMuteIcon.SetActive (false);
			} else if (PlayerPrefs.GetString ("MuteSFX") == "MuteOn") {
				musicMute.sfxMuteIcon.SetActive (true);
			} else if (PlayerPrefs.GetString ("MuteSFX") == "MuteOff") {
				musicMute.sfxMuteIcon.SetActive (false);
			}

			break;

		case "CoachSimon":
			// These tagged objects must exist in this scene; otherwise FindWithTag returns null
			// and GetComponent then throws.
			sfxSource = GameObject.FindWithTag ("SFX").GetComponent<AudioSource> ();
			coachSource = GameObject.FindWithTag ("CoachSFX").GetComponent<AudioSource> ();
			timerSource = GameObject.FindWithTag ("TimerSFX").GetComponent<AudioSource> ();
			musicMute = FindObjectOfType<MusicMute>();

			if (PlayerPrefs.GetString ("MuteMusic") == "MuteOn") {
				musicMute.musicMuteIcon.SetActive (true);
				MuteMusic ();
			} else if (PlayerPrefs.GetString ("MuteMusic") == "MuteOff") {
				musicMute.musicMuteIcon.SetActive (false);
				PlayMusic ();
			}

			if (PlayerPrefs.GetString ("MuteSFX") == "MuteOn") {
				musicMute.sfxMuteIcon.SetActive (true);
				MuteSFX ();
			} else if (PlayerPrefs.GetString ("MuteSFX") == "MuteOff") {
				musicMute.sfxMuteIcon.SetActive (false);
				PlaySFX ();
			}
			break;

		}
	}

	public void PlayMusic ()
	{
		if (PlayerPrefs.HasKey ("MuteMusic") == false) {
			PlayerPrefs.SetString ("MuteMusic", "MuteOff");
		} else {
			PlayerPrefs.SetString ("MuteMusic", "MuteOff");
		}

		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {
		case "Splash":
			musicSource.volume = 0f;
			break;

		case "MainMenu":
			musicSource.volume = 0.5f;
			// Play restarts the clip from the beginning, while the gym case only restores volume
			// and does not start playback.
			musicSource.Play ();
			break;

		case "CoachSimon":
			musicSource.volume = 0.5f;
			break;
		}
	}

	public void PlaySFX ()
	{
		if (PlayerPrefs.HasKey ("MuteSFX") == false) {
			PlayerPrefs.SetString ("MuteSFX", "MuteOff");
		} else {
			PlayerPrefs.SetString ("MuteSFX", "MuteOff");
		}

		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {
		case "CoachSimon":
			// Effects play at 0.2 while the coach and timer voices stay at full volume.
			sfxSource.volume = 0.2f;
			coachSource.volume = 1f;
			timerSource.volume = 1f;
			break;
		}
	}

	public void MuteMusic ()
	{
		if (PlayerPrefs.HasKey ("MuteMusic") == false) {
			PlayerPrefs.SetString ("MuteMusic", "MuteOn");
		} else {
			PlayerPrefs.SetString ("MuteMusic", "MuteOn");
		}

		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {
		case "Splash":
			musicSource.volume = 0f;
			break;

		case "MainMenu":
			// Muting only zeroes the volume and never stops the source, so in the gym scene
			// unmuting resumes at the current playback position.
			musicSource.volume = 0f;
			break;

		case "CoachSimon":
			musicSource.volume = 0f;
			break;

		}
	}

	public void MuteSFX ()
	{
		if (PlayerPrefs.HasKey ("MuteSFX") == false) {
			PlayerPrefs.SetString ("MuteSFX", "MuteOn");
		} else {
			PlayerPrefs.SetString ("MuteSFX", "MuteOn");
		}

		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {
		case "MainMenu":
			break;

		case "CoachSimon":
			sfxSource.volume = 0f;
			coachSource.volume = 0f;
			timerSource.volume = 0f;
			break;
		}
	}
}

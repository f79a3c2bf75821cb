/*
 * Handles the mute toggles within a scene: each method saves MuteOn or MuteOff under the same keys
 * MusicManager reads after a load, then changes volumes for the active scene. The music source is
 * looked up by its Music tag on each call, while the effect and voice sources come from the
 * inspector. MusicManager switches the two icon fields; these methods do not.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicMute : MonoBehaviour
{
	public GameObject musicMuteIcon;
	public GameObject sfxMuteIcon;
	public AudioSource musicSource;
	public AudioSource sfxSource;
	public AudioSource voiceSource;
	Scene activeScene;

	public void PlayMusic ()
	{
		if (PlayerPrefs.HasKey ("MuteMusic") == false) {
			// Both branches store MuteOff, so the key always exists after this call.
			PlayerPrefs.SetString ("MuteMusic", "MuteOff");
		} else {
			PlayerPrefs.SetString ("MuteMusic", "MuteOff");
		}

		activeScene = SceneManager.GetActiveScene ();
		switch (activeScene.name) {

		case "MainMenu":
			Debug.Log ("Chillin in the menu");
			musicSource = GameObject.FindWithTag ("Music").GetComponent<AudioSource> ();
			musicSource.volume = 0.5f;
			musicSource.Play ();
			break;

		case "CoachSimon":
			Debug.Log ("In da Gym");
			musicSource = GameObject.FindWithTag ("Music").GetComponent<AudioSource> ();
			musicSource.volume = 0.5f;
			musicSource.Play ();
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
			Debug.Log ("In da Gym");
			// These volumes match MusicManager's gym levels, so toggling here agrees with what a
			// later scene load restores.
			sfxSource.volume = 0.2f;
			voiceSource.volume = 1f;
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

		case "MainMenu":
			Debug.Log ("Chillin in the menu");
			musicSource = GameObject.FindWithTag ("Music").GetComponent<AudioSource> ();
			musicSource.volume = 0f;
			break;

		case "CoachSimon":
			Debug.Log ("In da Gym");
			musicSource = GameObject.FindWithTag ("Music").GetComponent<AudioSource> ();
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

		// Menu effects are left unchanged; only the saved preference changes.
		case "MainMenu":
			break;

		case "CoachSimon":
			Debug.Log ("In da Gym");
			sfxSource.volume = 0f;
			voiceSource.volume = 0f;
			break;
		}
	}
}

/*
 * Loads the named scene either at once or after a delay, which Update counts up for as long as
 * loadLevel is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoad : MonoBehaviour
{
	public string level;
	public bool loadLevel;
	float loadDelay;
	public float loadSpeed = 1.0f;
	public float delayTime = 1.5f;

	public void Update ()
	{
		if (loadLevel) {
			PlayLevelDelay ();
		}
	}

	public void OpenLevel ()
	{
		SceneManager.LoadScene (level);
	}

	public void OpenLevelDelay ()
	{ 
		loadLevel = true;
	}

	public void PlayLevelDelay ()
	{
		// With loadSpeed 1 and delayTime 1.5, the scene loads after about 1.5 seconds.
		loadDelay += loadSpeed * Time.deltaTime;
		if (loadDelay >= delayTime) {
			loadDelay = 0;
			SceneManager.LoadScene (level);
		}
	}

}

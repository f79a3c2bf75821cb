/*
 * Counts elapsed level time upward while active and writes it to a label as minutes:seconds. The
 * rate comes from the saved LevelClockSpeed, which replaces the inspector value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTimer : MonoBehaviour
{
	public float clockSpeed = 1f;
	private readonly float timeStart = 0.0f;
	public Text gameTimer;
	[HideInInspector] public bool timerActive;
	[HideInInspector] public float count;
	GameManager gameManager;
	LevelValues levelValues;

	public void Start ()
	{
		gameManager = FindObjectOfType<GameManager> ();
		levelValues = FindObjectOfType<LevelValues> ();
		// If LevelClockSpeed was never saved, it reads as 0 and the clock does not advance.
		clockSpeed = PlayerPrefs.GetFloat ("LevelClockSpeed");
		count = timeStart;
	}

	void Update ()
	{
		if (timerActive) {
			DisplayCountdown ();
		} else {
			return;
		}
	}

	public void PauseCountdown ()
	{
		timerActive = false;
	}

	public void PlayCountdown ()
	{
		timerActive = true;
	}

	public void DisplayCountdown ()
	{
		Countdown ();
	}

	public void Countdown ()
	{
		count += clockSpeed * Time.deltaTime;
		// For count 125.7, 125.7/60 floors to 2 and 125.7%60 floors to 5, so the label shows
		// "02:05".
		string minutes = Mathf.Floor (count / 60).ToString ("00");
		string seconds = Mathf.Floor (count % 60).ToString ("00");
		gameTimer.text = string.Format ("{0}:{1}", minutes, seconds);
	}

	public void ResetCountdown ()
	{
		PauseCountdown ();
		count = timeStart;
	}
}

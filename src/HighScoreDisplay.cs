/*
 * Mirrors the saved high score and the live GameManager score into UI labels every frame; Start
 * must find the GameManager before DisplayCurrentScore can read scoreValue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HighScoreDisplay : MonoBehaviour
{
	public Text menuHighscore;
	public Text pauseCurrentScore;
	public Text loseCurrentScore;
	public Text restartCurrentScore;
	GameManager gameManager;

	void Start ()
	{
		gameManager = FindObjectOfType<GameManager> ();
	}

	void Update ()
	{
		DisplayCurrentScore ();
		DisplayHighScore ();
	}

	public void DisplayHighScore ()
	{
		// A missing HighScore key reads as 0, and an unassigned label throws an exception that is
		// only logged.
		try {
			menuHighscore.text = PlayerPrefs.GetInt ("HighScore").ToString ();
		} catch (NullReferenceException ex) {
			Debug.Log (ex);
		}
	}

	public void DisplayCurrentScore ()
	{
		try {
			pauseCurrentScore.text = gameManager.scoreValue.ToString ();
			loseCurrentScore.text = gameManager.scoreValue.ToString ();
			restartCurrentScore.text = gameManager.scoreValue.ToString ();
		} catch (NullReferenceException ex) {
			Debug.Log (ex);
		}
	}
}

/*
 * Shows the saved round and per-tier progress numbers when the scene starts, and stores level
 * settings in PlayerPrefs through one setter per key. Other scripts read these keys back later;
 * for example, LevelTimer reads LevelClockSpeed. Each setter writes its argument under a fixed
 * key: the first call creates the key, and later calls rewrite it only when the stored value
 * differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelValues : MonoBehaviour
{
	public Text currentRound;
	public Text noviceProgress;
	public Text amateurProgress;
	public Text semiProgress;
	public Text proProgress;
	public Text championProgress;
	public GameObject simon;
	public GameObject simonOutline;

	void Start ()
	{
		// Keys that were never saved read as 0, so each label shows "0" on first launch.
		currentRound.text = PlayerPrefs.GetInt ("CurrentRound").ToString ();
		noviceProgress.text = PlayerPrefs.GetInt ("NoviceProgress").ToString ();
		amateurProgress.text = PlayerPrefs.GetInt ("AmateurProgress").ToString ();
		semiProgress.text = PlayerPrefs.GetInt ("SemiProgress").ToString ();
		proProgress.text = PlayerPrefs.GetInt ("ProProgress").ToString ();
		championProgress.text = PlayerPrefs.GetInt ("ChampionProgress").ToString ();
	}

	/// <summary>
	/// After this returns, FirstOpen holds firstOpen whether or not the key existed before; every
	/// setter below repeats the same pattern.
	/// </summary>
	public void SetMenuOpen (int firstOpen)
	{		
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("FirstOpen")) {
			PlayerPrefs.SetInt ("FirstOpen", firstOpen);
		}
		// On a first call the key was just written above, so this comparison is equal and the
		// method returns without a second write.
		if (firstOpen != PlayerPrefs.GetInt ("FirstOpen")) {
			PlayerPrefs.SetInt ("FirstOpen", firstOpen);
		} else {
			return;
		}
	}

	public void SetCurrentStage (string selectedStage)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("CurrentStage")) {
			PlayerPrefs.SetString ("CurrentStage", selectedStage);
		}

		// The comparison is by string value, so passing the same stage name again skips the write.
		if (selectedStage != PlayerPrefs.GetString ("CurrentStage")) {
			PlayerPrefs.SetString ("CurrentStage", selectedStage);
		} else {
			return;
		}
	}

	public void SetCurrentRound (int selectedRound)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("CurrentRound")) {
			PlayerPrefs.SetInt ("CurrentRound", selectedRound);
		}
		if (selectedRound != PlayerPrefs.GetInt ("CurrentRound")) {
			PlayerPrefs.SetInt ("CurrentRound", selectedRound);
		} else {
			return;
		}
	}

	public void SetHitValue (int hitValue)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("HitValue")) {
			PlayerPrefs.SetInt ("HitValue", hitValue);
		}
		if (hitValue != PlayerPrefs.GetInt ("HitValue")) {
			PlayerPrefs.SetInt ("HitValue", hitValue);
		} else {
			return;
		}
	}

	/// <summary>
	/// Like HitValue, this only stores the number; nothing in this class reads it back.
	/// </summary>
	public void SetWinValue (int winValue)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("WinValue")) {
			PlayerPrefs.SetInt ("WinValue", winValue);
		}
		if (winValue != PlayerPrefs.GetInt ("WinValue")) {
			PlayerPrefs.SetInt ("WinValue", winValue);
		} else {
			return;
		}
	}

	public void SetPunchDelay (float punchDelay)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("PunchDelay")) {
			PlayerPrefs.SetFloat ("PunchDelay", punchDelay);
		}
		// Float keys use exact equality, so any difference, however small, triggers a rewrite.
		if (punchDelay != PlayerPrefs.GetFloat ("PunchDelay")) {
			PlayerPrefs.SetFloat ("PunchDelay", punchDelay);
		} else {
			return;
		}
	}

	public void SetIdleDelay (float idleDelay)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("IdleDelay")) {
			PlayerPrefs.SetFloat ("IdleDelay", idleDelay);
		}
		if (idleDelay != PlayerPrefs.GetFloat ("IdleDelay")) {
			PlayerPrefs.SetFloat ("IdleDelay", idleDelay);
		} else {
			return;
		}
	}

	public void SetPopupDelay (float popupDelay)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("PopupDelay")) {
			PlayerPrefs.SetFloat ("PopupDelay", popupDelay);
		}
		if (popupDelay != PlayerPrefs.GetFloat ("PopupDelay")) {
			PlayerPrefs.SetFloat ("PopupDelay", popupDelay);
		} else {
			return;
		}
	}

	public void SetComboClockSpeed (float comboClockSpeed)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("ComboClockSpeed")) {
			PlayerPrefs.SetFloat ("ComboClockSpeed", comboClockSpeed);
		}
		if (comboClockSpeed != PlayerPrefs.GetFloat ("ComboClockSpeed")) {
			PlayerPrefs.SetFloat ("ComboClockSpeed", comboClockSpeed);
		} else {
			return;
		}
	}

	/// <summary>
	/// The value is stored as given, with no range check, so zero or negative values are saved
	/// unchanged.
	/// </summary>
	public void SetComboTimeStart (float comboTimeStart)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("ComboTimeStart")) {
			PlayerPrefs.SetFloat ("ComboTimeStart", comboTimeStart);
		}
		if (comboTimeStart != PlayerPrefs.GetFloat ("ComboTimeStart")) {
			PlayerPrefs.SetFloat ("ComboTimeStart", comboTimeStart);
		} else {
			return;
		}
	}

	/// <summary>
	/// LevelTimer reads this key in its Start, so the key must be set before that Start runs for
	/// the value to apply in that scene.
	/// </summary>
	public void SetLevelClockSpeed (float levelClockSpeed)
	{
		// Check to see if the key exists.
		if ( !PlayerPrefs.HasKey ("LevelClockSpeed")) {
			PlayerPrefs.SetFloat ("LevelClockSpeed", levelClockSpeed);
		}
		if (levelClockSpeed != PlayerPrefs.GetFloat ("LevelClockSpeed")) {
			PlayerPrefs.SetFloat ("LevelClockSpeed", levelClockSpeed);
		} else {
			return;
		}
	}
}

/*
 * Shows ad or no-ad controls depending on the saved PaidApp flag, swaps them when RemoveAds is
 * called, and clears all saved preferences when DeletePrefs is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaymentManager : MonoBehaviour
{

	public GameObject removeAds;
	public GameObject thanksForSupport;
	public GameObject adContinue;
	public GameObject tapContinue;
	
	void Start()
	{
		// An unsaved PaidApp reads as 0, so a fresh install shows the ad path.
		if (PlayerPrefs.GetInt("PaidApp") == 0)
		{
			removeAds.SetActive(true);
			thanksForSupport.SetActive(false);
			adContinue.SetActive(true);
			tapContinue.SetActive(false);
		}
		else
		{
			thanksForSupport.SetActive(true);
			removeAds.SetActive(false);
			adContinue.SetActive(false);
			tapContinue.SetActive(true);
		}
	}


	public void RemoveAds()
	{
		if (PlayerPrefs.HasKey("PaidApp") == false)
		{
			PlayerPrefs.SetInt("PaidApp", 1);
			thanksForSupport.SetActive(true);
			removeAds.SetActive(false);
			adContinue.SetActive(false);
			tapContinue.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("PaidApp", 1);
			thanksForSupport.SetActive(true);
			removeAds.SetActive(false);
			adContinue.SetActive(false);
			tapContinue.SetActive(true);
		}
	}

	public void DeletePrefs()
	{
		// DeleteAll also removes the mute, score and level keys; adContinue and tapContinue keep
		// their current state until the next Start.
		PlayerPrefs.DeleteAll();
		removeAds.SetActive(true);
		thanksForSupport.SetActive(false);
	}
}

using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Free continues per day and the ads of the free build. GameManager counts a loss down from
/// failCount and shows an ad; PhaseManager moves the banner in and out.
/// </summary>
public class UnityAdManager : MonoBehaviour
{
    //Banner - its Animator takes AdForward and AdReverse
    public GameObject bannerAd;
    //Continues given each new day
    public int dailyContinues = 3;
    [HideInInspector] public int failCount;
    public Text failDisplay;

    //Check if continue panel should show - a new day refills the continues, none left skips it
    public void DailyCheck()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");

        if (PlayerPrefs.GetString("FailDate") != today)
        {
            PlayerPrefs.SetString("FailDate", today);
            failCount = dailyContinues;
            PlayerPrefs.SetInt("FailCount", failCount);
        }
        else
        {
            failCount = PlayerPrefs.GetInt("FailCount");
        }

        failDisplay.text = failCount.ToString();

        //No continues left - a loss goes straight to the restart panel
        if (failCount <= 0)
        {
            FindObjectOfType<GameManager>().failValue = 1;
        }
    }

    public void ShowAd()
    {
        Advertisement.Show();
    }
}

/*
 * Rebuilds a menu's unlock and star display from PlayerPrefs whenever the component starts. Start
 * first disables every level button and hides every star object. It then reads saved integers to
 * enable career group buttons, enable a leading run of level buttons in each of five tiers, and
 * show up to three stars per level. Last, MenuDisplay shows one panel chosen by a saved string.
 * The clear has to come first because the unlock and star passes only ever switch things on and
 * never disable a button or hide a star.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Inspector fields are grouped by tier. Each tier has one group button, one campaign panel, one
/// level-button array, and five star arrays, one for each level.
/// </summary>
public class ProgressManager : MonoBehaviour
{
    

    [Header("Top Level Groups")]
    public Button noviceGroup, amateurGroup, semiGroup, proGroup, championGroup;
    [Header("Top Campaign Groups")]
    public GameObject homeScreen, noviceCampaign, amateurCampaign, semiCampaign, proCampaign, championCampaign;
    [Header("Individual level Groups")]
    public Button[] noviceLevels;
    /// <summary>
    /// The same five-button minimum applies here, because AmateurProgress, SemiProgress,
    /// ProProgress and ChampionProgress each index [0] to [4].
    /// </summary>
    public Button[] amateurLevels, semiLevels, proLevels, championLevels;
    [Header("Level Stars!")]
    [Header("Novice Stars")]
    public GameObject[] noviceStars1;
    /// <summary>
    /// Star arrays for novice levels two to five, driven by NoviceScore1 to NoviceScore4.
    /// </summary>
    public GameObject[] noviceStars2, noviceStars3, noviceStars4, noviceStars5;
    [Header("Amature Stars")]
    public GameObject[] amateurStars1;
    public GameObject[] amateurStars2, amateurStars3, amateurStars4, amateurStars5;
    [Header("Semi Stars")]
    public GameObject[] semiStars1;
    public GameObject[] semiStars2, semiStars3, semiStars4, semiStars5;
    [Header("Pro Stars")]
    public GameObject[] proStars1;
    public GameObject[] proStars2, proStars3, proStars4, proStars5;
    [Header("Champion Stars")]
    public GameObject[] championStars1;
    public GameObject[] championStars2, championStars3, championStars4, championStars5;

    /// <summary>
    /// Filled in Start with the first LevelValues found in the loaded scene, or null if there is
    /// none.
    /// </summary>
    LevelValues levelValues;

    /// <summary>
    /// Instance field that starts true, so the first Start call on each new instance takes the
    /// clearing branch. A freshly created instance, as after a scene reload, starts true again.
    /// </summary>
    bool firstOpen = true;


    /// <summary>
    /// Start is public, so other code or a UI event can also call it to refresh the display. Every
    /// call reruns all the unlock, star and menu passes.
    /// </summary>
    public void Start()
    {
        // The clear has to run before the passes below, which only set interactable to true or
        // call SetActive(true). Without it, buttons and stars left on in the scene would stay on
        // whatever the saved values say.
        if (firstOpen)
        {
            Debug.Log("First Start!");
            ClearStageProgress();
            ClearRoundProgress();
            // Set after clearing, so a second Start call on the same instance skips the reset and
            // only adds to what is already enabled and shown.
            firstOpen = false;
        }

        
        levelValues = FindObjectOfType<LevelValues>();

        // CareerProgress reads GameProgress, StageProgress reads one progress key per tier, and
        // RoundProgress reads five score keys per tier. PlayerPrefs.GetInt returns 0 for any key
        // that was never saved.
        CareerProgress();
        StageProgress();
        RoundProgress();

        // Runs after the unlock passes, so the chosen panel appears with its buttons and stars
        // already set.
        MenuDisplay();
    }

    /// <summary>
    /// Activates only the panel that matches the saved CurrentStage string and deactivates the
    /// other five. For example, "Semi" shows semiCampaign and hides homeScreen and the four other
    /// campaign panels. The match is exact and case-sensitive.
    /// </summary>
    private void MenuDisplay()
    {
        // A missing key reads as an empty string. Like any unlisted value, it falls to default and
        // leaves every panel as the scene set it.
        switch (PlayerPrefs.GetString("CurrentStage"))
        {
            // "Arcade" selects homeScreen rather than a campaign panel.
            case "Arcade":
                homeScreen.SetActive(true);
                noviceCampaign.SetActive(false);
                amateurCampaign.SetActive(false);
                semiCampaign.SetActive(false);
                proCampaign.SetActive(false);
                championCampaign.SetActive(false);
                break;

            // Each campaign case turns its own panel on and turns off the home screen and the
            // other four panels, so a change of stage never leaves two panels active.
            case "Novice":
                homeScreen.SetActive(false);
                noviceCampaign.SetActive(true);
                amateurCampaign.SetActive(false);
                semiCampaign.SetActive(false);
                proCampaign.SetActive(false);
                championCampaign.SetActive(false);
                break;

            case "Amateur":
                homeScreen.SetActive(false);
                noviceCampaign.SetActive(false);
                amateurCampaign.SetActive(true);
                semiCampaign.SetActive(false);
                proCampaign.SetActive(false);
                championCampaign.SetActive(false);
                break;

            case "Semi":
                homeScreen.SetActive(false);
                noviceCampaign.SetActive(false);
                amateurCampaign.SetActive(false);
                semiCampaign.SetActive(true);
                proCampaign.SetActive(false);
                championCampaign.SetActive(false);
                break;

            case "Pro":
                homeScreen.SetActive(false);
                noviceCampaign.SetActive(false);
                amateurCampaign.SetActive(false);
                semiCampaign.SetActive(false);
                proCampaign.SetActive(true);
                championCampaign.SetActive(false);
                break;

            case "Champion":
                homeScreen.SetActive(false);
                noviceCampaign.SetActive(false);
                amateurCampaign.SetActive(false);
                semiCampaign.SetActive(false);
                proCampaign.SetActive(false);
                championCampaign.SetActive(true);
                break;

            default:
                break;
        }
        
        
    }


    

    /// <summary>
    /// Enables tier group buttons cumulatively: a GameProgress of n enables the first n+1 tiers in
    /// the order novice, amateur, semi, pro, champion. For example, 2 enables novice, amateur and
    /// semi and leaves pro and champion untouched. Nothing here disables a group, so lowering the
    /// saved value and calling this again does not relock groups already enabled.
    /// </summary>
    public void CareerProgress()
    {
        // A missing key reads 0, so novice is enabled even for a fresh save. Negative values and
        // values above 4 reach default and change nothing.
        switch (PlayerPrefs.GetInt("GameProgress"))
        {
            // Reached both by a saved 0 and by an absent key.
            case 0:
                noviceGroup.interactable = true;
                break;

            case 1:
                noviceGroup.interactable = true;
                amateurGroup.interactable = true;
                break;

            case 2:
                noviceGroup.interactable = true;
                amateurGroup.interactable = true;
                semiGroup.interactable = true;
                break;

            case 3:
                noviceGroup.interactable = true;
                amateurGroup.interactable = true;
                semiGroup.interactable = true;
                proGroup.interactable = true;
                break;

            // 4 is the highest value handled and enables all five groups.
            case 4:
                noviceGroup.interactable = true;
                amateurGroup.interactable = true;
                semiGroup.interactable = true;
                proGroup.interactable = true;
                championGroup.interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs the five per-tier unlock methods. Each reads its own key, so tiers unlock independently
    /// of each other and of GameProgress.
    /// </summary>
    public void StageProgress()
    {
        // If a tier's level array is too short for its saved value, the index throws and the tiers
        // after it are skipped. Because Start calls this method, the star and menu passes after it
        // are skipped too.
        NoviceProgress();
        AmateurProgress();
        SemiProgress();
        ProProgress();
        ChampionProgress();       
    }

    //---------Clear all stage progress----------//

    public void ClearStageProgress()
    {
        // Disables every level button in all five arrays. Unlike the progress methods, these loops
        // work with arrays of any length, including empty ones.
        foreach (Button noviceLevel in noviceLevels)
        {
            noviceLevel.interactable = false;
        }

        foreach (Button amateurLevel in amateurLevels)
        {
            amateurLevel.interactable = false;
        }

        foreach (Button semiLevel in semiLevels)
        {
            semiLevel.interactable = false;
        }

        foreach (Button proLevel in proLevels)
        {
            proLevel.interactable = false;
        }

        foreach (Button championLevel in championLevels)
        {
            championLevel.interactable = false;
        }
    }

    //---------unlock individual stage levels----------//

    public void NoviceProgress()
    {
        // A NoviceProgress value of n enables buttons [0] through [n]. For example, 3 enables
        // noviceLevels[0] to [3] and leaves [4] as ClearStageProgress left it. A missing key gives
        // 0, so the first level is interactable, and values outside 0 to 4 enable nothing.
        switch (PlayerPrefs.GetInt("NoviceProgress"))
        {
            case 0:
                noviceLevels[0].interactable = true;
                break;

            case 1:
                noviceLevels[0].interactable = true;
                noviceLevels[1].interactable = true;
                break;

            case 2:
                noviceLevels[0].interactable = true;
                noviceLevels[1].interactable = true;
                noviceLevels[2].interactable = true;
                break;

            case 3:
                noviceLevels[0].interactable = true;
                noviceLevels[1].interactable = true;
                noviceLevels[2].interactable = true;
                noviceLevels[3].interactable = true;
                break;

            // The top case enables all five buttons, the most any novice value can unlock.
            case 4:
                noviceLevels[0].interactable = true;
                noviceLevels[1].interactable = true;
                noviceLevels[2].interactable = true;
                noviceLevels[3].interactable = true;
                noviceLevels[4].interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Follows the same rule as NoviceProgress using the AmateurProgress key: a saved value of n
    /// unlocks amateurLevels[0] to [n].
    /// </summary>
    public void AmateurProgress()
    {
        // A value of 1 enables [0] and [1]. A value of 5 or more falls to default, so after the
        // clear all five amateur buttons stay disabled.
        switch (PlayerPrefs.GetInt("AmateurProgress"))
        {
            case 0:
                amateurLevels[0].interactable = true;
                break;

            case 1:
                amateurLevels[0].interactable = true;
                amateurLevels[1].interactable = true;
                break;

            case 2:
                amateurLevels[0].interactable = true;
                amateurLevels[1].interactable = true;
                amateurLevels[2].interactable = true;
                break;

            case 3:
                amateurLevels[0].interactable = true;
                amateurLevels[1].interactable = true;
                amateurLevels[2].interactable = true;
                amateurLevels[3].interactable = true;
                break;

            case 4:
                amateurLevels[0].interactable = true;
                amateurLevels[1].interactable = true;
                amateurLevels[2].interactable = true;
                amateurLevels[3].interactable = true;
                amateurLevels[4].interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Reads SemiProgress independently of GameProgress, so semiLevels[0] can be interactable while
    /// the semi group button stays non-interactable.
    /// </summary>
    public void SemiProgress()
    {
        switch (PlayerPrefs.GetInt("SemiProgress"))
        {
            case 0:
                semiLevels[0].interactable = true;
                break;

            case 1:
                semiLevels[0].interactable = true;
                semiLevels[1].interactable = true;
                break;

            case 2:
                semiLevels[0].interactable = true;
                semiLevels[1].interactable = true;
                semiLevels[2].interactable = true;
                break;

            case 3:
                semiLevels[0].interactable = true;
                semiLevels[1].interactable = true;
                semiLevels[2].interactable = true;
                semiLevels[3].interactable = true;
                break;

            case 4:
                semiLevels[0].interactable = true;
                semiLevels[1].interactable = true;
                semiLevels[2].interactable = true;
                semiLevels[3].interactable = true;
                semiLevels[4].interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Cumulative unlock of proLevels keyed on ProProgress. Case 4 needs proLevels to have five
    /// entries.
    /// </summary>
    public void ProProgress()
    {
        switch (PlayerPrefs.GetInt("ProProgress"))
        {
            case 0:
                proLevels[0].interactable = true;
                break;

            case 1:
                proLevels[0].interactable = true;
                proLevels[1].interactable = true;
                break;

            case 2:
                proLevels[0].interactable = true;
                proLevels[1].interactable = true;
                proLevels[2].interactable = true;
                break;

            case 3:
                proLevels[0].interactable = true;
                proLevels[1].interactable = true;
                proLevels[2].interactable = true;
                proLevels[3].interactable = true;
                break;

            case 4:
                proLevels[0].interactable = true;
                proLevels[1].interactable = true;
                proLevels[2].interactable = true;
                proLevels[3].interactable = true;
                proLevels[4].interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A ChampionProgress of 0 still enables championLevels[0], so the first champion level is
    /// interactable even with no saved data.
    /// </summary>
    public void ChampionProgress()
    {
        switch (PlayerPrefs.GetInt("ChampionProgress"))
        {
            case 0:
                championLevels[0].interactable = true;
                break;

            case 1:
                championLevels[0].interactable = true;
                championLevels[1].interactable = true;
                break;

            case 2:
                championLevels[0].interactable = true;
                championLevels[1].interactable = true;
                championLevels[2].interactable = true;
                break;

            case 3:
                championLevels[0].interactable = true;
                championLevels[1].interactable = true;
                championLevels[2].interactable = true;
                championLevels[3].interactable = true;
                break;

            case 4:
                championLevels[0].interactable = true;
                championLevels[1].interactable = true;
                championLevels[2].interactable = true;
                championLevels[3].interactable = true;
                championLevels[4].interactable = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shows star objects for all twenty-five levels, five per tier. It relies on
    /// ClearRoundProgress having hidden them first, because it never hides any.
    /// </summary>
    public void RoundProgress()
    {       
        // An exception in one tier's method, such as a star array shorter than three, stops the
        // tiers after it and MenuDisplay as well.
        NoviceStarProgress();
        AmateurStarProgress();
        SemiStarProgress();
        ProStarProgress();
        ChampionStarProgress();
    }

    /// <summary>
    /// Each of the five switches reads one NoviceScore key, 0 to 4, and shows that many stars from
    /// the next-numbered array. For example, NoviceScore2 = 2 shows noviceStars3[0] and [1] and
    /// leaves [2] hidden.
    /// </summary>
    public void NoviceStarProgress()
    {
        // A score of 0, a missing key, or any value outside 1 to 3 reaches default and shows no
        // stars for this level.
        switch (PlayerPrefs.GetInt("NoviceScore0"))
        {
            case 1:
                noviceStars1[0].SetActive(true);
                break;

            case 2:
                noviceStars1[0].SetActive(true);
                noviceStars1[1].SetActive(true);
                break;

            case 3:
                noviceStars1[0].SetActive(true);
                noviceStars1[1].SetActive(true);
                noviceStars1[2].SetActive(true);
                break;

            default:
                break;
        }

        // Key suffix 1 pairs with noviceStars2. This one-step offset between key and array name
        // holds for every tier.
        switch (PlayerPrefs.GetInt("NoviceScore1"))
        {
            case 1:
                noviceStars2[0].SetActive(true);
                break;

            case 2:
                noviceStars2[0].SetActive(true);
                noviceStars2[1].SetActive(true);
                break;

            case 3:
                noviceStars2[0].SetActive(true);
                noviceStars2[1].SetActive(true);
                noviceStars2[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("NoviceScore2"))
        {
            case 1:
                noviceStars3[0].SetActive(true);
                break;

            case 2:
                noviceStars3[0].SetActive(true);
                noviceStars3[1].SetActive(true);
                break;

            case 3:
                noviceStars3[0].SetActive(true);
                noviceStars3[1].SetActive(true);
                noviceStars3[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("NoviceScore3"))
        {
            case 1:
                noviceStars4[0].SetActive(true);
                break;

            case 2:
                noviceStars4[0].SetActive(true);
                noviceStars4[1].SetActive(true);
                break;

            case 3:
                noviceStars4[0].SetActive(true);
                noviceStars4[1].SetActive(true);
                noviceStars4[2].SetActive(true);
                break;

            default:
                break;
        }

        // The last novice switch reads NoviceScore4 and fills noviceStars5.
        switch (PlayerPrefs.GetInt("NoviceScore4"))
        {
            case 1:
                noviceStars5[0].SetActive(true);
                break;

            case 2:
                noviceStars5[0].SetActive(true);
                noviceStars5[1].SetActive(true);
                break;

            case 3:
                noviceStars5[0].SetActive(true);
                noviceStars5[1].SetActive(true);
                noviceStars5[2].SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Applies the same score-to-star rule to amateur levels. For example, AmateurScore3 = 3 shows
    /// all three amateurStars4 objects.
    /// </summary>
    public void AmateurStarProgress()
    {
        switch (PlayerPrefs.GetInt("AmateurScore0"))
        {
            case 1:
                amateurStars1[0].SetActive(true);
                break;

            case 2:
                amateurStars1[0].SetActive(true);
                amateurStars1[1].SetActive(true);
                break;

            case 3:
                amateurStars1[0].SetActive(true);
                amateurStars1[1].SetActive(true);
                amateurStars1[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("AmateurScore1"))
        {
            case 1:
                amateurStars2[0].SetActive(true);
                break;

            case 2:
                amateurStars2[0].SetActive(true);
                amateurStars2[1].SetActive(true);
                break;

            case 3:
                amateurStars2[0].SetActive(true);
                amateurStars2[1].SetActive(true);
                amateurStars2[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("AmateurScore2"))
        {
            case 1:
                amateurStars3[0].SetActive(true);
                break;

            case 2:
                amateurStars3[0].SetActive(true);
                amateurStars3[1].SetActive(true);
                break;

            case 3:
                amateurStars3[0].SetActive(true);
                amateurStars3[1].SetActive(true);
                amateurStars3[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("AmateurScore3"))
        {
            case 1:
                amateurStars4[0].SetActive(true);
                break;

            case 2:
                amateurStars4[0].SetActive(true);
                amateurStars4[1].SetActive(true);
                break;

            case 3:
                amateurStars4[0].SetActive(true);
                amateurStars4[1].SetActive(true);
                amateurStars4[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("AmateurScore4"))
        {
            case 1:
                amateurStars5[0].SetActive(true);
                break;

            case 2:
                amateurStars5[0].SetActive(true);
                amateurStars5[1].SetActive(true);
                break;

            case 3:
                amateurStars5[0].SetActive(true);
                amateurStars5[1].SetActive(true);
                amateurStars5[2].SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// SemiScore0 to SemiScore4 drive semiStars1 to semiStars5, and each shows its first stars up
    /// to the saved score.
    /// </summary>
    public void SemiStarProgress()
    {
        switch (PlayerPrefs.GetInt("SemiScore0"))
        {
            case 1:
                semiStars1[0].SetActive(true);
                break;

            case 2:
                semiStars1[0].SetActive(true);
                semiStars1[1].SetActive(true);
                break;

            case 3:
                semiStars1[0].SetActive(true);
                semiStars1[1].SetActive(true);
                semiStars1[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("SemiScore1"))
        {
            case 1:
                semiStars2[0].SetActive(true);
                break;

            case 2:
                semiStars2[0].SetActive(true);
                semiStars2[1].SetActive(true);
                break;

            case 3:
                semiStars2[0].SetActive(true);
                semiStars2[1].SetActive(true);
                semiStars2[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("SemiScore2"))
        {
            case 1:
                semiStars3[0].SetActive(true);
                break;

            case 2:
                semiStars3[0].SetActive(true);
                semiStars3[1].SetActive(true);
                break;

            case 3:
                semiStars3[0].SetActive(true);
                semiStars3[1].SetActive(true);
                semiStars3[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("SemiScore3"))
        {
            case 1:
                semiStars4[0].SetActive(true);
                break;

            case 2:
                semiStars4[0].SetActive(true);
                semiStars4[1].SetActive(true);
                break;

            case 3:
                semiStars4[0].SetActive(true);
                semiStars4[1].SetActive(true);
                semiStars4[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("SemiScore4"))
        {
            case 1:
                semiStars5[0].SetActive(true);
                break;

            case 2:
                semiStars5[0].SetActive(true);
                semiStars5[1].SetActive(true);
                break;

            case 3:
                semiStars5[0].SetActive(true);
                semiStars5[1].SetActive(true);
                semiStars5[2].SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A score of 1 shows only [0] of the matching proStars array. Stars light in index order, so a
    /// lower star is never hidden while a higher one shows.
    /// </summary>
    public void ProStarProgress()
    {
        switch (PlayerPrefs.GetInt("ProScore0"))
        {
            case 1:
                proStars1[0].SetActive(true);
                break;

            case 2:
                proStars1[0].SetActive(true);
                proStars1[1].SetActive(true);
                break;

            case 3:
                proStars1[0].SetActive(true);
                proStars1[1].SetActive(true);
                proStars1[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ProScore1"))
        {
            case 1:
                proStars2[0].SetActive(true);
                break;

            case 2:
                proStars2[0].SetActive(true);
                proStars2[1].SetActive(true);
                break;

            case 3:
                proStars2[0].SetActive(true);
                proStars2[1].SetActive(true);
                proStars2[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ProScore2"))
        {
            case 1:
                proStars3[0].SetActive(true);
                break;

            case 2:
                proStars3[0].SetActive(true);
                proStars3[1].SetActive(true);
                break;

            case 3:
                proStars3[0].SetActive(true);
                proStars3[1].SetActive(true);
                proStars3[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ProScore3"))
        {
            case 1:
                proStars4[0].SetActive(true);
                break;

            case 2:
                proStars4[0].SetActive(true);
                proStars4[1].SetActive(true);
                break;

            case 3:
                proStars4[0].SetActive(true);
                proStars4[1].SetActive(true);
                proStars4[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ProScore4"))
        {
            case 1:
                proStars5[0].SetActive(true);
                break;

            case 2:
                proStars5[0].SetActive(true);
                proStars5[1].SetActive(true);
                break;

            case 3:
                proStars5[0].SetActive(true);
                proStars5[1].SetActive(true);
                proStars5[2].SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ChampionScore values above 3 fall to default, so a stored 4 shows no stars rather than
    /// three.
    /// </summary>
    public void ChampionStarProgress()
    {
        switch (PlayerPrefs.GetInt("ChampionScore0"))
        {
            case 1:
                championStars1[0].SetActive(true);
                break;

            case 2:
                championStars1[0].SetActive(true);
                championStars1[1].SetActive(true);
                break;

            case 3:
                championStars1[0].SetActive(true);
                championStars1[1].SetActive(true);
                championStars1[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ChampionScore1"))
        {
            case 1:
                championStars2[0].SetActive(true);
                break;

            case 2:
                championStars2[0].SetActive(true);
                championStars2[1].SetActive(true);
                break;

            case 3:
                championStars2[0].SetActive(true);
                championStars2[1].SetActive(true);
                championStars2[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ChampionScore2"))
        {
            case 1:
                championStars3[0].SetActive(true);
                break;

            case 2:
                championStars3[0].SetActive(true);
                championStars3[1].SetActive(true);
                break;

            case 3:
                championStars3[0].SetActive(true);
                championStars3[1].SetActive(true);
                championStars3[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ChampionScore3"))
        {
            case 1:
                championStars4[0].SetActive(true);
                break;

            case 2:
                championStars4[0].SetActive(true);
                championStars4[1].SetActive(true);
                break;

            case 3:
                championStars4[0].SetActive(true);
                championStars4[1].SetActive(true);
                championStars4[2].SetActive(true);
                break;

            default:
                break;
        }

        switch (PlayerPrefs.GetInt("ChampionScore4"))
        {
            case 1:
                championStars5[0].SetActive(true);
                break;

            case 2:
                championStars5[0].SetActive(true);
                championStars5[1].SetActive(true);
                break;

            case 3:
                championStars5[0].SetActive(true);
                championStars5[1].SetActive(true);
                championStars5[2].SetActive(true);
                break;

            default:
                break;
        }
    }
       
    //---------Clear all Round/Time progress----------//

    public void ClearRoundProgress()
    {
        // Hides every star object in all twenty-five arrays, whatever their length, restoring the
        // all-hidden baseline that the star passes build on.
        foreach (GameObject noviceStar in noviceStars1)
        {
            noviceStar.SetActive(false);
        }

        foreach (GameObject noviceStar in noviceStars2)
        {
            noviceStar.SetActive(false);
        }

        foreach (GameObject noviceStar in noviceStars3)
        {
            noviceStar.SetActive(false);
        }

        foreach (GameObject noviceStar in noviceStars4)
        {
            noviceStar.SetActive(false);
        }

        foreach (GameObject noviceStar in noviceStars5)
        {
            noviceStar.SetActive(false);
        }

        foreach (GameObject amateurStar in amateurStars1)
        {
            amateurStar.SetActive(false);
        }

        foreach (GameObject amateurStar in amateurStars2)
        {
            amateurStar.SetActive(false);
        }

        foreach (GameObject amateurStar in amateurStars3)
        {
            amateurStar.SetActive(false);
        }

        foreach (GameObject amateurStar in amateurStars4)
        {
            amateurStar.SetActive(false);
        }

        foreach (GameObject amateurStar in amateurStars5)
        {
            amateurStar.SetActive(false);
        }

        // Semi arrays are cleared in order 1 to 5, matching SemiScore0 to SemiScore4.
        foreach (GameObject semiStar in semiStars1)
        {
            semiStar.SetActive(false);
        }

        foreach (GameObject semiStar in semiStars2)
        {
            semiStar.SetActive(false);
        }

        foreach (GameObject semiStar in semiStars3)
        {
            semiStar.SetActive(false);
        }

        foreach (GameObject semiStar in semiStars4)
        {
            semiStar.SetActive(false);
        }

        foreach (GameObject semiStar in semiStars5)
        {
            semiStar.SetActive(false);
        }

        foreach (GameObject proStar in proStars1)
        {
            proStar.SetActive(false);
        }

        foreach (GameObject proStar in proStars2)
        {
            proStar.SetActive(false);
        }

        foreach (GameObject proStar in proStars3)
        {
            proStar.SetActive(false);
        }

        foreach (GameObject proStar in proStars4)
        {
            proStar.SetActive(false);
        }

        foreach (GameObject proStar in proStars5)
        {
            proStar.SetActive(false);
        }

        foreach (GameObject championStar in championStars1)
        {
            championStar.SetActive(false);
        }

        foreach (GameObject championStar in championStars2)
        {
            championStar.SetActive(false);
        }

        foreach (GameObject championStar in championStars3)
        {
            championStar.SetActive(false);
        }

        foreach (GameObject championStar in championStars4)
        {
            championStar.SetActive(false);
        }

        // Champion arrays are cleared last. The order of these loops has no effect on the result,
        // since each only sets objects inactive.
        foreach (GameObject championStar in championStars5)
        {
            championStar.SetActive(false);
        }
    }
}

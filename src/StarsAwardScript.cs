/*
 * Runs the end-of-level results screen. Each time the object is enabled, a coroutine reads the
 * shared DataCtrl.instance.data record and picks the block for whichLevelToCheckForStars. For each
 * of three criteria it either activates a colored star and sets its flag in arZvaigzduteUzdirbta,
 * or shows the matching black star, pausing 0.6 s of real time between checks. After the third
 * star it calls CheckForCrown, then counts the level as fully completed once if all three star
 * flags and the crown flag are true. Finally it calls UIScript.Instance.UnlockEpicnessAchievements
 * and BringUPOtherUI, which fills the stats texts, shows the two side panels and enables the
 * buttons; nothing here resets a flag, so anything earned earlier stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All Inspector references must be assigned: every run touches karuna and both side panels. Each
/// block for levels 1 to 12 activates, for every slot, either the colored or the black star object.
/// </summary>
public class StarsAwardScript : MonoBehaviour
{
    /// <summary>
    /// Colored stars for criteria that were met, each paired by position with an animator below.
    /// </summary>
    public GameObject firstStar;
    public GameObject secondStar;
    public GameObject thirdStar;
    /// <summary>
    /// Crown object, activated by CheckForStars before any level check, so it shows even when the
    /// level number matches no block.
    /// </summary>
    public GameObject karuna;

    /// <summary>
    /// Each star animator, colored or black, receives the same integer parameter Zvaigzdute set to
    /// 1, so every star controller is driven by that one name.
    /// </summary>
    public Animator firstStarAnimator;
    public Animator secondStarAnimator;
    public Animator thirdStarAnimator;
    public Animator karunaAnimator;

    /// <summary>
    /// Black stars take the same three slots for missed criteria; in a given run a slot never
    /// activates both its colored and its black object.
    /// </summary>
    public GameObject blackStar1;
    public GameObject blackStar2;
    public GameObject blackStar3;
    /// <summary>
    /// Side panels shown by BringUPOtherUI only after the star sequence ends.
    /// </summary>
    public GameObject UIisKaires;
    public GameObject UIisDesines;

    /// <summary>
    /// UIisKairesDesinen later gets judam 1 and UIisDesinesKairen gets judam 2, while the black
    /// star animators get Zvaigzdute 1 like the colored ones.
    /// </summary>
    public Animator blackStar1Animator;
    public Animator blackStar2Animator;
    public Animator blackStar3Animator;
    public Animator UIisKairesDesinen;
    public Animator UIisDesinesKairen;

    /// <summary>
    /// These texts are written only in BringUPOtherUI, so until the reveal finishes they keep
    /// whatever they showed before.
    /// </summary>
    public Text tapsMade;
    public Text catDollarsCollected;
    public Text livesLost;
    public Text timePassed;
    public Text powerUpsUsed;                               //state UI txt bus atnaujintas tada su visais reikalingais statsais panaudojus BringUPOtherUI() f-ija
    public Text extraCatDollarstxt;

    /// <summary>
    /// Completion time in whole seconds, rebuilt from the timer at the start of each run and
    /// compared against per-level limits between 270 and 330.
    /// </summary>
    float timeForCompletion;
    /// <summary>
    /// Tint for the crown image when the crown is not earned and hard mode is off; it is private
    /// but serialized, so it is set in the Inspector.
    /// </summary>
    [SerializeField] Color colorToTurnTo;

    /// <summary>
    /// These buttons become interactable only at the end of BringUPOtherUI, and restart stays
    /// disabled for level 13.
    /// </summary>
    public Button btnRestart;
    public Button btnLeaderboard;
    public Button btnExit;
    public Button btnDoubleCatDollars;
    /// <summary>
    /// Seconds between star reveals. Every level block waits twice, so the reveal takes about 1.2
    /// seconds of real time before the stats appear.
    /// </summary>
    float waitTimeBetweenCheckingForStars = .6f;


    /// <summary>
    /// Every enable reruns the whole check against the current data. Deactivating the GameObject
    /// stops the coroutine midway, and any stars, flags and stats not yet reached are then not
    /// applied.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(CheckForStars());
    }

    /// <summary>
    /// Grades the level in whichLevelToCheckForStars. The blocks are separate if statements on the
    /// same value, so one block runs per pass unless other code changes that value during the
    /// waits. A value outside 1 to 13 runs no block and goes straight to the achievements call and
    /// the stats UI. Flags are only ever set true here, so a star earned on an earlier run stays
    /// earned even when this run shows the black star.
    /// </summary>
    IEnumerator CheckForStars()
    {
        // Example: timerisMinutes 4 and timerisSekundes 25 give 4 * 60 + 25 = 265, which is within
        // level 2's 270 limit.
        timeForCompletion = DataCtrl.instance.data.timerisSekundes + DataCtrl.instance.data.timerisMinutes * 60;
        
        // Activated unconditionally so the crown is visible before CheckForCrown decides its
        // color.
        karuna.SetActive(true);

        // Level 1 flags use indices 0 to 2. In general, level n uses 3(n-1), 3(n-1)+1 and 3(n-1)+2
        // in arZvaigzduteUzdirbta, and index n-1 in arKarunaUzdirbta and
        // arJauGavoAchievementUzPilanLygosBaigima.
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 1)              //ledo pramogu centras
        {
            // First star allows at most 5 lives lost; exactly 5 still earns it.
            if (DataCtrl.instance.data.livesLostOnLevel <= 5)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[0] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
     
            // WaitForSecondsRealtime ignores Time.timeScale, so the reveal keeps its pace even if
            // the game is paused at this screen.
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Second star needs 58 or more cat dollars collected this level.
            if (DataCtrl.instance.data.catDollarsTotalThisLevel >= 58)   
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[1] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);     //trecia zvaigzdute tiesiog tole momente isskambes, kup, parasom "Level completed!"

            // Level 1's third slot has no condition, so flag index 2 is set on every run and full
            // completion rests on the first two stars and the crown.
            thirdStar.SetActive(true);                      
            thirdStarAnimator.SetInteger("Zvaigzdute", 1);
            DataCtrl.instance.data.arZvaigzduteUzdirbta[2] = true;

            // CheckForCrown runs before the full-completion test, so a crown flag it sets on this
            // run counts in the same pass.
            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            // The level's arJauGavoAchievementUzPilanLygosBaigima flag is set together with the
            // increment, so howManyLevelsFullyCompleted rises once per level. Example: flags 0, 1
            // and 2 plus crown 0 all true on a first qualifying run add one; a later run adds
            // nothing.
            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[0] && DataCtrl.instance.data.arZvaigzduteUzdirbta[1] && DataCtrl.instance.data.arZvaigzduteUzdirbta[2] && DataCtrl.instance.data.arKarunaUzdirbta[0] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[0])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[0] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 2)              //makaku nuotykiai
        {
            // Level 2 first star needs gotHitByLaser to be false.
            if (!DataCtrl.instance.data.gotHitByLaser)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[3] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
        
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // 270 seconds is 4:30. Levels 4 and 9 use 300, levels 6 and 11 use 285, level 7 uses
            // 315 and level 12 uses 330.
            if (timeForCompletion <= 270)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[4] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Third star needs 200 taps or fewer.
            if (DataCtrl.instance.data.tapsCount <= 200)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[5] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[3] && DataCtrl.instance.data.arZvaigzduteUzdirbta[4] && DataCtrl.instance.data.arZvaigzduteUzdirbta[5] && DataCtrl.instance.data.arKarunaUzdirbta[1] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[1])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[1] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 3)              //kaires puses monstras
        {
            // Level 3 bases its first star on didYouReachTheBoss and its third on
            // didYouDefeatTheBoss.
            if (DataCtrl.instance.data.didYouReachTheBoss)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[6] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
      
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.howManyPowerUpsWereUsed >= 0)            //update: visiem lygiam bus 0 ir 1 zvaigzde tai gl nebeskaiciavom ju jau
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[7] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.didYouDefeatTheBoss)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[8] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[6] && DataCtrl.instance.data.arZvaigzduteUzdirbta[7] && DataCtrl.instance.data.arZvaigzduteUzdirbta[8] && DataCtrl.instance.data.arKarunaUzdirbta[2] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[2])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[2] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 4)              //laiko kalejimas
        {
            // Level 4 needs 73 or more cat dollars, completion within 300 seconds (5:00) and at
            // most 10 lives lost.
            if (DataCtrl.instance.data.catDollarsTotalThisLevel >= 73)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[9] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
        
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (timeForCompletion <= 300)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[10] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.livesLostOnLevel <= 10)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[11] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[9] && DataCtrl.instance.data.arZvaigzduteUzdirbta[10] && DataCtrl.instance.data.arZvaigzduteUzdirbta[11] && DataCtrl.instance.data.arKarunaUzdirbta[3] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[3])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[3] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 5)              //dviejuojantis bosas
        {
            // Reads the lives count stored when the boss was reached, needing 15 or more; lives
            // lost after that point do not affect this star.
            if (DataCtrl.instance.data.howManyLivesYouHadWhenTheBossWasReached >= 15)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[12] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
        
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Zero or fewer power-ups earns the star, so a single power-up used turns it black.
            if (DataCtrl.instance.data.howManyPowerUpsWereUsed <= 0)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[13] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.didYouDefeatTheBoss)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[14] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[12] && DataCtrl.instance.data.arZvaigzduteUzdirbta[13] && DataCtrl.instance.data.arZvaigzduteUzdirbta[14] && DataCtrl.instance.data.arKarunaUzdirbta[4] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[4])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[4] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 6)              //Laiptai i dievu dangu
        {
            // Level 6 first star needs 74 or more cat dollars.
            if (DataCtrl.instance.data.catDollarsTotalThisLevel >= 74)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[15] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
           
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (timeForCompletion <= 285)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[16] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Any one of zaidejoApranga, zaidejoPriedas or zaidejoSpalva being non-zero earns the
            // third star; only all three at 0 shows the black one.
            if (DataCtrl.instance.data.zaidejoApranga != 0 || DataCtrl.instance.data.zaidejoPriedas != 0 || DataCtrl.instance.data.zaidejoSpalva != 0)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[17] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[15] && DataCtrl.instance.data.arZvaigzduteUzdirbta[16] && DataCtrl.instance.data.arZvaigzduteUzdirbta[17] && DataCtrl.instance.data.arKarunaUzdirbta[5] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[5])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[5] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 7)              //laiko kalejimas 2
        {
            // Level 7 repeats level 2's laser test for its first star, with flag index 18.
            if (!DataCtrl.instance.data.gotHitByLaser)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[18] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
      
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (timeForCompletion <= 315)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[19] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);
            
            // Needs at least three power-ups used, the opposite direction from the power-up tests
            // on levels 5 and 9.
            if (DataCtrl.instance.data.howManyPowerUpsWereUsed >= 3)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[20] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[18] && DataCtrl.instance.data.arZvaigzduteUzdirbta[19] && DataCtrl.instance.data.arZvaigzduteUzdirbta[20] && DataCtrl.instance.data.arKarunaUzdirbta[6] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[6])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[6] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 8)              //platus pasikeitimas
        {
            // At least two of the three values must be non-zero. Example: apranga 2, priedas 0,
            // spalva 1 passes through the second pair; apranga 2 with the other two at 0 fails all
            // three pairs.
            if ((DataCtrl.instance.data.zaidejoApranga != 0 && DataCtrl.instance.data.zaidejoPriedas != 0) || (DataCtrl.instance.data.zaidejoApranga != 0 && DataCtrl.instance.data.zaidejoSpalva != 0) || (DataCtrl.instance.data.zaidejoPriedas != 0 && DataCtrl.instance.data.zaidejoSpalva != 0))
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[21] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
            
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Same 74 cat dollar threshold as level 6, here for the second slot.
            if (DataCtrl.instance.data.catDollarsTotalThisLevel >= 74)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[22] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
            
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.didYouDefeatTheBoss)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[23] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[21] && DataCtrl.instance.data.arZvaigzduteUzdirbta[22] && DataCtrl.instance.data.arZvaigzduteUzdirbta[23] && DataCtrl.instance.data.arKarunaUzdirbta[7] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[7])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[7] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 9)              //sniego prieglauda
        {
            // Level 9 allows up to 250 taps, looser than the 200 on levels 2 and 11.
            if (DataCtrl.instance.data.tapsCount <= 250)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[24] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
    
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // As on level 5, any power-up used loses this star.
            if (DataCtrl.instance.data.howManyPowerUpsWereUsed <= 0)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[25] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
    
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // 300 seconds, so 5:00 exactly still earns the third star.
            if (timeForCompletion <= 300)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[26] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[24] && DataCtrl.instance.data.arZvaigzduteUzdirbta[25] && DataCtrl.instance.data.arZvaigzduteUzdirbta[26] && DataCtrl.instance.data.arKarunaUzdirbta[8] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[8])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[8] = true;
            }
        }       
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 10)             //virsaus sniegas
        {
            if (DataCtrl.instance.data.catDollarsTotalThisLevel >= 83)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[27] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Reads livesAmountAtStart rather than lives lost: 100 or more at the start of the
            // level earns the star.
            if (DataCtrl.instance.data.livesAmountAtStart >= 100)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[28] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (DataCtrl.instance.data.didYouDefeatTheBoss)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[29] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[27] && DataCtrl.instance.data.arZvaigzduteUzdirbta[28] && DataCtrl.instance.data.arZvaigzduteUzdirbta[29] && DataCtrl.instance.data.arKarunaUzdirbta[9] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[9])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[9] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 11)             //LDC ponybox
        {
            // Level 11 first star uses the 200 tap limit, with flag index 30.
            if (DataCtrl.instance.data.tapsCount <= 200)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[30] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
            
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            if (timeForCompletion <= 285)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[31] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
           
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Up to 15 lives lost; level 1 allows 5 and level 4 allows 10.
            if (DataCtrl.instance.data.livesLostOnLevel <= 15)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[32] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[30] && DataCtrl.instance.data.arZvaigzduteUzdirbta[31] && DataCtrl.instance.data.arZvaigzduteUzdirbta[32] && DataCtrl.instance.data.arKarunaUzdirbta[10] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[10])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[10] = true;
            }
        }
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 12)             //troskulio uola
        {
            if (DataCtrl.instance.data.tapsCount <= 250)
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[33] = true;
            }
            else
            {
                blackStar1.SetActive(true);
                blackStar1Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);
            
            // 330 seconds is 5:30, the loosest time limit among the levels.
            if (timeForCompletion <= 330)
            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[34] = true;
            }
            else
            {
                blackStar2.SetActive(true);
                blackStar2Animator.SetInteger("Zvaigzdute", 1);
            }
          
            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            // Third star only when DiedOnThisLevel is false.
            if (DataCtrl.instance.data.DiedOnThisLevel == false)
            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
                DataCtrl.instance.data.arZvaigzduteUzdirbta[35] = true;
            }
            else
            {
                blackStar3.SetActive(true);
                blackStar3Animator.SetInteger("Zvaigzdute", 1);
            }

            CheckForCrown(DataCtrl.instance.data.whichLevelToCheckForStars);

            if (DataCtrl.instance.data.arZvaigzduteUzdirbta[33] && DataCtrl.instance.data.arZvaigzduteUzdirbta[34] && DataCtrl.instance.data.arZvaigzduteUzdirbta[35] && DataCtrl.instance.data.arKarunaUzdirbta[11] && !DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[11])
            {
                DataCtrl.instance.data.howManyLevelsFullyCompleted++;
                DataCtrl.instance.data.arJauGavoAchievementUzPilanLygosBaigima[11] = true;
            }
        }
        // Level 13 has no conditions and no CheckForCrown call. All three colored stars appear, no
        // star flag, crown flag or full-completion counter is touched, and only endlessModeKaruna
        // is set.
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 13)             //antro lygio nesugebejimas :D
        {
            {
                firstStar.SetActive(true);
                firstStarAnimator.SetInteger("Zvaigzdute", 1);
                
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            {
                secondStar.SetActive(true);
                secondStarAnimator.SetInteger("Zvaigzdute", 1);
            }

            yield return new WaitForSecondsRealtime(waitTimeBetweenCheckingForStars);

            {
                thirdStar.SetActive(true);
                thirdStarAnimator.SetInteger("Zvaigzdute", 1);
            }
            // The crown animator is driven directly here because CheckForCrown's level-minus-one
            // indexing is not used for this level; the crown image color is not changed in this
            // branch.
            DataCtrl.instance.data.endlessModeKaruna = true;
            karunaAnimator.SetInteger("IsVirsaus", 3);

        }
        // Runs after this run's stars, crown flag and full-completion counter have been written to
        // the shared data.
        UIScript.Instance.UnlockEpicnessAchievements();
        // Stats and buttons come last, after every reveal wait has finished.
        BringUPOtherUI();
    }

    /// <summary>
    /// Fills the stats from the shared data, shows the panels and enables the buttons. It reads no
    /// star flags, so its output does not depend on which stars were earned.
    /// </summary>
    void BringUPOtherUI()
    {
        tapsMade.text = DataCtrl.instance.data.tapsCount.ToString();
        catDollarsCollected.text = DataCtrl.instance.data.catDollarsTotalThisLevel.ToString();

        // Lives lost is derived from the starting amount, not counted. With
        // calculateTotalLivesLostWithBonus set, a start of startingLivesStoreBonus + 10 is doubled
        // while under 100 and otherwise gets 100 added. Both rules give 200 at exactly 100, so
        // there is no jump at the switch.
        if (DataCtrl.instance.data.calculateTotalLivesLostWithBonus)
        {
            if(DataCtrl.instance.data.startingLivesStoreBonus + 10 < 100)
            {
                // Example: bonus 20 gives (20 + 10) * 2 = 60; with 45 lives left the text shows
                // 15.
                livesLost.text = (((DataCtrl.instance.data.startingLivesStoreBonus + 10) * 2) - DataCtrl.instance.data.lives).ToString();
            }
            else
            {
                // Example: bonus 95 gives 95 + 110 = 205; with 150 lives left the text shows 55. A
                // bonus of 90 already lands here and gives 200.
                livesLost.text = ((DataCtrl.instance.data.startingLivesStoreBonus + 110) - DataCtrl.instance.data.lives).ToString();
            }
            
        }
        else
        {
            // Example: bonus 0 with 7 lives left shows 10 - 7 = 3. The result is not clamped, so
            // ending with more lives than the start shows a negative number.
            livesLost.text = (DataCtrl.instance.data.startingLivesStoreBonus + 10 - DataCtrl.instance.data.lives).ToString();
        }
        
        // The "00" format pads each part to two digits, so 3 minutes 7 seconds shows 03:07; 100
        // minutes or more shows three digits.
        timePassed.text = DataCtrl.instance.data.timerisMinutes.ToString("00") + ":" + DataCtrl.instance.data.timerisSekundes.ToString("00");
        powerUpsUsed.text = DataCtrl.instance.data.howManyPowerUpsWereUsed.ToString();
        // Same total as catDollarsCollected, prefixed with a plus sign.
        extraCatDollarstxt.text = "+" + DataCtrl.instance.data.catDollarsTotalThisLevel.ToString();

        // Both panels are activated together, then UIisKairesDesinen gets judam 1 and
        // UIisDesinesKairen gets judam 2.
        UIisKaires.SetActive(true);
        UIisDesines.SetActive(true);

        UIisKairesDesinen.SetInteger("judam", 1);
        UIisDesinesKairen.SetInteger("judam", 2);

        // Restart is disabled only for level 13. Every other value enables it, including values
        // that matched no star block.
        if(DataCtrl.instance.data.whichLevelToCheckForStars == 13)
        {
            btnRestart.interactable = false;
        }
        else
        {
            btnRestart.interactable = true;
        }

        // The other three buttons are enabled on every run, whatever the level.
        btnLeaderboard.interactable = true;
        btnExit.interactable = true;
        btnDoubleCatDollars.interactable = true;
    }

    /// <summary>
    /// Shows the crown for a level using index whichLevelToCheckFor - 1, so level 1 reads index 0
    /// and the argument must be at least 1. The flag is set true only in hard mode, or rewritten as
    /// true when already set, so a normal-mode run never earns it here.
    /// </summary>
    void CheckForCrown(int whichLevelToCheckFor)
    {
        // Hard mode, or a crown flag earned earlier, keeps the crown in its own color and sets the
        // flag; writing true over true changes nothing.
        if(DataCtrl.instance.data.hardModeEnabled || DataCtrl.instance.data.arKarunaUzdirbta[whichLevelToCheckFor - 1])
        {
            karunaAnimator.SetInteger("IsVirsaus", 3);
            DataCtrl.instance.data.arKarunaUzdirbta[whichLevelToCheckFor - 1] = true;
        }
        else
        {
            // Otherwise the crown image is tinted to colorToTurnTo but still gets the same
            // IsVirsaus value, so it appears either way. GetComponent runs on each call and needs
            // an Image on the karuna object.
            Image karunaImage = karuna.GetComponent<Image>();
            karunaImage.color = colorToTurnTo;
            karunaAnimator.SetInteger("IsVirsaus", 3);
        }
    }
}

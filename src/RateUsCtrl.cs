/*
 * Shows the rate prompt from the fourth game start on, until the player has pressed the rate
 * button. GoToStore opens the store page, records the press and plays the closing animation.
 */
using UnityEngine;

public class RateUsCtrl : MonoBehaviour
{
    public GameObject rateUsGO;
    public Animator rateUsAnim;

    private void Start()
    {
        if (DataCtrl.instance.data.howManyTimesTheGameWasStarted >= 4 && DataCtrl.instance.data.clikcedTheRateNowButton == false)
        {
            rateUsGO.SetActive(true);
        }

    }

    public void GoToStore()
    {
        Application.OpenURL("market://details?id=com.Pritenex.OneTapMadness");
        DataCtrl.instance.data.clikcedTheRateNowButton = true;
        rateUsAnim.SetBool("PaspaudeRateUs", true);
    }
}

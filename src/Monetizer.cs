/*
 * Both public methods call the same rewarded-video method on the UnityAdsCtrl singleton.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class Monetizer : MonoBehaviour
{

    void Start()
    {
    }

    public void ShowInters()
    {
        UnityAdsCtrl.instance.ShowRewardedVideoAdUnity();
    }

    public void ShowRewardedVideo()
    {
        UnityAdsCtrl.instance.ShowRewardedVideoAdUnity();
    }

    
}

// Stand-in for the ad network's component: no ad is ever loaded.
using UnityEngine;

public class AD : MonoBehaviour
{
    public void RequestInterstitial()
    {
        Debug.Log("AD: no interstitial loaded");
    }

    public void ShowInterstitial()
    {
        Debug.Log("AD: no interstitial to show");
    }
}

// A plain stand-in for the ad plugin's loader: no ad network; it keeps what would be on screen.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsShown = 0;
    public bool bannerShown = false;

    public virtual void ShowInterstitial ()
    {
        interstitialsShown++;
        print("ad: interstitial shown");
    }

    public virtual void ShowBanner ()
    {
        bannerShown = true;
        print("ad: banner shown");
    }

    public virtual void HideBanner ()
    {
        bannerShown = false;
        print("ad: banner hidden");
    }
}

// Stand-in for the ad service's script (GoogleMobileAdsScript): no ad is fetched or shown; each call prints what would happen.
using System;
using UnityEngine;

public class GoogleMobileAdsScript : MonoBehaviour {
    public static GoogleMobileAdsScript Instance = new GoogleMobileAdsScript();
    bool Loaded;

    public void RequestInterstitial()
    {
        Loaded = true;
        Console.WriteLine("Ad: an interstitial is requested and loaded");
    }

    public void ShowInterstitial()
    {
        if (Loaded)
        {
            Loaded = false;
            Console.WriteLine("Ad: the interstitial is shown");
        }
    }
}

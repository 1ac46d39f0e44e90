// Stand-in for the ad services (AdMob, Unity Ads, Chartboost) and the store's rate-us page: each
// call shows nothing and prints "ads: <call>".
using UnityEngine;

public static class TsAdsManager
{
    static void Show(string call) => Engine.Log("ads: " + call);

    public static void VisibleAdmob() => Show("VisibleAdmob");
    public static void HideAdmob() => Show("HideAdmob");
    public static void InitializeAdmobInterstitial() => Show("InitializeAdmobInterstitial");
    public static void ShowAdmobInterstitial() => Show("ShowAdmobInterstitial");
    public static void ShowUnityAd() => Show("ShowUnityAd");
    public static void ShowChartboost() => Show("ShowChartboost");
    public static void RateUs() => Show("RateUs");
}

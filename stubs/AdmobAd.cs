// A plain stand-in for the AdmobAd plug-in (an ad service, not rebuilt): it shows nothing and keeps what it was asked.
using System.Collections.Generic;

public class AdmobAd {
    static AdmobAd instance = new AdmobAd();
    public List<string> asked = new List<string>();

    public static AdmobAd Instance() => instance;

    public void ShowBannerAd() => asked.Add("ShowBannerAd");

    public void HideBannerAd() => asked.Add("HideBannerAd");

    public void ShowInterstitialAd() => asked.Add("ShowInterstitialAd");
}

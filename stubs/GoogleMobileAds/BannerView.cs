// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): there is no ad service; a banner prints each load,
// show and hide. Gender and the GoogleMobileAds.Common interfaces live with the scripts in src/GoogleMobileAds.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        readonly string name;
        AdSize(string name) { this.name = name; }
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        public override string ToString() => name;
    }

    public enum AdPosition { Bottom, Center }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId, what;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            what = "ADMOB banner " + adSize + " " + position;
        }

        public void LoadAd(AdRequest request) => Engine.Print(what + " load " + adUnitId);
        public void Show() => Engine.Print(what + " show");
        public void Hide() => Engine.Print(what + " hide");
    }
}

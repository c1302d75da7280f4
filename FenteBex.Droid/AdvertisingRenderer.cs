/*
 * Shows a banner ad in place of a GameAdView. On first render it builds an AdMob AdView, loads an
 * ad request and makes the AdView the native control. The same request builder is reused whenever
 * the element raises OnRefreshAd, so each refresh loads a new banner with the same test-device
 * settings.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Content;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Gms.Ads;

using EscapeGameFrameWork2.CustomControl;

[assembly: ExportRenderer(typeof(GameAdView), typeof(FenteBex.Droid.AdvertisingRenderer))]
namespace FenteBex.Droid
{
    public class AdvertisingRenderer : ViewRenderer
    {
        private const string ADMOB_TEST_ADID = "ca-app-pub-3940256099942544/6300978111";
        private bool isReleaseTestMode;

        public AdvertisingRenderer(Context context)
        : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);
            // Set true on every element change, so the test-device branch in showAdMobBanner is
            // taken whatever the unit id is.
            isReleaseTestMode = true;

            // A banner is built only while no native control exists, so a later element change
            // keeps the existing AdView.
            if (Control == null)
            {
                showAdMobBanner("YOUR_ADMOB_BANNER_AD_UNIT_ID");
            }
        }

        private void showAdMobBanner(string adUnitID)
        {
            AdView adView = new AdView(Forms.Context);
            adView.AdSize = AdSize.Banner;
            adView.AdUnitId = adUnitID;

            var adRequestBuilder = new AdRequest.Builder();
            if ((string.Equals(adView.AdUnitId, ADMOB_TEST_ADID))
            || (isReleaseTestMode))
            {
                adRequestBuilder
                    .AddTestDevice("YOUR_TEST_DEVICE_ID_1")      // Nexus 5 
                    .AddTestDevice("YOUR_TEST_DEVICE_ID_2")      // XPeria XZ2
                    .AddTestDevice("YOUR_TEST_DEVICE_ID_3")      // XPeria XZ3
                    .AddTestDevice("YOUR_TEST_DEVICE_ID_4")      // XPeria XZ4
                    ;
            }
            adView.LoadAd(adRequestBuilder.Build());
            // A closed modal page asks for a fresh banner.
            ((GameAdView)Element).OnRefreshAd += (s, e) => adView.LoadAd(adRequestBuilder.Build());
            SetNativeControl(adView);
        }

    }
}

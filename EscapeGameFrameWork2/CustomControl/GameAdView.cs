/*
 * RefreshAd invokes the OnRefreshAd handler with this view and null arguments, and does nothing
 * when no handler is set.
 */
using System;

using Xamarin.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameAdView : ContentView
    {
        public EventHandler OnRefreshAd;

        public GameAdView() : base()
        { }

        public void RefreshAd()
        {
            this.OnRefreshAd?.Invoke(this, null);
        }
    }
}

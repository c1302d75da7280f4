/*
 * Picks Japanese or English resources from the device culture, shows MainPage inside a
 * NavigationPage, and clears MainPage's pushed-page info after each modal pop. On sleep it saves
 * the BGM mute flag, forces mute and auto-saves; on resume it restores that flag.
 */
using System;
using System.Linq;
using System.Resources;
using System.Globalization;

using System.Xml.Serialization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using EscapeGameFrameWork2.Util;
using EscapeGameFrameWork2;

namespace FenteBex {
	public partial class App : Application {
		public App () {
			// Any culture name containing "ja" selects ja-JP; every other culture falls back to
			// en-US.
			if (DependencyService.Get<IGameCulture> (DependencyFetchTarget.GlobalInstance).GetCurrentCultureInfo ().Name.Contains ("ja")) {
				FenteBex.Resources.AppResources.Culture = new System.Globalization.CultureInfo ("ja-JP");
			} else {
				FenteBex.Resources.AppResources.Culture = new System.Globalization.CultureInfo ("en-US");
			}
			InitializeComponent ();

			MainPage = new NavigationPage (new MainPage ());

			Application.Current.ModalPopped += (s, e) => {
				(((NavigationPage)MainPage).RootPage as MainPage).clearPushedPageInfo ();
			};
		}

		protected override void OnStart () {
		}

        bool isBgmMutedOriginal;
		protected override void OnSleep () {
			var mainPage = ((NavigationPage)MainPage).RootPage as MainPage;
			// The flag is saved before muting, so OnResume restores the player's own setting
			// instead of leaving BGM muted.
			isBgmMutedOriginal = mainPage.GameMgr.IsBgmMuted;
			mainPage.GameMgr.IsBgmMuted = true;
			mainPage.AutoDataSave ();
		}

		protected override void OnResume () {
			var mainPage = ((NavigationPage)MainPage).RootPage as MainPage;
			mainPage.GameMgr.IsBgmMuted = isBgmMutedOriginal;
		}
	}

	public class EnvironmentData {
		public bool IsBgmMuted;
		public double BgmVolume;
		public bool IsSeMuted;
		public double SeVolume;
		public double DoubleTapTimeoutMs;
	}
}

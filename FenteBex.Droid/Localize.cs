using System;
using System.Globalization;
using System.Threading;


using EscapeGameFrameWork2.Util;

[assembly: Xamarin.Forms.Dependency(typeof(FenteBex.Droid.Localize))]
namespace FenteBex.Droid
{
	/// <summary>
	/// Maps the Android default locale to a .NET CultureInfo, falling back step by step down to
	/// "en".
	/// </summary>
	public class Localize : IGameCulture
    {
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            var localeId = Java.Util.Locale.Default;
            // Java writes locales as "en_US"; .NET expects "en-US".
            string androidLocale = AndroidToDotnetLanguage(localeId.ToString().Replace("_", "-"));

            CultureInfo netLocale = null;
            try
            {
                netLocale = new CultureInfo(androidLocale);
            }
            catch (CultureNotFoundException)
            {
                try
                {
                    // For example "xx-YY" that .NET rejects is retried as "xx", the language part
                    // alone.
                    var fallback = ToDotnetFallbackLanguage(new GamePlatformCulture(androidLocale));
                    netLocale = new CultureInfo(fallback);
                }
                catch (CultureNotFoundException)
                {
                    netLocale = new CultureInfo("en");
                }
            }

            return netLocale;
        }

        /// <summary>
        /// Swaps codes that .NET names differently or does not support; other codes pass through
        /// unchanged.
        /// </summary>
        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;
            //certain languages need to be converted to CultureInfo equivalent
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
            }
            return netLanguage;
        }

        string ToDotnetFallbackLanguage(GamePlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode; //use the first part of the definition as fallback (always better than en-US)
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH";  // equivalent to German (Switzerland) for this app
                    break;
            }
            return netLanguage;
        }
    }
}

namespace FenteBex.Droid
{
    /// <summary>
    /// A platform culture name such as "gsw-CH" (or "gsw"), split so that its language part can
    /// serve as a fallback.
    /// </summary>
    public class GamePlatformCulture
    {
        public GamePlatformCulture(string platformCultureString)
        {
            PlatformString = platformCultureString.Replace("_", "-");
            int dashIndex = PlatformString.IndexOf('-');
            LanguageCode = dashIndex > 0 ? PlatformString.Substring(0, dashIndex) : PlatformString;
        }

        public string PlatformString { get; private set; }

        public string LanguageCode { get; private set; }
    }
}

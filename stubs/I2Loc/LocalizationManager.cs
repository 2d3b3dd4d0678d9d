// Stand-in for I2 Localization (I2.Loc): the current language and term look-ups; no translation data ships, so no term is found.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguageCode { get; set; } = "en";

        /// <summary>Refreshes localized components; the stand-in has none.</summary>
        public static void LocalizeAll(bool Force = false)
        {
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = null;
            return false;
        }
    }
}

using System;
using System.Globalization;
using I2.Loc;

namespace PeldaNor
{
    /// <summary>
    /// Looks terms up in I2 Localization; a term without a translation is shown as the term itself.
    /// </summary>
    public static class LocalizationUtils
    {
        public static string LocalizeOrKey(this string key)
        {
            string translation;
            return LocalizationManager.TryGetTranslation(key, out translation) && !string.IsNullOrEmpty(translation) ? translation : key;
        }

        /// <summary>
        /// The term of an enum value is "EnumName/Value", e.g. "UnitType/Fighter".
        /// </summary>
        public static string LocalizeOrKey(Enum value)
        {
            return LocalizeOrKey(value.GetType().Name + "/" + value);
        }

        /// <summary>
        /// As a roman numeral the tier is shown one-based, so Tier1 is "I".
        /// </summary>
        public static string LocalizeOrKey(UpgradeTier tier, bool asRomanNumeral)
        {
            return asRomanNumeral ? GameUtils.ToRomanNumeral((int)tier + 1) : LocalizeOrKey((Enum)tier);
        }

        /// <summary>
        /// The term is named after the mission's game mode, e.g. "SurviveTimeGameMode/Description".
        /// </summary>
        public static string LocalizeDescriptionOrKey(Mission mission)
        {
            return LocalizeOrKey(mission.GetGameMode().GetType().Name + "/Description");
        }

        /// <summary>
        /// The term is named after the mission's game mode, e.g. "SurviveTimeGameMode/Target".
        /// </summary>
        public static string LocalizeTargetOrKey(Mission mission)
        {
            return LocalizeOrKey(mission.GetGameMode().GetType().Name + "/Target");
        }

        public static string FormatInt(int value)
        {
            return value.ToString("N0", Culture());
        }

        public static string FormatDate(DateTime date)
        {
            return date.ToString("d", Culture());
        }

        /// <summary>
        /// The culture of the current language, or the invariant one for an unknown code.
        /// </summary>
        private static CultureInfo Culture()
        {
            try
            {
                return CultureInfo.GetCultureInfo(LocalizationManager.CurrentLanguageCode);
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }
    }
}

// Stand-in for I2 Localization (I2.Loc): the current language and the term look-ups, from the game's terms file
// I2Languages.csv beside the game (Key, then one column a language, named in English); a term that the file lacks is not found.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<string[]> rows;

        public static string CurrentLanguageCode { get; set; } = "en";

        /// <summary>Refreshes localized components; the stand-in has none.</summary>
        public static void LocalizeAll(bool Force = false)
        {
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            rows ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv")).Select(Fields).ToList();
            int column = Array.IndexOf(rows[0], CultureInfo.GetCultureInfo(CurrentLanguageCode).EnglishName);
            Translation = column > 0 ? rows.Skip(1).FirstOrDefault(row => row[0] == Term)?.ElementAtOrDefault(column) : null;
            return Translation != null;
        }

        /// <summary>The fields of a CSV line; a quoted field may hold commas and doubled quotes.</summary>
        private static string[] Fields(string line) =>
            Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").Select(field => field.StartsWith("\"") ? field[1..^1].Replace("\"\"", "\"") : field).ToArray();
    }
}

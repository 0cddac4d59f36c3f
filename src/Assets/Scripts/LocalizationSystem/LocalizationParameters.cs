/*
 * Shared constants for localization: where language files are stored, their extension, the marker
 * and default language names, and the text sequences treated as line breaks.
 */
using UnityEngine;

namespace Assets.Scripts.LocalizationSystem
{
    public static class LocalizationParameters
    {
        public const string LocalizationFileExtension = "txt";
        public const string LanguageFileMarker = "LanguageName";
        public const string DefaultLanguage = "English";
        public const string DefaultLanguageAlternative = "Polski";

        public static string LocalizationFolderPath => Application.persistentDataPath + "/Localizations/";

        /// <summary>
        /// Each read returns a new array holding both the two-character text "/n" and a real
        /// newline character.
        /// </summary>
        public static string[] NewLineCharacters => new[] { "/n", "\n" };
    }
}

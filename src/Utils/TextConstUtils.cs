/*
 * Provides the page text keys and a fixed table of translations, and looks up a key for a language
 * index. Each key constant's value equals its own name, so a key with no row comes back as that
 * readable identifier. GetText picks the array entry at the language index and falls back to the
 * first, English, entry. PageViewUtils.GetLanguageString passes in the configured language.
 */
using System.Collections.Generic;

/**
 * TextConstUtils：页面文字的键，以及每个键在四种语言中的文字
 * 语言：0 English，1 Español，2 Français，3 Bahasa Melayu（ConfigManager 语言类型）
 */
namespace QuadeRex.Utils
{
    public class TextConstUtils
    {
        /// <summary>
        /// Constants are grouped by page prefix; a constant added here needs a matching row in
        /// texts, or GetText shows the key string itself.
        /// </summary>
        public const string HeadsetUpdate_AvailableFirmwareTitle = "HeadsetUpdate_AvailableFirmwareTitle";
        public const string HeadsetUpdate_CurrentFirmwareTitle = "HeadsetUpdate_CurrentFirmwareTitle";
        public const string HeadsetUpdate_DongleFWTitle = "HeadsetUpdate_DongleFWTitle";
        public const string HeadsetUpdate_HeadsetFWTitle = "HeadsetUpdate_HeadsetFWTitle";
        public const string HeadsetUpdate_UpdateStatusBeginUpdateTitle = "HeadsetUpdate_UpdateStatusBeginUpdateTitle";
        public const string HeadsetUpdate_UpdateStatusRestartTitle = "HeadsetUpdate_UpdateStatusRestartTitle";
        public const string HeadsetUpdate_UpdateStatusUpdatingTitle = "HeadsetUpdate_UpdateStatusUpdatingTitle";
        public const string HeadsetUpdate_UpdateToDate = "HeadsetUpdate_UpdateToDate";
        public const string Setting_AppSetingTitle = "Setting_AppSetingTitle";
        public const string Setting_AutoUpdateDisable = "Setting_AutoUpdateDisable";
        public const string Setting_AutoUpdateEnable = "Setting_AutoUpdateEnable";
        /// <summary>
        /// These four language-name rows hold the same text at every index, so each language is
        /// always listed under its own name whatever language is selected.
        /// </summary>
        public const string Setting_LanEnTitle = "Setting_LanEnTitle";
        public const string Setting_LanEspTitle = "Setting_LanEspTitle";
        public const string Setting_LanFraTitle = "Setting_LanFraTitle";
        public const string Setting_LanManTitle = "Setting_LanManTitle";
        public const string Setting_LanguageTitle = "Setting_LanguageTitle";
        public const string Setting_OnRestartDisable = "Setting_OnRestartDisable";
        public const string Setting_OnRestartEnable = "Setting_OnRestartEnable";
        public const string Setting_SkinTypeDark = "Setting_SkinTypeDark";
        public const string Setting_SkinTypeLight = "Setting_SkinTypeLight";
        /// <summary>
        /// Every translation ends with a space, so text appended after the title stays separated
        /// from it.
        /// </summary>
        public const string Setting_SoftwareVersionTitle = "Setting_SoftwareVersionTitle";
        public const string Common_HeadsetOffline = "Common_HeadsetOffline";
        public const string Connect_InsertDongle = "Connect_InsertDongle";
        public const string Index_HeadsetUpdate = "Index_HeadsetUpdate";
        public const string Index_HeadsetTouch = "Index_HeadsetTouch";
        public const string Index_Tool = "Index_Tool";

        /// <summary>
        /// Each array must list the languages in the header's order. A shorter array does not
        /// throw: GetText checks against each array's own length, so missing indexes fall back to
        /// English.
        /// </summary>
        private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
        {
            [HeadsetUpdate_AvailableFirmwareTitle] = new[] { "Available firmware", "Firmware disponible", "Micrologiciel disponible", "Perisian tegar tersedia" },
            [HeadsetUpdate_CurrentFirmwareTitle] = new[] { "Current firmware", "Firmware actual", "Micrologiciel actuel", "Perisian tegar semasa" },
            [HeadsetUpdate_DongleFWTitle] = new[] { "Dongle firmware", "Firmware del dongle", "Micrologiciel du dongle", "Perisian tegar dongle" },
            [HeadsetUpdate_HeadsetFWTitle] = new[] { "Headset firmware", "Firmware de los auriculares", "Micrologiciel du casque", "Perisian tegar set kepala" },
            [HeadsetUpdate_UpdateStatusBeginUpdateTitle] = new[] { "Update", "Actualizar", "Mettre à jour", "Kemas kini" },
            [HeadsetUpdate_UpdateStatusRestartTitle] = new[] { "Restart the device", "Reinicie el dispositivo", "Redémarrez l'appareil", "Mulakan semula peranti" },
            [HeadsetUpdate_UpdateStatusUpdatingTitle] = new[] { "Updating…", "Actualizando…", "Mise à jour…", "Sedang dikemas kini…" },
            [HeadsetUpdate_UpdateToDate] = new[] { "Up to date", "Actualizado", "À jour", "Terkini" },
            [Setting_AppSetingTitle] = new[] { "Settings", "Ajustes", "Paramètres", "Tetapan" },
            [Setting_AutoUpdateDisable] = new[] { "No automatic update", "Sin actualización automática", "Pas de mise à jour automatique", "Tiada kemas kini automatik" },
            [Setting_AutoUpdateEnable] = new[] { "Automatic update", "Actualización automática", "Mise à jour automatique", "Kemas kini automatik" },
            [Setting_LanEnTitle] = new[] { "English", "English", "English", "English" },
            [Setting_LanEspTitle] = new[] { "Español", "Español", "Español", "Español" },
            [Setting_LanFraTitle] = new[] { "Français", "Français", "Français", "Français" },
            [Setting_LanManTitle] = new[] { "Bahasa Melayu", "Bahasa Melayu", "Bahasa Melayu", "Bahasa Melayu" },
            [Setting_LanguageTitle] = new[] { "Language", "Idioma", "Langue", "Bahasa" },
            [Setting_OnRestartDisable] = new[] { "Do not start with Windows", "No iniciar con Windows", "Ne pas démarrer avec Windows", "Jangan mula bersama Windows" },
            [Setting_OnRestartEnable] = new[] { "Start with Windows", "Iniciar con Windows", "Démarrer avec Windows", "Mula bersama Windows" },
            [Setting_SkinTypeDark] = new[] { "Dark", "Oscuro", "Sombre", "Gelap" },
            [Setting_SkinTypeLight] = new[] { "Light", "Claro", "Clair", "Cerah" },
            [Setting_SoftwareVersionTitle] = new[] { "Software version ", "Versión del software ", "Version du logiciel ", "Versi perisian " },
            [Common_HeadsetOffline] = new[] { "The headset is not connected.", "Los auriculares no están conectados.", "Le casque n'est pas connecté.", "Set kepala tidak disambungkan." },
            [Connect_InsertDongle] = new[] { "Insert the USB dongle", "Conecte el dongle USB", "Branchez le dongle USB", "Masukkan dongle USB" },
            [Index_HeadsetUpdate] = new[] { "Firmware update", "Actualización de firmware", "Mise à jour du micrologiciel", "Kemas kini perisian tegar" },
            [Index_HeadsetTouch] = new[] { "Touch control", "Control táctil", "Commande tactile", "Kawalan sentuh" },
            [Index_Tool] = new[] { "Tool", "Herramienta", "Outil", "Alat" },
        };

        private TextConstUtils()
        {
        }

        /**
         * @brief 键在指定语言中的文字；无效语言使用英语，未知键输出键本身
         */
        public static string GetText(string key, int languageType)
        {
            string[] text;
            // The null check comes first because Dictionary.TryGetValue throws on a null key; a
            // null key therefore returns null, and an unknown key such as "Foo" returns "Foo".
            if (key == null || !texts.TryGetValue(key, out text))
            {
                return key;
            }
            // GetText(Index_Tool, 2) returns "Outil"; with languageType 7 or -1 the bounds test
            // fails and "Tool" is returned.
            return (languageType >= 0 && languageType < text.Length) ? text[languageType] : text[0];
        }
    }
}

/*
 * Shows the headset-offline alert in the current language, with the app name as its title.
 */
using System.Windows;

/**
 * MessageBoxUtils
 */
namespace QuadeRex.Utils
{
    public class MessageBoxUtils
    {
        private MessageBoxUtils()
        {
        }

        public static void ShowHeadsetOffline()
        {
            MessageBox.Show(PageViewUtils.GetLanguageString(TextConstUtils.Common_HeadsetOffline), SystemUtils.GetAppName());
        }
    }
}

/*
 * Code-behind for the page shown while no dongle is connected. At construction it applies the
 * default UI and the localized insert-dongle tip. It then registers with ConfigManager so that
 * both are applied again whenever the skin or language setting changes.
 */
using System.Windows.Controls;
using QuadeRex.Config;
using QuadeRex.Utils;

namespace QuadeRex.Views
{
    /// <summary>
    /// 未连接 Dongle 时的页面
    /// </summary>
    public partial class ConnectView : UserControl
    {
        public ConnectView()
        {
            InitializeComponent();

            UpdateSkinType();
            UpdateLanguage();

            ConfigManager.Instance.AddConfigSkinTypeChangedCallback(ConfigSkinTypeChangedHandle);
            ConfigManager.Instance.AddConfigLanguageTypeChangedCallback(ConfigLanguageTypeChangedHandle);
        }

        private void UpdateSkinType()
        {
            PageViewUtils.SetDefaultUI(this);
        }

        private void UpdateLanguage()
        {
            LabelTips.Text = PageViewUtils.GetLanguageString(TextConstUtils.Connect_InsertDongle);
        }

        /// <summary>
        /// The new skin value is not used; the page simply applies the default UI again.
        /// </summary>
        private void ConfigSkinTypeChangedHandle(int skinType)
        {
            UpdateSkinType();
        }

        private void ConfigLanguageTypeChangedHandle(int languageType)
        {
            UpdateLanguage();
        }
    }
}

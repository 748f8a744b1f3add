/*
 * Code-behind for the home page shown once a dongle is connected. It applies the default UI and
 * the localized captions of its three buttons at construction. It applies them again on every skin
 * or language change that ConfigManager reports. Each button pushes the page it names (headset
 * update, headset touch or tool) through MainViewModel.PushPage with no parameter.
 */
using System.Windows;
using System.Windows.Controls;
using QuadeRex.Config;
using QuadeRex.Extensions;
using QuadeRex.Utils;
using QuadeRex.ViewModels;

namespace QuadeRex.Views
{
    /// <summary>
    /// 连接 Dongle 后的首页
    /// </summary>
    public partial class IndexView : UserControl
    {
        public IndexView()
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
            // Each caption is looked up by text key through PageViewUtils, so a language change
            // relabels all three buttons in place.
            BtnHeadsetUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_HeadsetUpdate);
            BtnHeadsetTouch.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_HeadsetTouch);
            BtnTool.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_Tool);
        }

        private void ConfigSkinTypeChangedHandle(int skinType)
        {
            UpdateSkinType();
        }

        private void ConfigLanguageTypeChangedHandle(int languageType)
        {
            UpdateLanguage();
        }

        private void BtnHeadsetUpdateClick(object sender, RoutedEventArgs e)
        {
            // The null argument passes no navigation parameters to the pushed page.
            MainViewModel.PushPage(PageViewConfig.PageHeadsetUpdateView, null);
        }

        private void BtnHeadsetTouchClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PushPage(PageViewConfig.PageHeadsetTouchView, null);
        }

        private void BtnToolClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PushPage(PageViewConfig.PageToolView, null);
        }
    }
}

/*
 * Code-behind for the main window: it applies the default UI at construction and again on each
 * skin change from ConfigManager, and its menu button pushes the settings page through
 * MainViewModel.PushPage.
 */
using System.Windows;
using QuadeRex.Config;
using QuadeRex.Extensions;
using QuadeRex.Utils;
using QuadeRex.ViewModels;

namespace QuadeRex.Views
{
    /// <summary>
    /// 主窗口：页面区域与菜单按钮
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            UpdateSkinType();

            // Only the skin setting is followed here, because the window sets no localized text
            // itself.
            ConfigManager.Instance.AddConfigSkinTypeChangedCallback(ConfigSkinTypeChangedHandle);
        }

        private void UpdateSkinType()
        {
            PageViewUtils.SetDefaultUI(this);
        }

        private void ConfigSkinTypeChangedHandle(int skinType)
        {
            UpdateSkinType();
        }

        private void BtnMenuClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PushPage(PageViewConfig.PageSettingView, null);
        }
    }
}

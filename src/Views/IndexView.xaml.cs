using System.Windows;
using System.Windows.Controls;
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
            PageViewUtils.SetDefaultUI(this);
            BtnHeadsetUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_HeadsetUpdate);
            BtnHeadsetTouch.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_HeadsetTouch);
            BtnTool.Content = PageViewUtils.GetLanguageString(TextConstUtils.Index_Tool);
        }

        private void BtnHeadsetUpdateClick(object sender, RoutedEventArgs e)
        {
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

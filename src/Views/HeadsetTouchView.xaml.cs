/*
 * Code-behind for the touch-control list page: it applies the default UI once when built, and its
 * close button leaves the page through MainViewModel.PopPage.
 */
using System.Windows;
using System.Windows.Controls;
using QuadeRex.Utils;
using QuadeRex.ViewModels;

namespace QuadeRex.Views
{
    /// <summary>
    /// 触控功能列表，来自 HeadsetTouchViewModel.TouchDtos
    /// </summary>
    public partial class HeadsetTouchView : UserControl
    {
        public HeadsetTouchView()
        {
            InitializeComponent();
            // Unlike the other views, it registers no skin or language callback, so the UI is set
            // only at construction.
            PageViewUtils.SetDefaultUI(this);
        }

        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PopPage();
        }
    }
}

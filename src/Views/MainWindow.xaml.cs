using System.Windows;
using QuadeRex.Extensions;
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
        }

        private void BtnMenuClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PushPage(PageViewConfig.PageSettingView, null);
        }
    }
}

using System.Windows.Controls;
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
            PageViewUtils.SetDefaultUI(this);
            LabelTips.Text = PageViewUtils.GetLanguageString(TextConstUtils.Connect_InsertDongle);
        }
    }
}

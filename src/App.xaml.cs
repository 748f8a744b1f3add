/*
 * Boots the WPF app through Prism, which calls RegisterTypes, then CreateShell, then
 * OnInitialized. RegisterTypes adds a singleton dialog service and six navigable views, each keyed
 * by a PageViewConfig name. CreateShell builds the main window with a container-resolved
 * MainViewModel as its data context. OnInitialized starts the device manager and then calls
 * Configure on that data context.
 */
using System.Windows;
using Prism;
using Prism.Ioc;
using QuadeRex.Common;
using QuadeRex.Device.Manager;
using QuadeRex.Extensions;
using QuadeRex.ViewModels;
using QuadeRex.Views;

namespace QuadeRex
{
    /// <summary>
    /// 程序启动：注册页面与服务，创建主窗口，初始化设备，配置主视图模型
    /// </summary>
    public partial class App : PrismApplication
    {
        protected override Window CreateShell()
        {
            MainWindow window = new MainWindow();
            window.DataContext = Container.Resolve<MainViewModel>();
            return window;
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IDialogHostService, DialogHostService>();

            containerRegistry.RegisterForNavigation<ConnectView>(PageViewConfig.PageConnectView);
            containerRegistry.RegisterForNavigation<IndexView>(PageViewConfig.PageIndexView);
            containerRegistry.RegisterForNavigation<SettingView>(PageViewConfig.PageSettingView);
            containerRegistry.RegisterForNavigation<ToolView>(PageViewConfig.PageToolView);
            containerRegistry.RegisterForNavigation<HeadsetUpdateView>(PageViewConfig.PageHeadsetUpdateView);
            containerRegistry.RegisterForNavigation<HeadsetTouchView>(PageViewConfig.PageHeadsetTouchView);
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Device init runs before Configure, so the view model finds the device layer already
            // started.
            DeviceManager.Instance.Init();

            ((IConfigureService)MainWindow.DataContext).Configure();
        }
    }
}

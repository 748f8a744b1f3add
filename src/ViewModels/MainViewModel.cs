/*
 * Drives page navigation in the main region and tracks how deep the user has gone. The constructor
 * stores the instance in a static field, so the static PushPage and PopPage reach the most
 * recently constructed view model and do nothing before one exists. Configure registers for device
 * connection changes and then shows the home page, chosen by whether DeviceManager reports a
 * connection. Every connection change repeats that choice on the UI thread and resets the depth.
 */
using QuadeRex.Common;
using QuadeRex.Core;
using QuadeRex.Device.Manager;
using QuadeRex.Extensions;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System.Windows;
using QuadeRex.Common.Models;
using System.Security.Policy;
using QuadeRex.Utils;
using System.Windows.Navigation;

namespace QuadeRex.ViewModels
{
    public class MainViewModel : BindableBase, IConfigureService
    {
        private static string TAG = "MainViewModel";

        private static MainViewModel sMainViewModel = null;
        private readonly IRegionManager regionManager;

        private IRegionNavigationJournal journal;

        private readonly IContainerProvider containerProvider;

        /// <summary>
        /// Page depth: ChangeHomePageView sets it to 1, each push adds 1 and each pop subtracts 1.
        /// </summary>
        private int pageCount = 0;

        private Visibility _BtnMenuVisibility;
        public Visibility BtnMenuVisibility
        {
            get { return _BtnMenuVisibility; }
            set { SetProperty(ref _BtnMenuVisibility, value); }
        }

        public void ToPage(string pageTitle, NavigationParameters param)
        {
            string TAG_ = "ToPage";

            LogUtil.Info(TAG, TAG_ + " begin, pageTitle = " + pageTitle);

            // The navigation callback keeps the region's journal, which PopPage later uses to go
            // back.
            regionManager.Regions[PrismManager.MainViewRegionName].RequestNavigate(
                pageTitle,
                back =>
                {
                    journal = back.Context.NavigationService.Journal;
                },
                param);

            LogUtil.Info(TAG, TAG_ + " end");
        }



        public void BtnMenuVisibilityUpdate()
        {
            // The menu button shows only at depth 1 or below. Home, push, push gives 3 and hides
            // it; two pops bring the depth back to 1 and show it again.
            if (pageCount > 1)
            {
                BtnMenuVisibility = Visibility.Collapsed;
            }
            else
            {
                BtnMenuVisibility = Visibility.Visible;
            }
        }


        public void Configure()
        {
        
            // Registration comes before the first page choice, so any status change after this
            // point triggers ChangeHomePageView again.
            AddDeviceStatusChangeObserve();

            ChangeHomePageView();

        }

        public MainViewModel(IContainerProvider containerProvider,IRegionManager regionManager)
        {
            // Each new instance replaces the static reference used by PushPage and PopPage.
            sMainViewModel = this;

            this.containerProvider = containerProvider;
            this.regionManager= regionManager;
        }

        public static void PushPage(string pageTitle, NavigationParameters param)
        {
            string TAG_ = "PushPage";

            LogUtil.Info(TAG, TAG_ + " begin, " + pageTitle);

            if (sMainViewModel != null)
            {
                sMainViewModel.PushPageView(pageTitle, param);
            }

            LogUtil.Info(TAG, TAG_ + " end");
        }

        public static void PopPage()
        {
            string TAG_ = "PopPage";

            LogUtil.Info(TAG, TAG_ + " begin");

            if (sMainViewModel != null)
            {
                // The journal is null until a navigation callback has run. pageCount is reduced
                // even when there is nothing to go back to.
                if (sMainViewModel.journal!=null&&sMainViewModel.journal.CanGoBack)
                    sMainViewModel.journal.GoBack();

                sMainViewModel.PopPageView();
            }


            LogUtil.Info(TAG, TAG_ + " end");
        }

        public void ChangeHomePageView()
        {
            string TAG_= "ChangeHomePageView";

            LogUtil.Info(TAG, TAG_ + " begin");

            // A connection shows the index page, otherwise the connect page; either way the depth
            // restarts at 1.
            if (DeviceManager.Instance.IsConnected()){
                ToPage(PageViewConfig.PageIndexView, null);

            }
            else{
                ToPage(PageViewConfig.PageConnectView, null);
                
            }

            pageCount = 1;
            BtnMenuVisibilityUpdate();

            LogUtil.Info(TAG, TAG_ + " end");
        }

        private void PushPageView(string pageTitle, NavigationParameters param)
        {
            string TAG_ = "PushPageView";

            LogUtil.Info(TAG, TAG_ + " begin, "+ pageTitle);

            ToPage(pageTitle, param);

            pageCount += 1;
            BtnMenuVisibilityUpdate();

            LogUtil.Info(TAG, TAG_ + " end");
        }

        private void PopPageView()
        {
            string TAG_ = "PopPageView";

            LogUtil.Info(TAG, TAG_ + " begin");


            pageCount -= 1;
            BtnMenuVisibilityUpdate();


            LogUtil.Info(TAG, TAG_ + " end");
        }

        /**
         * 添加设备状态变化观察者
         */
        private void AddDeviceStatusChangeObserve()
        {
            string TAG_ = "AddDeviceStatusChangeObserve";

            LogUtil.Info(TAG, TAG_ + " begin");

            DeviceManager.Instance.AddDeviceConnectStatusChangedCallback(DeviceConnectStatusChangedHandle);

            LogUtil.Info(TAG, TAG_ + " end");
        }

        public void DeviceConnectStatusChangedHandle(DeviceConnectStatusEnum status)
        {
            // Application.Current is null without a running WPF application, and then the change
            // is ignored. Invoke runs the page switch on the UI dispatcher and waits for it to
            // finish. The status value itself is only logged.
            Application app = Application.Current;
            if (app != null)
            {
                app.Dispatcher.Invoke(() =>
                {
                    string TAG_ = "DeviceConnectStatusChangedHandle";

                    LogUtil.Info(TAG, TAG_ + " begin, status = " + status.ToString());


                    ChangeHomePageView();

                    LogUtil.Info(TAG, TAG_ + " end");

                });
            }
        }
    }
}

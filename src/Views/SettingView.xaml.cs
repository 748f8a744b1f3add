/*
 * Code-behind for the settings page: it reads and writes persisted settings through the
 * ConfigManager singleton and boot-time registration through StartupUtils, then repaints the
 * matching controls. Each option is a pair of buttons. A click handler compares the stored state
 * with the choice, writes only on a change, and then calls the matching Update*Button method. That
 * method re-reads the store and sets IsChecked and bold weight on both buttons. The constructor
 * paints colours, checked states and texts; which language buttons and separators show is decided
 * on Loaded; closing pops the page through MainViewModel.
 */
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuadeRex.ViewModels;
using QuadeRex.Config;
using QuadeRex.Utils;

namespace QuadeRex.Views
{
    /// <summary>
    /// SettingView.xaml 的交互逻辑
    /// </summary>
    public partial class SettingView : UserControl
    {
        // logcat tag
        private static readonly string TAG = "SettingView";

        // event aggregator
        private readonly IEventAggregator aggregator;

        // model
        public SettingViewModel settingViewModel => DataContext as SettingViewModel;

        /// <summary>
        /// SettingView
        /// </summary>
        /// <param name="_aggregator"></param>
        public SettingView(IEventAggregator _aggregator)
        {
            // This must run first, because every named control used below (LabelTitle,
            // BtnLanEnglish and others) is created here and would be null before it.
            InitializeComponent();

            aggregator = _aggregator;

            // UpdateUI sets colours, checked states and the version label; UpdateLanguage then
            // fills every button and label text. UpdateLanButton, called inside UpdateUI, already
            // ends with UpdateLanguage, so the texts are set once more here.
            UpdateUI();
            UpdateLanguage();
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        private void UpdateUI()
        {
            // Skin is applied first because it calls PageViewUtils.SetDefaultUI on the whole view
            // and reassigns Foreground brushes. The button updaters after it touch only IsChecked
            // and FontWeight, so their order among themselves does not matter.
            UpdateSkinType();
            UpdateOpenRestartButton();
            UpdateAutoUpdateButton();
            UpdateSkinTypeButton();
            UpdateLanButton();

            // UpdateLanguage also ends with this call, so the version text is rebuilt whenever the
            // language texts are.
            UpdateVersionInfo();
        }

        /// <summary>
        /// 加载视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            // Language buttons are shown or collapsed from ConfigManager's support flags, and each
            // separator label between them is shown only when English is also supported. A
            // separator that no branch touches keeps its XAML value.
            LogUtil.Info(TAG, "view loaded");

            // 英语

            bool isEng = ConfigManager.Instance.IsSupportLanguageEng();
            // English has no separator before it, so only its own button is toggled.
            if (isEng)
            {
                BtnLanEnglish.Visibility = Visibility.Visible;
            }
            else 
            {
                BtnLanEnglish.Visibility = Visibility.Collapsed; 
            }

            // 西班牙

            bool isEsp = ConfigManager.Instance.IsSupportLanguageEsp();
            // With English and Spanish both supported, LabelEnglishSep is shown. With Spanish
            // supported but English not, the separator is left as declared in XAML. With Spanish
            // unsupported, it is collapsed regardless of English.
            if (isEsp)
            {
                if (isEng)
                {
                    LabelEnglishSep.Visibility = Visibility.Visible;
                }
                BtnLanESP.Visibility = Visibility.Visible;
            }
            else
            {
                LabelEnglishSep.Visibility = Visibility.Collapsed;
                BtnLanESP.Visibility = Visibility.Collapsed;
            }

            // 法语
            bool isFra = ConfigManager.Instance.IsSupportLanguageFra();
            // LabelESPSep follows French support, not Spanish. Example: English true, Spanish
            // false, French true gives LabelEnglishSep collapsed, BtnLanESP collapsed and
            // LabelESPSep visible.
            if (isFra)
            {
                if (isEng)
                {
                    LabelESPSep.Visibility = Visibility.Visible;
                }
                BtnLanFra.Visibility = Visibility.Visible;
            }
            else
            {
                // Unlike the Spanish and Man branches, the separator here is collapsed only when
                // English is supported. If English is off, LabelESPSep keeps its XAML visibility.
                if (isEng)
                {
                    LabelESPSep.Visibility = Visibility.Collapsed;
                }
                BtnLanFra.Visibility = Visibility.Collapsed;
            }

            // 马来语

            bool isMan = ConfigManager.Instance.IsSupportLanguageMan();
            // The same pattern as Spanish: LabelFraSep is shown only when English is supported,
            // and collapsed whenever the Man language is unsupported.
            if (isMan)
            {
                if (isEng)
                {
                    LabelFraSep.Visibility = Visibility.Visible;
                }
                BtnLanMan.Visibility = Visibility.Visible;
            }
            else
            {
                LabelFraSep.Visibility = Visibility.Collapsed;
                BtnLanMan.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 卸载视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewUnloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 开机启动点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenRestartEnableClick(object sender, RoutedEventArgs e)
        {
            // The guard reads the actual boot registration from StartupUtils, not ConfigManager's
            // restart flag, so a click on the option that is already active does nothing.
            bool isRunning = StartupUtils.IsStartupOnPowerOn();
            if (!isRunning)
            {
                // The config flag is written before registering, then the buttons are redrawn from
                // StartupUtils, so they show whether registration really took effect rather than
                // what was requested.
                ConfigManager.Instance.SetRestartEnable(true);
                StartupUtils.StartupEnableOnPowerOn();
                UpdateOpenRestartButton();
            }
        }

        /// <summary>
        /// 开机启动点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenRestartDisableClick(object sender, RoutedEventArgs e)
        {
            // Mirror of the enable handler: it acts only when boot registration is currently
            // present.
            bool isRunning = StartupUtils.IsStartupOnPowerOn();
            if (isRunning)
            {
                ConfigManager.Instance.SetRestartEnable(false);
                StartupUtils.StartupDisableOnPowerOn();
                UpdateOpenRestartButton();
            }
        }

        /// <summary>
        /// 更新开机启动按钮
        /// </summary>
        private void UpdateOpenRestartButton()
        {
            // The checked state comes from StartupUtils.IsStartupOnPowerOn, never from the stored
            // restart flag, so the two can differ if one of them changes outside this view.
            bool isOpenRestart = StartupUtils.IsStartupOnPowerOn();
            if (isOpenRestart)
            {
                BtnOpenRestartEnable.IsChecked = true;
                BtnOpenRestartDisable.IsChecked = false;

                BtnOpenRestartEnable.FontWeight = FontWeights.Bold;
                BtnOpenRestartDisable.FontWeight = FontWeights.Normal;
            }
            else
            {
                BtnOpenRestartEnable.IsChecked = false;
                BtnOpenRestartDisable.IsChecked = true;

                BtnOpenRestartEnable.FontWeight = FontWeights.Normal;
                BtnOpenRestartDisable.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// 夜间模式点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDarkModeClick(object sender, RoutedEventArgs e)
        {
            // Skin type 1 is passed for dark and 0 for light, as the two handlers show.
            bool isSkinDark = ConfigManager.Instance.IsSkinDarkType();
            if (!isSkinDark)
            {
                ConfigManager.Instance.SetSkinType(1);
                UpdateSkinTypeButton();
                // UpdateUI repaints colours through UpdateSkinType and runs UpdateSkinTypeButton
                // again, along with every other button updater.
                UpdateUI();
            }
        }

        /// <summary>
        /// Light-mode click, mirror of BtnDarkModeClick. Its guard asks IsSkinLightType directly
        /// rather than negating IsSkinDarkType.
        /// </summary>
        private void BtnLightModeClick(object sender, RoutedEventArgs e)
        {
            bool isSkinLight = ConfigManager.Instance.IsSkinLightType();
            if (!isSkinLight)
            {
                ConfigManager.Instance.SetSkinType(0);
                UpdateSkinTypeButton();
                UpdateUI();
            }
        }

        /// <summary>
        /// 更新肤色类型按钮
        /// </summary>
        private void UpdateSkinTypeButton()
        {
            // Any stored skin that is not dark lands in the else branch, so it shows Light as
            // checked.
            bool isSkinDark = ConfigManager.Instance.IsSkinDarkType();
            if (isSkinDark)
            {
                BtnSkinDark.IsChecked = true;
                BtnSkinLight.IsChecked = false;

                BtnSkinDark.FontWeight = FontWeights.Bold;
                BtnSkinLight.FontWeight = FontWeights.Normal;
            }
            else
            {
                BtnSkinDark.IsChecked = false;
                BtnSkinLight.IsChecked = true;

                BtnSkinDark.FontWeight = FontWeights.Normal;
                BtnSkinLight.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// 自动更新启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAutoUpdateEnableClick(object sender, RoutedEventArgs e)
        {
            // Writes only when the stored flag is off, then redraws both auto-update buttons from
            // the store.
            bool isUpdateEnable = ConfigManager.Instance.IsAutoUpdateEnable();
            if (!isUpdateEnable)
            {
                ConfigManager.Instance.SetAutoUpdateEnable(true);
                UpdateAutoUpdateButton();
            }
        }

        /// <summary>
        /// 自动更新禁止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAutoUpdateDisableClick(object sender, RoutedEventArgs e)
        {
            // Writes only when the stored flag is on, then redraws both auto-update buttons.
            bool isUpdateEnable = ConfigManager.Instance.IsAutoUpdateEnable();
            if (isUpdateEnable)
            {
                ConfigManager.Instance.SetAutoUpdateEnable(false);
                UpdateAutoUpdateButton();
            }
        }

        /// <summary>
        /// 更新按自动更新按钮
        /// </summary>
        private void UpdateAutoUpdateButton()
        {
            // Checked state and weight are derived from the persisted flag alone, so the two
            // buttons always show opposite states.
            bool isAutoUpdate = ConfigManager.Instance.IsAutoUpdateEnable();
            if (isAutoUpdate)
            {
                BtnAutoUpdateEnable.IsChecked = true;
                BtnAutoUpdateDisable.IsChecked = false;

                BtnAutoUpdateEnable.FontWeight = FontWeights.Bold;
                BtnAutoUpdateDisable.FontWeight = FontWeights.Normal;
            }
            else
            {
                BtnAutoUpdateEnable.IsChecked = false;
                BtnAutoUpdateDisable.IsChecked = true;

                BtnAutoUpdateEnable.FontWeight = FontWeights.Normal;
                BtnAutoUpdateDisable.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// 点击英语
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLanEnglishClick(object sender, RoutedEventArgs e)
        {
            // Language codes used by these handlers: 0 English, 1 ESP, 2 Fra, 3 Man. A click on
            // the current language writes nothing and skips the redraw.
            int lan = 0;
            int curLan = ConfigManager.Instance.GetLanguageType();
            if (curLan != lan)
            {
                ConfigManager.Instance.SetLanguageType(lan);
                UpdateLanButton();
            }
        }
        /// <summary>
        /// 点击西班牙
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLanESPClick(object sender, RoutedEventArgs e)
        {
            int lan = 1;
            int curLan = ConfigManager.Instance.GetLanguageType();
            if (curLan != lan)
            {
                ConfigManager.Instance.SetLanguageType(lan);
                UpdateLanButton();
            }
        }
        /// <summary>
        /// 点击法语
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLanFraClick(object sender, RoutedEventArgs e)
        {
            int lan = 2;
            int curLan = ConfigManager.Instance.GetLanguageType();
            if (curLan != lan)
            {
                ConfigManager.Instance.SetLanguageType(lan);
                UpdateLanButton();
            }
        }
        /// <summary>
        /// 点击马来语
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLanManClick(object sender, RoutedEventArgs e)
        {
            int lan = 3;
            int curLan = ConfigManager.Instance.GetLanguageType();
            if (curLan != lan)
            {
                ConfigManager.Instance.SetLanguageType(lan);
                UpdateLanButton();
            }
        }

        /// <summary>
        /// 更新语言按钮
        /// </summary>
        private void UpdateLanButton()
        {
            // Exactly one branch marks its button checked and bold. A stored code outside 0 to 3
            // matches no branch and leaves the buttons as they were, but UpdateLanguage still
            // runs.
            int lan = ConfigManager.Instance.GetLanguageType();
            if (lan == 0)
            {
                BtnLanEnglish.IsChecked = true;
                BtnLanESP.IsChecked = false;
                BtnLanFra.IsChecked = false;
                BtnLanMan.IsChecked = false;

                BtnLanEnglish.FontWeight = FontWeights.Bold;
                BtnLanESP.FontWeight = FontWeights.Normal;
                BtnLanFra.FontWeight = FontWeights.Normal;
                BtnLanMan.FontWeight = FontWeights.Normal;
            }
            else if (lan == 1)
            {
                BtnLanEnglish.IsChecked = false;
                BtnLanESP.IsChecked = true;
                BtnLanFra.IsChecked = false;
                BtnLanMan.IsChecked = false;

                BtnLanEnglish.FontWeight = FontWeights.Normal;
                BtnLanESP.FontWeight = FontWeights.Bold;
                BtnLanFra.FontWeight = FontWeights.Normal;
                BtnLanMan.FontWeight = FontWeights.Normal;
            }
            else if (lan == 2)
            {
                BtnLanEnglish.IsChecked = false;
                BtnLanESP.IsChecked = false;
                BtnLanFra.IsChecked = true;
                BtnLanMan.IsChecked = false;

                BtnLanEnglish.FontWeight = FontWeights.Normal;
                BtnLanESP.FontWeight = FontWeights.Normal;
                BtnLanFra.FontWeight = FontWeights.Bold;
                BtnLanMan.FontWeight = FontWeights.Normal;
            }
            else if (lan == 3)
            {
                BtnLanEnglish.IsChecked = false;
                BtnLanESP.IsChecked = false;
                BtnLanFra.IsChecked = false;
                BtnLanMan.IsChecked = true;

                BtnLanEnglish.FontWeight = FontWeights.Normal;
                BtnLanESP.FontWeight = FontWeights.Normal;
                BtnLanFra.FontWeight = FontWeights.Normal;
                BtnLanMan.FontWeight = FontWeights.Bold;
            }

            // This refreshes every text right after a language change by fetching each string
            // again through PageViewUtils.GetLanguageString.
            UpdateLanguage();
        }

        /// <summary>
        /// 写入版本信息
        /// </summary>
        private void UpdateVersionInfo()
        {
            // The label is the localised title, then "V", then the version string. For example,
            // title "Version: " and version "1.2.3" give "Version: V1.2.3".
            string appVer = VersionUtils.GetAppVersion();
            LabelVersion.Text = PageViewUtils.GetLanguageString(TextConstUtils.Setting_SoftwareVersionTitle) + "V" + appVer;
        }

        /// <summary>
        /// 更改肤色
        /// </summary>
        private void UpdateSkinType()
        {
            // SetDefaultUI runs before the icon and brush assignments below, so those assignments
            // are the last ones made to these elements.
            PageViewUtils.SetDefaultUI(this);

            // Both images are looked up by base name and extension on each skin change.
            ImageAppIcon.Source = PageViewUtils.GetImage("app_icon", ".png");
            BtnCloseImage.Source = PageViewUtils.GetImage("btn_close", ".png");

            // 肤色更改
            if(ConfigManager.Instance.IsSkinLightType())
            {
                // The light skin gets black text; any other skin falls to the else branch and gets
                // white. One brush instance is shared by every element in the branch.
                SolidColorBrush curColor = new SolidColorBrush(Colors.Black);
                LabelTitle.Foreground = curColor;

                BtnOpenRestartEnable.Foreground = curColor;
                LabelRestartSep.Foreground = curColor;
                BtnOpenRestartDisable.Foreground = curColor;

                BtnAutoUpdateEnable.Foreground = curColor;
                LabelUpdateSep.Foreground = curColor;
                BtnAutoUpdateDisable.Foreground = curColor;

                LabelLanguage.Foreground = curColor;
                BtnLanEnglish.Foreground = curColor;
                LabelEnglishSep.Foreground = curColor;
                BtnLanESP.Foreground = curColor;
                LabelESPSep.Foreground = curColor;
                BtnLanFra.Foreground = curColor;
                LabelFraSep.Foreground = curColor;
                BtnLanMan.Foreground = curColor;

                BtnSkinDark.Foreground = curColor;
                LabelSkinSep.Foreground = curColor;
                BtnSkinLight.Foreground = curColor;

                LabelVersion.Foreground = curColor;
            }
            else
            {
                // The same element list as the light branch, so any control added to one branch
                // must be added to the other.
                SolidColorBrush curColor = new SolidColorBrush(Colors.White);
                LabelTitle.Foreground = curColor;

                BtnOpenRestartEnable.Foreground = curColor;
                LabelRestartSep.Foreground = curColor;
                BtnOpenRestartDisable.Foreground = curColor;

                BtnAutoUpdateEnable.Foreground = curColor;
                LabelUpdateSep.Foreground = curColor;
                BtnAutoUpdateDisable.Foreground = curColor;

                LabelLanguage.Foreground = curColor;
                BtnLanEnglish.Foreground = curColor;
                LabelEnglishSep.Foreground = curColor;
                BtnLanESP.Foreground = curColor;
                LabelESPSep.Foreground = curColor;
                BtnLanFra.Foreground = curColor;
                LabelFraSep.Foreground = curColor;
                BtnLanMan.Foreground = curColor;

                BtnSkinDark.Foreground = curColor;
                LabelSkinSep.Foreground = curColor;
                BtnSkinLight.Foreground = curColor;

                LabelVersion.Foreground = curColor;
            }
        }

        /// <summary>
        /// 更新语言
        /// </summary>
        private void UpdateLanguage()
        {
            // The title is reassigned from the localised string before the suffixes are appended,
            // so repeated calls do not stack them. With a debug environment and logging on it
            // reads "<title> (Test Env) (Log Open)".
            LabelTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.Setting_AppSetingTitle);
            if(HttpApiUtils.IsEnvDebug())
            {
                LabelTitle.Text += " (Test Env)";
            }
            if(ConfigManager.IsLogEnable)
            {
                LabelTitle.Text += " (Log Open)";
            }

            // Every button and label text is looked up again, so all of them follow the language
            // currently stored.
            BtnOpenRestartEnable.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_OnRestartEnable);
            BtnOpenRestartDisable.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_OnRestartDisable);
            BtnAutoUpdateEnable.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_AutoUpdateEnable);
            BtnAutoUpdateDisable.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_AutoUpdateDisable);
            LabelLanguage.Text = PageViewUtils.GetLanguageString(TextConstUtils.Setting_LanguageTitle);
            BtnLanEnglish.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_LanEnTitle);
            BtnLanESP.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_LanEspTitle);
            BtnLanFra.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_LanFraTitle);
            BtnLanMan.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_LanManTitle);

            BtnSkinDark.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_SkinTypeDark);
            BtnSkinLight.Content = PageViewUtils.GetLanguageString(TextConstUtils.Setting_SkinTypeLight);

            // The version label has a localised prefix, so it is rebuilt together with the other
            // texts.
            UpdateVersionInfo();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            // Closing goes through the static MainViewModel.PopPage rather than this view, so the
            // page stack decides what is shown next.
            MainViewModel.PopPage();
        }
    }
}

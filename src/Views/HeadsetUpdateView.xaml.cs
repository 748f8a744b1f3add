/*
 * Drives a page that shows the current dongle and headset firmware versions, offers a firmware
 * file for each, either from a version check or picked locally, and reports upgrade progress. On
 * load it resets the page, asks the device manager for product and version data, and starts a
 * firmware version check. Version replies come back through DeviceDataUpdated, and check results
 * come back through UpgradeVersionHandle. UpgradeVersionHandle stores the offered file path in a
 * per-device field, and the Update buttons hand that path to the device manager together with a
 * progress handler. Device and upgrade callbacks can be raised from any thread, so they apply
 * their control changes through a dispatcher.
 */
using QuadeRex.Config;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Upgrade;
using QuadeRex.Upgrade.Models;
using QuadeRex.Utils;
using QuadeRex.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuadeRex.Views
{
    /// <summary>
    /// Interaction logic for HeadsetUpdateView.xaml
    /// </summary>
    public partial class HeadsetUpdateView : UserControl
    {
        /// <summary>
        /// Prefix passed to LogUtil so this page's log lines can be told apart.
        /// </summary>
        private static readonly string TAG = "HeadsetUpdateView";

        /// <summary>
        /// One dialog instance serves both local-update buttons, and each click sets its filter
        /// again before showing it.
        /// </summary>
        private Microsoft.Win32.OpenFileDialog openFileDialog;
        /// <summary>
        /// Path of the dongle firmware file offered by the version check. Empty means no upgrade is
        /// offered, and it becomes null once a dongle upgrade finishes. DongleBtnUpdateClick treats
        /// both empty and null as nothing to do.
        /// </summary>
        private string dongleUpgradeVersionFilePath;
        /// <summary>
        /// Headset counterpart of dongleUpgradeVersionFilePath, with the same empty and null
        /// meanings, read by HeadsetBtnUpdateClick.
        /// </summary>
        private string deviceUpgradeVersionFilePath;

        public HeadsetUpdateView()
        {
            // Must run before UpdateSkinType and UpdateLanguage, because both write to named
            // controls that InitializeComponent creates.
            InitializeComponent();

            UpdateSkinType();
            UpdateLanguage();

            openFileDialog = new Microsoft.Win32.OpenFileDialog();

            // Skin and language changes restyle or relabel the page in place. Their handlers call
            // UpdateSkinType and UpdateLanguage directly, with no dispatcher.
            ConfigManager.Instance.AddConfigSkinTypeChangedCallback(ConfigSkinTypeChangedHandle);
            ConfigManager.Instance.AddConfigLanguageTypeChangedCallback(ConfigLanguageTypeChangedHandle);

            // Version replies requested in ViewLoaded arrive through this callback. ViewUnloaded
            // removes neither this nor the config callbacks.
            DeviceManager.Instance.AddDeviceDataUpdatedCallback(DeviceDataUpdated);
        }

        /// <summary>
        /// Runs each time the control is loaded and puts both sections back into their idle state
        /// before new data arrives.
        /// </summary>
        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            LogUtil.Info(TAG, "ViewLoaded");

            // Shows whatever versions are already cached. Fresher values replace them when the
            // requests further down are answered.
            UpdateHeadsetValueInfo();
            UpdateAvailableInfo();

            // When local upgrade is off, the local-file buttons are Hidden rather than Collapsed,
            // so the layout keeps their space.
            if (ConfigManager.Instance.IsSupportLocalUpgrade())
            {
                BtnDongleLocalUpdate.Visibility = Visibility.Visible;
                BtnHeadsetLocalUpdate.Visibility = Visibility.Visible;
            }
            else
            {
                BtnDongleLocalUpdate.Visibility = Visibility.Hidden;
                BtnHeadsetLocalUpdate.Visibility = Visibility.Hidden;
            }

            // Clears the progress bars, percentages and status text left over from an earlier
            // upgrade while this control was loaded.
            LabelDongleFWUpdateStatus.Visibility = Visibility.Hidden;
            LabelHeadsetFWUpdateStatus.Visibility = Visibility.Hidden;
            ProgressBarDongleBG.Visibility = Visibility.Hidden;
            ProgressBarHeadsetBG.Visibility = Visibility.Hidden;
            ProgressBarDongleUpgrade.Visibility = Visibility.Hidden;
            ProgressBarHeadsetUpgrade.Visibility = Visibility.Hidden;
            ProgressBarDongleUpgrade.Value = 0;
            ProgressBarHeadsetUpgrade.Value = 0;

            LabelDongleProgressText.Visibility = Visibility.Hidden;
            LabelHeadsetProgressText.Visibility = Visibility.Hidden;
            LabelDongleProgressText.Text = "";
            LabelHeadsetProgressText.Text = "";

            LabelDongleFWUpdateStatus.Text = "";
            LabelHeadsetFWUpdateStatus.Text = "";

            // Requests product and version data. Replies come back later through
            // DeviceDataUpdated, which refreshes the labels only for the two version data types.
            DeviceManager.Instance.SendDongleProductGetCMD();
            DeviceManager.Instance.SendHeadsetDeviceProductGetCMD();
            DeviceManager.Instance.SendDongleVersionGetCMD();
            DeviceManager.Instance.SendHeadsetDeviceVersionGetCMD();

            // Cleared before the check so the Update buttons do nothing until UpgradeVersionHandle
            // supplies a path.
            dongleUpgradeVersionFilePath = "";
            deviceUpgradeVersionFilePath = "";

            // Results arrive through UpgradeVersionHandle, which decides which update controls
            // become visible for each firmware type.
            UpgradeVersionManager.Instance.CheckFirmwareVersion(UpgradeVersionHandle);
        }

        /// <summary>
        /// Only logs. Whatever state it leaves behind is reset again by the next ViewLoaded.
        /// </summary>
        private void ViewUnloaded(object sender, RoutedEventArgs e)
        {
            LogUtil.Info(TAG, "ViewUnloaded");
        }

        /// <summary>
        /// Filters device data notifications down to the two version replies. Other types, such as
        /// product info, only produce the two log lines.
        /// </summary>
        private void DeviceDataUpdated(DeviceDataTypeEnum dataType)
        {
            LogUtil.Info(TAG, "DeviceDataUpdated dataType = " + dataType.ToString() + ", begin");

            if (DeviceDataTypeEnum.HeadsetDeviceVersionInfoGet == dataType
                || DeviceDataTypeEnum.HeadsetDongleVersionInfoGet == dataType)
            {
                // Invoke runs the refresh on the UI thread, where the labels can be touched, and
                // blocks the caller until it finishes.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    UpdateHeadsetValueInfo();
                });
            }

            LogUtil.Info(TAG, "DeviceDataUpdated dataType = " + dataType.ToString() + ", end");
        }

        /// <summary>
        /// Applies the light or dark palette. The text elements set here share the single brush
        /// created for LabelDongleFWTitle, and the panels and buttons share the background brush of
        /// DongleFWBG, so adding an element needs only one assignment in each branch.
        /// </summary>
        private void UpdateSkinType()
        {
            // Called before the assignments below, so any value it sets on these same properties
            // is overwritten by them.
            PageViewUtils.SetDefaultUI(this);

            if (ConfigManager.Instance.IsSkinLightType())
            {
                // Light skin: a pale fill, black text and a light grey border.
                DongleFWBG.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(249), Convert.ToByte(248), Convert.ToByte(248)));
                HeadsetFWBG.Background = DongleFWBG.Background;
                BtnDongleUpdate.Background = DongleFWBG.Background;
                BtnHeadsetUpdate.Background = DongleFWBG.Background;
                LabelDongleFWTitle.Foreground = new SolidColorBrush(Colors.Black);
                LabelDongleFWVersionTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWVersionValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWVersionTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWVersionValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateTips.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateTips.Foreground = LabelDongleFWTitle.Foreground;
                BtnDongleUpdate.Foreground = LabelDongleFWTitle.Foreground;
                BtnHeadsetUpdate.Foreground = LabelDongleFWTitle.Foreground;
                DongleFWBG.BorderBrush = new SolidColorBrush(Color.FromRgb(Convert.ToByte(234), Convert.ToByte(234), Convert.ToByte(234)));
                HeadsetFWBG.BorderBrush = DongleFWBG.BorderBrush;

                BtnDongleLocalUpdate.Background = HeadsetFWBG.Background;
                BtnHeadsetLocalUpdate.Background = HeadsetFWBG.Background;
                BtnDongleLocalUpdate.Foreground = LabelDongleFWTitle.Foreground;
                BtnHeadsetLocalUpdate.Foreground = LabelDongleFWTitle.Foreground;

                LabelDongleProgressText.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetProgressText.Foreground = LabelDongleFWTitle.Foreground;
            }
            else
            {
                // Dark skin: a near-black fill, white text and a slightly lighter grey border.
                DongleFWBG.Background = new SolidColorBrush(Color.FromRgb(Convert.ToByte(34), Convert.ToByte(34), Convert.ToByte(34)));
                HeadsetFWBG.Background = DongleFWBG.Background;
                BtnDongleUpdate.Background = DongleFWBG.Background;
                BtnHeadsetUpdate.Background = DongleFWBG.Background;
                LabelDongleFWTitle.Foreground = new SolidColorBrush(Colors.White);
                LabelDongleFWVersionTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWVersionValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWVersionTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWVersionValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelDongleFWUpdateTips.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateTitle.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateValue.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetFWUpdateTips.Foreground = LabelDongleFWTitle.Foreground;
                BtnDongleUpdate.Foreground = LabelDongleFWTitle.Foreground;
                BtnHeadsetUpdate.Foreground = LabelDongleFWTitle.Foreground;
                DongleFWBG.BorderBrush = new SolidColorBrush(Color.FromRgb(Convert.ToByte(64), Convert.ToByte(64), Convert.ToByte(64)));
                HeadsetFWBG.BorderBrush = DongleFWBG.BorderBrush;

                BtnDongleLocalUpdate.Background = HeadsetFWBG.Background;
                BtnHeadsetLocalUpdate.Background = HeadsetFWBG.Background;
                BtnDongleLocalUpdate.Foreground = LabelDongleFWTitle.Foreground;
                BtnHeadsetLocalUpdate.Foreground = LabelDongleFWTitle.Foreground;

                LabelDongleProgressText.Foreground = LabelDongleFWTitle.Foreground;
                LabelHeadsetProgressText.Foreground = LabelDongleFWTitle.Foreground;
            }

        }

        /// <summary>
        /// Sets only the section and column titles. Button captions and tip texts are set
        /// elsewhere, by UpdateAvailableInfo, the upgrade handlers and UpgradeVersionHandle.
        /// </summary>
        private void UpdateLanguage()
        {
            LabelDongleFWTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_DongleFWTitle);
            LabelHeadsetFWTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_HeadsetFWTitle);
            // The current and available titles use the same text keys in both sections.
            LabelDongleFWVersionTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_CurrentFirmwareTitle);
            LabelDongleFWUpdateTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_AvailableFirmwareTitle);
            LabelHeadsetFWVersionTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_CurrentFirmwareTitle);
            LabelHeadsetFWUpdateTitle.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_AvailableFirmwareTitle);
        }

        /// <summary>
        /// The skinType argument is not read, because UpdateSkinType asks ConfigManager for the
        /// current skin itself.
        /// </summary>
        private void ConfigSkinTypeChangedHandle(int skinType)
        {
            UpdateSkinType();
        }

        /// <summary>
        /// The languageType argument is not read, because UpdateLanguage looks up each string
        /// through PageViewUtils itself.
        /// </summary>
        private void ConfigLanguageTypeChangedHandle(int languageType)
        {
            UpdateLanguage();
        }

        /// <summary>
        /// Fills the current version labels from the device manager's cached model. If the model or
        /// its headset part is null, nothing changes. The dongle version is shown whether or not
        /// the headset is online, while an offline headset leaves its own label untouched and
        /// raises the offline message instead.
        /// </summary>
        private void UpdateHeadsetValueInfo()
        {
            DeviceDataModel deviceDataModel = DeviceManager.Instance.DeviceDataModel();
            if (deviceDataModel != null && deviceDataModel.HeadsetDataModel != null)
            {
                HeadsetDataModel headsetDataModel = deviceDataModel.HeadsetDataModel;
                if (headsetDataModel.DongleVersionData != null)
                {
                    // VersionFormat turns the raw version bytes from the reply into the label
                    // text. A missing reply blanks the label.
                    LabelDongleFWVersionValue.Text = HeadsetCMDDataUtil.VersionFormat(headsetDataModel.DongleVersionData.Version);
                }
                else
                {
                    LabelDongleFWVersionValue.Text = "";
                }

                // This runs on load and again on each version reply, so an offline headset can
                // raise the message more than once.
                if (headsetDataModel.IsOnline)
                {
                    if (headsetDataModel.DeviceVersionData != null)
                    {
                        LabelHeadsetFWVersionValue.Text = HeadsetCMDDataUtil.VersionFormat(headsetDataModel.DeviceVersionData.Version);
                    }
                    else
                    {
                        LabelHeadsetFWVersionValue.Text = "";
                    }

                }
                else
                {
                    MessageBoxUtils.ShowHeadsetOffline();
                }
            }
        }

        /// <summary>
        /// Hides the available-firmware rows and Update buttons again and re-enables the four
        /// buttons that the upgrade handlers disable, so UpgradeVersionHandle starts from a known
        /// state.
        /// </summary>
        private void UpdateAvailableInfo()
        {
            LabelDongleFWUpdateTitle.Visibility = Visibility.Hidden;
            LabelDongleFWUpdateValue.Visibility = Visibility.Hidden;
            LabelDongleFWUpdateTips.Visibility = Visibility.Hidden;
            LabelHeadsetFWUpdateTitle.Visibility = Visibility.Hidden;
            LabelHeadsetFWUpdateValue.Visibility = Visibility.Hidden;
            LabelHeadsetFWUpdateTips.Visibility = Visibility.Hidden;
            BtnDongleUpdate.Visibility = Visibility.Hidden;
            BtnHeadsetUpdate.Visibility = Visibility.Hidden;

            BtnDongleUpdate.IsEnabled = true;
            BtnHeadsetUpdate.IsEnabled = true;
            BtnDongleLocalUpdate.IsEnabled = true;
            BtnHeadsetLocalUpdate.IsEnabled = true;
            // Resets the caption that the upgrade handlers change to the updating or restart
            // title.
            BtnDongleUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusBeginUpdateTitle);
            BtnHeadsetUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusBeginUpdateTitle);
            LabelDongleFWUpdateStatus.Text = "";
            LabelHeadsetFWUpdateStatus.Text = "";
        }

        /// <summary>
        /// Leaves the page through the view model's page stack.
        /// </summary>
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.PopPage();
        }

        /// <summary>
        /// Only starts when UpgradeVersionHandle has stored a path. An empty or null path,
        /// including the null set after a finished upgrade, makes the click do nothing.
        /// </summary>
        private void DongleBtnUpdateClick(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(dongleUpgradeVersionFilePath))
            {
                // Progress and the final state come back through DongleUpgradeHandle.
                DeviceManager.Instance.UpgradeDongle(dongleUpgradeVersionFilePath, DongleUpgradeHandle);
            }
        }

        /// <summary>
        /// Lets the user pick a dongle .bin file and starts the upgrade at once, with no check that
        /// the headset is online.
        /// </summary>
        private void DongleBtnLocalUpdateClick(object sender, RoutedEventArgs e)
        {
            // The filter is set on every click because the dialog is shared with the headset
            // button.
            openFileDialog.Filter = "二进制文件(*.bin) | *.bin";
            // ShowDialog returns false when the user cancels, and in that case the rest is
            // skipped.
            if (openFileDialog.ShowDialog().Value)
            {
                string path = openFileDialog.FileName;

                // The device manager decides whether the file is dongle firmware. A file that
                // fails this check is only logged, with no message to the user.
                if (DeviceManager.Instance.IsDongleFile(path))
                {
                    // The version read from the file is shown in the available row, so the user
                    // sees what is being written.
                    byte[] version = DeviceManager.Instance.ReadFWFileVersion(path);

                    LabelDongleFWUpdateTitle.Visibility = Visibility.Visible;
                    LabelDongleFWUpdateValue.Visibility = Visibility.Visible;
                    LabelDongleFWUpdateTips.Visibility = Visibility.Visible;
                    LabelDongleFWUpdateValue.Text = HeadsetCMDDataUtil.VersionFormat(version);

                    // Passes the picked path directly, and dongleUpgradeVersionFilePath is not
                    // changed here.
                    DeviceManager.Instance.UpgradeDongle(path, DongleUpgradeHandle);
                }
                else
                {
                    LogUtil.Info(TAG, "This file doesn\'t dongle bin fw");
                }
            }
        }

        /// <summary>
        /// Same rule as DongleBtnUpdateClick, using the headset path and HeadsetUpgradeHandle.
        /// </summary>
        private void HeadsetBtnUpdateClick(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(deviceUpgradeVersionFilePath))
            {
                DeviceManager.Instance.UpgradeHeadset(deviceUpgradeVersionFilePath, HeadsetUpgradeHandle);
            }
        }

        /// <summary>
        /// Unlike the dongle variant, nothing happens here, not even the dialog, unless the cached
        /// model reports the headset online.
        /// </summary>
        private void HeadsetBtnLocalUpdateClick(object sender, RoutedEventArgs e)
        {
            DeviceDataModel deviceDataModel = DeviceManager.Instance.DeviceDataModel();
            // A null model, a null headset part or an offline headset all fall through silently.
            if (deviceDataModel != null && deviceDataModel.HeadsetDataModel != null && deviceDataModel.HeadsetDataModel.IsOnline)
            {
                openFileDialog.Filter = "二进制文件(*.bin) | *.bin";
                if (openFileDialog.ShowDialog().Value)
                {
                    string path = openFileDialog.FileName;

                    // Same file check and version display as the dongle path, but using the
                    // headset file test and the headset labels.
                    if (DeviceManager.Instance.IsHeadsetFile(path))
                    {
                        byte[] version = DeviceManager.Instance.ReadFWFileVersion(path);

                        LabelHeadsetFWUpdateTitle.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateValue.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateTips.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateValue.Text = HeadsetCMDDataUtil.VersionFormat(version);

                        DeviceManager.Instance.UpgradeHeadset(path, HeadsetUpgradeHandle);
                    }
                    else
                    {
                        LogUtil.Info(TAG, "This file doesn\'t headset bin fw");
                    }
                }
            }
        }

        /// <summary>
        /// Maps each dongle upgrade status to the page state. The raw enum name is shown as status
        /// text for every status, including statuses not tested below, which change nothing else.
        /// </summary>
        private void DongleUpgradeHandle(UpgradeStatusEnum updateStatus, int percent)
        {
            this.Dispatcher.Invoke(() =>
            {
                LogUtil.Info(TAG, "DongleUpdateHandle update status = " + updateStatus.ToString());

                LabelDongleFWUpdateStatus.Text = updateStatus.ToString();

                if (UpgradeStatusEnum.DongleUpgradeStart == updateStatus)
                {
                    // All four buttons are disabled so neither device can be upgraded again from
                    // this page while this upgrade runs. Only UpdateAvailableInfo, on the next
                    // load, enables them again.
                    BtnDongleUpdate.IsEnabled = false;
                    BtnHeadsetUpdate.IsEnabled = false;
                    BtnDongleLocalUpdate.IsEnabled = false;
                    BtnHeadsetLocalUpdate.IsEnabled = false;

                    ProgressBarDongleUpgrade.Visibility = Visibility.Visible;
                    ProgressBarDongleBG.Visibility = Visibility.Visible;
                    LabelDongleProgressText.Visibility = Visibility.Visible;
                    // The bar is made visible here, but its value is left as it was until the
                    // first write or migration status.
                    LabelDongleProgressText.Text = percent.ToString() + "%";
                    BtnDongleUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusUpdatingTitle);
                }
                else if (UpgradeStatusEnum.DongleUpgradeFinish == updateStatus)
                {
                    // The buttons stay disabled after finishing, and the caption switches to the
                    // restart title.
                    BtnDongleUpdate.IsEnabled = false;
                    BtnHeadsetUpdate.IsEnabled = false;
                    BtnDongleLocalUpdate.IsEnabled = false;
                    BtnHeadsetLocalUpdate.IsEnabled = false;

                    ProgressBarDongleUpgrade.Value = percent;
                    LabelDongleProgressText.Text = percent.ToString() + "%";
                    BtnDongleUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusRestartTitle);

                    // The file named by the stored path is deleted and the path set to null, so a
                    // later click on Update finds nothing to send.
                    FileUtils.DeleteFile(dongleUpgradeVersionFilePath);
                    dongleUpgradeVersionFilePath = null;
                }
                else if (UpgradeStatusEnum.DongleUpgradeWriteData == updateStatus
                    || UpgradeStatusEnum.DongleUpgradeDataMigration == updateStatus)
                {
                    // Write and migration phases drive the same bar. For example, a percent of 45
                    // sets the bar value to 45 and the text to "45%".
                    ProgressBarDongleUpgrade.Value = percent;
                    LabelDongleProgressText.Text = percent.ToString() + "%";
                }
            });
        }

        /// <summary>
        /// Mirrors DongleUpgradeHandle for the headset section, using the headset statuses,
        /// controls and stored path.
        /// </summary>
        private void HeadsetUpgradeHandle(UpgradeStatusEnum updateStatus, int percent)
        {
            this.Dispatcher.Invoke(() =>
            {
                LogUtil.Info(TAG, "HeadsetUpdateHandle update status = " + updateStatus.ToString());

                LabelHeadsetFWUpdateStatus.Text = updateStatus.ToString();

                if (UpgradeStatusEnum.HeadsetUpgradeStart == updateStatus)
                {
                    // The dongle buttons are disabled too, so the two upgrades cannot overlap when
                    // started from this page.
                    BtnHeadsetUpdate.IsEnabled = false;
                    BtnDongleUpdate.IsEnabled = false;
                    BtnDongleLocalUpdate.IsEnabled = false;
                    BtnHeadsetLocalUpdate.IsEnabled = false;

                    ProgressBarHeadsetUpgrade.Visibility = Visibility.Visible;
                    ProgressBarHeadsetBG.Visibility = Visibility.Visible;
                    LabelHeadsetProgressText.Visibility = Visibility.Visible;
                    LabelHeadsetProgressText.Text = percent.ToString() + "%";
                    BtnHeadsetUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusUpdatingTitle);
                }
                else if (UpgradeStatusEnum.HeadsetUpgradeFinish == updateStatus)
                {
                    BtnHeadsetUpdate.IsEnabled = false;
                    BtnDongleUpdate.IsEnabled = false;
                    BtnDongleLocalUpdate.IsEnabled = false;
                    BtnHeadsetLocalUpdate.IsEnabled = false;

                    ProgressBarHeadsetUpgrade.Value = percent;
                    LabelHeadsetProgressText.Text = percent.ToString() + "%";
                    BtnHeadsetUpdate.Content = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateStatusRestartTitle);

                    // Deletes the file named by the version check and nulls the path, which
                    // HeadsetBtnUpdateClick then treats as nothing to upgrade.
                    FileUtils.DeleteFile(deviceUpgradeVersionFilePath);
                    deviceUpgradeVersionFilePath = null;
                }
                else if (UpgradeStatusEnum.HeadsetUpgradeWriteData == updateStatus
                    || UpgradeStatusEnum.HeadsetUpgradeDataMigration == updateStatus)
                {
                    // The percent goes straight to the bar and the text, as in the dongle handler.
                    ProgressBarHeadsetUpgrade.Value = percent;
                    LabelHeadsetProgressText.Text = percent.ToString() + "%";
                }
            });
        }

        /// <summary>
        /// Public, and passed as the callback to CheckFirmwareVersion in ViewLoaded. Each branch
        /// sets, on the UI thread, the visibility of one section's update controls and that
        /// section's stored file path. A status other than the ones tested for a known type leaves
        /// the page unchanged.
        /// </summary>
        public void UpgradeVersionHandle(UpgradeVersionTypeEnum type, UpgradeVersionStatusEnum status, UpgradeFirmwareVersionData versionData, string filepath)
        {
            LogUtil.Info(TAG, "type = " + type.ToString() + ", status = " + status.ToString() + ", filepath = " + filepath);
            if (UpgradeVersionTypeEnum.HeadsetDongle == type)
            {
                if (UpgradeVersionStatusEnum.VersionEqual == status
                    || UpgradeVersionStatusEnum.VersionLatest == status)
                {
                    // Up to date: only the tip row stays visible, showing the up-to-date text, and
                    // the path is cleared so Update does nothing.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnDongleUpdate.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateTitle.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateValue.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateTips.Visibility = Visibility.Visible;
                        LabelDongleFWUpdateTips.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateToDate);
                        ProgressBarDongleUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarDongleBG.Visibility = Visibility.Hidden;
                        LabelDongleProgressText.Visibility = Visibility.Hidden;

                        dongleUpgradeVersionFilePath = "";
                    });
                }
                else if (UpgradeVersionStatusEnum.VersionNeedUpgrade == status)
                {
                    // An upgrade is available: the Update button and the available row appear, and
                    // the progress controls stay hidden until DongleUpgradeHandle reports a start.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnDongleUpdate.Visibility = Visibility.Visible;
                        LabelDongleFWUpdateTitle.Visibility = Visibility.Visible;
                        LabelDongleFWUpdateValue.Visibility = Visibility.Visible;
                        LabelDongleFWUpdateTips.Visibility = Visibility.Visible;
                        ProgressBarDongleUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarDongleBG.Visibility = Visibility.Hidden;
                        LabelDongleProgressText.Visibility = Visibility.Hidden;
                        
                        // The path is kept only when version details came with it. Without them,
                        // the tips are blanked, the path is cleared, and the value label keeps
                        // whatever text it had.
                        if (versionData != null)
                        {
                            dongleUpgradeVersionFilePath = filepath;
                            LabelDongleFWUpdateValue.Text = versionData.VersionName;
                            LabelDongleFWUpdateTips.Text = versionData.Content;
                        }
                        else
                        {
                            LabelDongleFWUpdateTips.Text = "";
                            dongleUpgradeVersionFilePath = "";
                        }
                    });
                }
                else if (UpgradeVersionStatusEnum.VersionDownloadFailed == status)
                {
                    // Failed download: the whole available section is hidden and the path cleared,
                    // so no upgrade is offered.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnDongleUpdate.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateTitle.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateValue.Visibility = Visibility.Hidden;
                        LabelDongleFWUpdateTips.Visibility = Visibility.Hidden;
                        ProgressBarDongleUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarDongleBG.Visibility = Visibility.Hidden;
                        LabelDongleProgressText.Visibility = Visibility.Hidden;

                        LabelDongleFWUpdateTips.Text = "";
                        dongleUpgradeVersionFilePath = "";
                    });
                }
            }
            else if (UpgradeVersionTypeEnum.HeadsetDevice == type)
            {
                // Same three outcomes as the dongle branch, applied to the headset controls and
                // deviceUpgradeVersionFilePath.
                if (UpgradeVersionStatusEnum.VersionEqual == status
                    || UpgradeVersionStatusEnum.VersionLatest == status)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnHeadsetUpdate.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateTitle.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateValue.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateTips.Visibility = Visibility.Visible;
                        ProgressBarHeadsetUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarHeadsetBG.Visibility = Visibility.Hidden;
                        LabelHeadsetProgressText.Visibility = Visibility.Hidden;

                        LabelHeadsetFWUpdateTips.Text = PageViewUtils.GetLanguageString(TextConstUtils.HeadsetUpdate_UpdateToDate);
                        deviceUpgradeVersionFilePath = "";
                    });
                }
                else if (UpgradeVersionStatusEnum.VersionNeedUpgrade == status)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnHeadsetUpdate.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateTitle.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateValue.Visibility = Visibility.Visible;
                        LabelHeadsetFWUpdateTips.Visibility = Visibility.Visible;
                        ProgressBarHeadsetUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarHeadsetBG.Visibility = Visibility.Hidden;
                        LabelHeadsetProgressText.Visibility = Visibility.Hidden;

                        // As in the dongle branch, the path is stored only together with version
                        // details.
                        if (versionData != null)
                        {
                            deviceUpgradeVersionFilePath = filepath;
                            LabelHeadsetFWUpdateValue.Text = versionData.VersionName;
                            LabelHeadsetFWUpdateTips.Text = versionData.Content;
                        }
                        else
                        {
                            deviceUpgradeVersionFilePath = "";
                            LabelHeadsetFWUpdateTips.Text = "";
                        }
                    });
                }
                else if (UpgradeVersionStatusEnum.VersionDownloadFailed == status)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BtnHeadsetUpdate.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateTitle.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateValue.Visibility = Visibility.Hidden;
                        LabelHeadsetFWUpdateTips.Visibility = Visibility.Hidden;
                        ProgressBarHeadsetUpgrade.Visibility = Visibility.Hidden;
                        ProgressBarHeadsetBG.Visibility = Visibility.Hidden;
                        LabelHeadsetProgressText.Visibility = Visibility.Hidden;

                        LabelHeadsetFWUpdateTips.Text = "";
                        deviceUpgradeVersionFilePath = "";
                    });
                }
            }
            else
            {
                // Any other type resets the headset section to the hidden, no-upgrade state, and
                // the dongle section is not touched.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BtnHeadsetUpdate.Visibility = Visibility.Hidden;
                    LabelHeadsetFWUpdateTitle.Visibility = Visibility.Hidden;
                    LabelHeadsetFWUpdateValue.Visibility = Visibility.Hidden;
                    LabelHeadsetFWUpdateTips.Visibility = Visibility.Hidden;
                    ProgressBarHeadsetUpgrade.Visibility = Visibility.Hidden;
                    ProgressBarHeadsetBG.Visibility = Visibility.Hidden;
                    LabelHeadsetProgressText.Visibility = Visibility.Hidden;

                    LabelHeadsetFWUpdateTips.Text = "";
                    deviceUpgradeVersionFilePath = "";
                });
            }
        }
    }
}

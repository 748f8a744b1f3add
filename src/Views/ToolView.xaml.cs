/*
 * Hosts a WPF test page that drives a headset and its dongle through the DeviceManager singleton.
 * The constructor sends LogUtil output to a scrolling text box, initialises the manager and
 * subscribes to its connection and data callbacks. Those callbacks hop onto the UI thread and
 * repaint labels from the manager's current HeadsetDataModel. Button handlers log their caption
 * and send get or set commands. Set handlers parse the same text boxes that
 * DeviceDataUpdatedHandle fills, so reading, editing and writing a setting all go through one
 * field. Two firmware buttons pick a .bin file and show upgrade status through a callback for each
 * target.
 */
using QuadeRex.Device.Command.Headset.Models.Data;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Enums;
using QuadeRex.Utils;
using QuadeRex.ViewModels;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuadeRex.Views
{

    public partial class ToolView : UserControl
    {
        /// <summary>
        /// Source tag passed to every LogUtil.Info call from this view.
        /// </summary>
        private static readonly String TAG = "ToolView";

        /// <summary>
        /// One dialog instance serves both the dongle and headset upgrade buttons; each click
        /// resets its Filter before showing it.
        /// </summary>
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Runs in a fixed order: the log callback first, then manager Init, then callback
        /// registration, then reading the timer interval. Any logging that happens after
        /// SetCallback can reach the on-screen log. Subscriptions are added only after Init has
        /// returned.
        /// </summary>
        public ToolView()
        {
            InitializeComponent();
            PageViewUtils.SetDefaultUI(this);

            LogUtil.SetCallback(LogInfoCallbackHandle);
            LogUtil.Info(TAG, "log init finish");

            // Manager initialisation must precede the Add…Callback registrations and the
            // ReadThreadTimeInterval read below, since all of them go through the same singleton.
            DeviceManager.Instance.Init();
            LogUtil.Info(TAG, "device init finish");

            DeviceManager.Instance.AddDeviceConnectStatusChangedCallback(DeviceConnectStatusChangedHandle);
            DeviceManager.Instance.AddDeviceDataUpdatedCallback(DeviceDataUpdatedHandle);
            LogUtil.Info(TAG, "device callback");

            // Seeds the interval text box with the manager's current value. The timer buttons read
            // it back from here, so an untouched field round-trips the same interval.
            LabelTimerMilliSecond.Text = DeviceManager.Instance.ReadThreadTimeInterval.ToString();

            openFileDialog = new OpenFileDialog();

            LogUtil.Info(TAG, "init finish");
        }

        /// <summary>
        /// Repaints everything from the manager's current state, because connection or data changes
        /// may have happened before the view was shown. Both handlers ignore their argument and
        /// re-query the manager, so passing the current status and DeviceDataTypeEnum.Invalid just
        /// forces a full refresh.
        /// </summary>
        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            LogUtil.Info(TAG, "ViewLoaded");

            BtnTimerStatusUpdate();
            DeviceConnectStatusChangedHandle(DeviceManager.Instance.DeviceConnectStatus());
            DeviceDataUpdatedHandle(DeviceDataTypeEnum.Invalid);
            // Sent after the refresh above, so the labels show the cached state first.
            DeviceManager.Instance.GetDeviceInfo();
        }

        private void ViewUnloaded(object sender, RoutedEventArgs e)
        {
            LogUtil.Info(TAG, "ViewUnloaded");
        }

        /// <summary>
        /// Log sink registered with LogUtil; may be called from any thread. The outer call is
        /// skipped entirely if there is no Application, because of the null-conditional operator.
        /// The inner Invoke runs the update on this control's own dispatcher.
        /// </summary>
        public void LogInfoCallbackHandle(String content)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    // Caps memory use: once the box exceeds 32768 characters (1024 * 32), the
                    // whole log is wiped before the new content is appended, not trimmed. For
                    // example, at 32769 characters the next message leaves only itself in the box.
                    if (LogText.Text.Length > 1024 * 32)
                    {
                        LogText.Text = "";
                    }

                    // Content is appended as-is, with no separator added here, so any line breaks
                    // must come from the caller.
                    LogText.Text += content;
                    ScrollView.ScrollToBottom();
                });
            });
        }

        /// <summary>
        /// Uses the same two-level dispatch as LogInfoCallbackHandle, so clearing works from any
        /// thread and does nothing when there is no Application.
        /// </summary>
        private void ClearLogInfo()
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    LogText.Text = "";
                });
            });
        }

        private void BtnClearLog_Click(object sender, RoutedEventArgs e)
        {
            ClearLogInfo();
        }

        /// <summary>
        /// Leaves the page through the view model's page stack; the manager callbacks registered in
        /// the constructor stay registered here.
        /// </summary>
        private void BtnClose_Click(object obj, RoutedEventArgs e)
        {
            MainViewModel.PopPage();
        }

        /// <summary>
        /// The status argument is not used; the current status is re-read from the manager inside
        /// the dispatcher call, so the label reflects the state at the time the UI thread runs. The
        /// call is synchronous Invoke, so the raising thread blocks until the label is updated.
        /// </summary>
        public void DeviceConnectStatusChangedHandle(DeviceConnectStatusEnum status)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (DeviceConnectStatusEnum.Connected == DeviceManager.Instance.DeviceConnectStatus())
                {
                    // Any status other than Connected, including intermediate ones, falls through
                    // to the not-connected text below.
                    LabelOpenHIDStatus.Content = "已连接";
                }
                else
                {
                    LabelOpenHIDStatus.Content = "未连接";
                }
            });
        }

        /// <summary>
        /// Repaints every field from the manager's current HeadsetDataModel, whatever dataType
        /// says, so one update refreshes all groups at once. If the model or its headset part is
        /// null, the method returns early and the labels keep their previous values. Otherwise each
        /// group whose data is null is blanked, so a blank field means no data has been received
        /// for it.
        /// </summary>
        public void DeviceDataUpdatedHandle(DeviceDataTypeEnum dataType)
        {
            this.Dispatcher.Invoke(() =>
            {
                DeviceDataModel deviceDataModel = DeviceManager.Instance.DeviceDataModel();
                if (deviceDataModel == null)
                {
                    return;
                }

                HeadsetDataModel headsetDataModel = deviceDataModel.HeadsetDataModel;
                if (headsetDataModel == null)
                {
                    return;
                }

                if (headsetDataModel.DeviceProductData != null)
                {
                    // Product and version text comes from HeadsetCMDDataUtil formatters; battery
                    // level below is assigned as an object, so the label's own conversion decides
                    // how it is shown.
                    LabelDeviceProduct.Content = HeadsetCMDDataUtil.ProductFormat(headsetDataModel.DeviceProductData);
                }
                else
                {
                    LabelDeviceProduct.Content = "";
                }

                if (headsetDataModel.DeviceVersionData != null)
                {
                    LabelDeviceVersion.Content = HeadsetCMDDataUtil.VersionFormat(headsetDataModel.DeviceVersionData.Version);
                }
                else
                {
                    LabelDeviceVersion.Content = "";
                }

                if (headsetDataModel.DongleProductData != null)
                {
                    LabelDongleProduct.Content = HeadsetCMDDataUtil.ProductFormat(headsetDataModel.DongleProductData);
                }
                else
                {
                    LabelDongleProduct.Content = "";
                }

                if (headsetDataModel.DongleVersionData != null)
                {
                    LabelDongleVersion.Content = HeadsetCMDDataUtil.VersionFormat(headsetDataModel.DongleVersionData.Version);
                }
                else
                {
                    LabelDongleVersion.Content = "";
                }

                if (headsetDataModel.BatteryInfoData != null)
                {
                    LabelBatteryInfo.Content = headsetDataModel.BatteryInfoData.BatteryLevel;
                }
                else
                {
                    LabelBatteryInfo.Content = "";
                }

                if (headsetDataModel.PlayVolumeData != null)
                {
                    LabelMaxVolume.Content = headsetDataModel.PlayVolumeData.MaxVolume.ToString();
                    // Current volume goes into an editable box so BtnSetPlayVolume_Click can send
                    // an edited value back; the maximum is display-only.
                    LabelPlayVolume.Text = headsetDataModel.PlayVolumeData.CurrentVolume.ToString();
                }
                else
                {
                    LabelMaxVolume.Content = "";
                    LabelPlayVolume.Text = "";
                }

                if (headsetDataModel.SafeHearingData != null)
                {
                    LabelSafeHearingLevel.Text = headsetDataModel.SafeHearingData.Level.ToString();
                }
                else
                {
                    LabelSafeHearingLevel.Text = "";
                }

                if (headsetDataModel.MicVolumeData != null)
                {
                    LabelMicVolume.Text = headsetDataModel.MicVolumeData.Volume.ToString();
                }
                else
                {
                    LabelMicVolume.Text = "";
                }

                if (headsetDataModel.VoiceEQData != null)
                {
                    LabelVoiceEQBass.Text = headsetDataModel.VoiceEQData.Bass.ToString();
                    LabelVoiceEQMids.Text = headsetDataModel.VoiceEQData.Mids.ToString();
                    LabelVoiceEQHighs.Text = headsetDataModel.VoiceEQData.Highs.ToString();
                }
                else
                {
                    LabelVoiceEQBass.Text = "";
                    LabelVoiceEQMids.Text = "";
                    LabelVoiceEQHighs.Text = "";
                }

                if (headsetDataModel.HearYourselfVolumeData != null)
                {
                    LabelHearYourselfVolume.Text = headsetDataModel.HearYourselfVolumeData.Volume.ToString();
                }
                else
                {
                    LabelHearYourselfVolume.Text = "";
                }

                if (headsetDataModel.TouchControlData != null)
                {
                    LabelTouchControlClick.Text = headsetDataModel.TouchControlData.ClickKey.ToString();
                    LabelTouchControlDoubleClick.Text = headsetDataModel.TouchControlData.DoubleClickKey.ToString();
                    LabelTouchControlTripleClick.Text = headsetDataModel.TouchControlData.TripleClickKey.ToString();
                }
                else
                {
                    LabelTouchControlClick.Text = "";
                    LabelTouchControlDoubleClick.Text = "";
                    LabelTouchControlTripleClick.Text = "";
                }

                // Running byte offset into SoundEQBuffer. The nine bands are 16-bit values read in
                // pairs at offsets 0, 2, 4, … 16, so the 16K band occupies bytes 16–17. This
                // matches the 18-byte buffer that BtnSetSoundEQ_Click builds.
                int index = 0;
                HeadsetSoundEQData headsetSoundEQData = headsetDataModel.SoundEQData;
                if (headsetSoundEQData != null)
                {
                    LabelSoundEQType.Text = headsetSoundEQData.SoundEQType.ToString();
                    LabelSoundEQRate32.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate64.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate125.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate500.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate1K.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate2K.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate4K.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate8K.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                    index += 2;
                    LabelSoundEQRate16K.Text = ByteUtils.BufferToShort(headsetSoundEQData.SoundEQBuffer, index).ToString();
                }
                else
                {
                    // All ten sound EQ fields are cleared together. BtnSetSoundEQ_Click needs
                    // every one of them filled, so a set is impossible until a get has succeeded
                    // or the user types all ten.
                    LabelSoundEQType.Text = "";
                    LabelSoundEQRate32.Text = "";
                    LabelSoundEQRate64.Text = "";
                    LabelSoundEQRate125.Text = "";
                    LabelSoundEQRate500.Text = "";
                    LabelSoundEQRate1K.Text = "";
                    LabelSoundEQRate2K.Text = "";
                    LabelSoundEQRate4K.Text = "";
                    LabelSoundEQRate8K.Text = "";
                    LabelSoundEQRate16K.Text = "";
                }

                if (headsetDataModel.MicStatusData != null)
                {
                    LabelMicStatus.Text = headsetDataModel.MicStatusData.Status.ToString();
                }
                else
                {
                    LabelMicStatus.Text = "";
                }
            });
        }

        /// <summary>
        /// After opening, the status label shows whatever GetHID returns instead of the connected
        /// or not-connected text. That text is restored only when DeviceConnectStatusChangedHandle
        /// next runs.
        /// </summary>
        private void BtnOpenHID_Click(object sender, RoutedEventArgs e)
        {
            DeviceManager.Instance.OpenHID();

            LabelOpenHIDStatus.Content = DeviceManager.Instance.GetHID();
        }

        private void BtnCloseHID_Click(object sender, RoutedEventArgs e)
        {
            DeviceManager.Instance.CloseHID();
            LabelOpenHIDStatus.Content = DeviceManager.Instance.GetHID();
        }

        /// <summary>
        /// Mirrors the manager's read-thread state into the label; any value other than Open is
        /// shown as closed.
        /// </summary>
        private void BtnTimerStatusUpdate()
        {
            if (OpenStatusEnum.Open == DeviceManager.Instance.ReadThreadStatus)
            {
                LabelTimerStatus.Content = "打开";
            }
            else
            {
                LabelTimerStatus.Content = "关闭";
            }
        }

        /// <summary>
        /// The interval is written before the status is switched to Open, so the thread is started
        /// with the value currently in the text box. Text that does not parse is replaced by
        /// ToInt32's second argument, 0.
        /// </summary>
        private void BtnOpenTimer_Click(object sender, RoutedEventArgs e)
        {
            DeviceManager.Instance.ReadThreadTimeInterval = StringUtils.ToInt32(LabelTimerMilliSecond.Text, 0);
            DeviceManager.Instance.ReadThreadStatus = OpenStatusEnum.Open;

            BtnTimerStatusUpdate();
        }

        /// <summary>
        /// The interval is also written when closing, so the box's value is stored for the next
        /// open even though the thread is being stopped.
        /// </summary>
        private void BtnCloseTimer_Click(object sender, RoutedEventArgs e)
        {
            DeviceManager.Instance.ReadThreadTimeInterval = StringUtils.ToInt32(LabelTimerMilliSecond.Text, 0);
            DeviceManager.Instance.ReadThreadStatus = OpenStatusEnum.Close;

            BtnTimerStatusUpdate();
        }

        /// <summary>
        /// This pattern repeats in every command handler below. The cast throws
        /// InvalidCastException if the sender is not a Button. The (String) cast throws if Content
        /// is some other non-null object. A null Content skips logging but still sends the command.
        /// </summary>
        private void BtnGetDeviceProduct_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            // Only requests the data; the label changes later, when the manager raises its data
            // callback and DeviceDataUpdatedHandle repaints.
            DeviceManager.Instance.SendHeadsetDeviceProductGetCMD();
        }

        private void BtnGetDeviceVersion_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendHeadsetDeviceVersionGetCMD();
        }

        private void BtnGetDongleProduct_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendDongleProductGetCMD();
        }

        private void BtnGetDongleVersion_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendDongleVersionGetCMD();
        }

        private void BtnGetBatteryInfo_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendBatteryInfoGetCMD();
        }

        private void BtnGetPlayVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendPlayVolumeGetCMD();
        }

        /// <summary>
        /// Sends only when the box holds non-blank text. The parsed int is cast to byte, which
        /// keeps only the low 8 bits: "300" becomes 44 and "-1" becomes 255.
        /// </summary>
        private void BtnSetPlayVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelPlayVolume.Text))
            {
                byte playVolume = (byte)StringUtils.ToInt32(LabelPlayVolume.Text, 0);
                DeviceManager.Instance.SendPlayVolumeSetCMD(playVolume);
            }
        }

        private void BtnGetSafeHearing_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendSafeHearingGetCMD();
        }

        /// <summary>
        /// Same guard and byte cast as the play volume setter; the level comes from the box filled
        /// by the last SafeHearingData update.
        /// </summary>
        private void BtnSetSafeHearing_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelSafeHearingLevel.Text))
            {
                byte safeHearing = (byte)StringUtils.ToInt32(LabelSafeHearingLevel.Text, 0);
                DeviceManager.Instance.SendSafeHearingSetCMD(safeHearing);
            }
        }

        private void BtnGetMicVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendMicVolumeGetCMD();
        }

        /// <summary>
        /// Same non-blank guard and byte cast as the other single-value setters.
        /// </summary>
        private void BtnSetMicVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelMicVolume.Text))
            {
                byte micVolume = (byte)StringUtils.ToInt32(LabelMicVolume.Text, 0);
                DeviceManager.Instance.SendMicVolumeSetCMD(micVolume);
            }
        }

        private void BtnGetVoiceEQ_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendVoiceEQGetCMD();
        }

        /// <summary>
        /// All three boxes must be non-blank or nothing is sent. Each value is cast to short,
        /// keeping only the low 16 bits, so "40000" becomes -25536.
        /// </summary>
        private void BtnSetVoiceEQ_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelVoiceEQBass.Text) && StringUtils.IsNotBlank(LabelVoiceEQMids.Text) && StringUtils.IsNotBlank(LabelVoiceEQHighs.Text))
            {
                short bass = (short)StringUtils.ToInt32(LabelVoiceEQBass.Text, 0);
                short mids = (short)StringUtils.ToInt32(LabelVoiceEQMids.Text, 0);
                short highs = (short)StringUtils.ToInt32(LabelVoiceEQHighs.Text, 0);
                DeviceManager.Instance.SendVoiceEQSetCMD(bass, mids, highs);
            }
        }

        private void BtnGetHearYourselfVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendHearYourselfVolumeGetCMD();
        }

        /// <summary>
        /// Same non-blank guard and byte cast as the other single-value setters.
        /// </summary>
        private void BtnSetHearYourselfVolume_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelHearYourselfVolume.Text))
            {
                byte hearYourselfVolume = (byte)StringUtils.ToInt32(LabelHearYourselfVolume.Text, 0);
                DeviceManager.Instance.SendHearYourselfVolumeSetCMD(hearYourselfVolume);
            }
        }

        private void BtnGetTouchControl_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendTouchControlGetCMD();
        }

        /// <summary>
        /// All three key fields must be non-blank. Each is truncated to a byte, in the same order
        /// the get handler displays them: single, double, then triple click.
        /// </summary>
        private void BtnSetTouchControl_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelTouchControlClick.Text) && StringUtils.IsNotBlank(LabelTouchControlDoubleClick.Text)
                && StringUtils.IsNotBlank(LabelTouchControlTripleClick.Text))
            {
                byte click = (byte)StringUtils.ToInt32(LabelTouchControlClick.Text, 0);
                byte doubleClick = (byte)StringUtils.ToInt32(LabelTouchControlDoubleClick.Text, 0);
                byte tripleClick = (byte)StringUtils.ToInt32(LabelTouchControlTripleClick.Text, 0);
                DeviceManager.Instance.SendTouchControlSetCMD(click, doubleClick, tripleClick);
            }
        }

        private void BtnGetSoundEQ_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendSoundEQGetCMD();
        }

        /// <summary>
        /// Sends the switch, type and nine band values as an 18-byte buffer. The buffer is laid out
        /// with the same two-byte steps that DeviceDataUpdatedHandle uses to read it.
        /// </summary>
        private void BtnSetSoundEQ_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelSoundEQType.Text) && StringUtils.IsNotBlank(LabelSoundEQRate32.Text)
                && StringUtils.IsNotBlank(LabelSoundEQRate64.Text) && StringUtils.IsNotBlank(LabelSoundEQRate125.Text)
                && StringUtils.IsNotBlank(LabelSoundEQRate500.Text) && StringUtils.IsNotBlank(LabelSoundEQRate1K.Text)
                && StringUtils.IsNotBlank(LabelSoundEQRate2K.Text) && StringUtils.IsNotBlank(LabelSoundEQRate4K.Text)
                && StringUtils.IsNotBlank(LabelSoundEQRate8K.Text) && StringUtils.IsNotBlank(LabelSoundEQRate16K.Text))
            {
                // The switch value comes from a box that DeviceDataUpdatedHandle never fills and
                // the guard above does not check. Blank or unparsable text is therefore passed to
                // ToInt32 with 0 as its second argument.
                byte switchIndex = (byte)StringUtils.ToInt32(LabelSoundEQSwitch.Text, 0);
                // Unlike the other fields, the type is parsed with 2 as ToInt32's second argument.
                byte type = (byte)StringUtils.ToInt32(LabelSoundEQType.Text, 2);

                // Nine bands times two bytes each is 18 bytes. Each value is cast to short, and
                // ByteUtils.ShortToBuffer places it at the current offset.
                byte[] rate = new byte[18];
                int index = 0;
                short value = 0;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate32.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate64.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate125.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate500.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate1K.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate2K.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate4K.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate8K.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                index += 2;
                value = (short)StringUtils.ToInt32(LabelSoundEQRate16K.Text, 0);
                ByteUtils.ShortToBuffer(rate, index, value);
                // Leaves index at 18, the buffer length, which confirms all nine slots were
                // written.
                index += 2;

                DeviceManager.Instance.SendSoundEQSetCMD(switchIndex, type, rate);
            }
        }

        private void BtnGetMicStatus_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            DeviceManager.Instance.SendMicStatusGetCMD();
        }

        /// <summary>
        /// Logs the caption and parses the box when it is non-blank.
        /// </summary>
        private void BtnSetMicStatus_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (button != null && button.Content != null)
            {
                LogUtil.Info(TAG, (String)button.Content);
            }

            if (StringUtils.IsNotBlank(LabelMicStatus.Text))
            {
                int micStatus = StringUtils.ToInt32(LabelMicStatus.Text, 0);
            }
        }

        /// <summary>
        /// The user picks a file; the chosen path goes to the manager along with
        /// DongleUpdateHandle, which receives status reports. ShowDialog returns a nullable bool,
        /// and .Value is true only when the user confirms. The label is cleared before the upgrade
        /// starts.
        /// </summary>
        private void BtnDongleUpdate_Click(object sender, RoutedEventArgs e)
        {
            openFileDialog.Filter = "二进制文件(*.bin) | *.bin";
            if (openFileDialog.ShowDialog().Value)
            {
                String fileName = openFileDialog.FileName;
                LabelDongleUpdateInfo.Content = "";
                DeviceManager.Instance.UpgradeDongle(fileName, DongleUpdateHandle);
            }
        }

        /// <summary>
        /// Upgrade callback, possibly raised off the UI thread, so it dispatches before touching
        /// the label. Only the status name is logged and shown; the percent value is not displayed.
        /// </summary>
        private void DongleUpdateHandle(UpgradeStatusEnum updateStatus, int percent)
        {
            this.Dispatcher.Invoke(() =>
            {
                LogUtil.Info(TAG, "update status = " + updateStatus.ToString());
                LabelDongleUpdateInfo.Content = "" + updateStatus.ToString();
            });
        }

        /// <summary>
        /// Headset counterpart of DongleUpdateHandle; it writes to the headset label so the two
        /// upgrades report separately.
        /// </summary>
        private void HeadsetUpdateHandle(UpgradeStatusEnum updateStatus, int percent)
        {
            this.Dispatcher.Invoke(() =>
            {
                LogUtil.Info(TAG, "update status = " + updateStatus.ToString());
                LabelHeadsetUpdateInfo.Content = "" + updateStatus.ToString();
            });
        }

        /// <summary>
        /// Mirrors BtnDongleUpdate_Click but calls UpgradeHeadset with HeadsetUpdateHandle, reusing
        /// the shared dialog and resetting its filter first.
        /// </summary>
        private void BtnHeadsetUpdate_Click(object sender, RoutedEventArgs e)
        {
            openFileDialog.Filter = "二进制文件(*.bin) | *.bin";
            if (openFileDialog.ShowDialog().Value)
            {
                String fileName = openFileDialog.FileName;
                LabelHeadsetUpdateInfo.Content = "";
                DeviceManager.Instance.UpgradeHeadset(fileName, HeadsetUpdateHandle);
            }
        }
    }

}

/*
 * Manages the headset dongle for the whole app through one lazily created instance. Init starts a
 * background read thread and, on Windows, USB insert and remove detection, then opens the dongle.
 * Each open or close clears the shared data model, sets the connection state and tells connection
 * listeners, and a successful open sends five info queries. The read thread parses each input
 * frame and passes it to the upgrade handler or to the headset command handler, which fills the
 * data model and raises data-updated callbacks. Every command goes through one helper that frames,
 * writes and logs it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using QuadeRex.Core;
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager.Handler;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Device.Manager.USB;
using QuadeRex.Enums;
using QuadeRex.Utils;

namespace QuadeRex.Device.Manager
{
    /// <summary>
    /// 头戴式耳机：连接 Dongle、读线程、设备信息与各项设置命令
    /// </summary>
    public partial class DeviceManager
    {
        #region 声明

        /// <summary>
        /// Shared by the Instance getter and Init, so the init flag is checked under the same lock
        /// used for creation.
        /// </summary>
        private static readonly object instanceLock = new object();

        // 设备数据更新回调
        private List<DeviceCallback.DeviceDataUpdated> listDataUpdated;

        // 设备数据模型
        private DeviceDataModel deviceDataModel;

        // Headset 命令处理器
        private HeadsetCMDHandler headsetCMDHandler;

        // 固件升级
        private DongleUpdateHandler dongleUpdateHandler;

        // USB 插拔检测（Windows）
        private USBDongleDetector usbDongleDetector;

        /// <summary>
        /// Set once under instanceLock and never cleared, so the read thread and the detector start
        /// at most once.
        /// </summary>
        private bool isInit;

        private Thread readThread;

        /// <summary>
        /// Volatile because the read thread polls it while other threads set it.
        /// </summary>
        private volatile OpenStatusEnum readThreadStatus;

        /// <summary>
        /// Volatile for the same reason; the read thread reads it once per loop pass.
        /// </summary>
        private volatile int readThreadTimeInterval;

        #endregion

        #region 属性

        public static DeviceManager Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new DeviceManager();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// 读线程状态：关闭后不再读取，重新打开后继续
        /// </summary>
        public OpenStatusEnum ReadThreadStatus
        {
            get { return readThreadStatus; }
            set { readThreadStatus = value; }
        }

        /// <summary>
        /// 读线程每次等待输入报告的时间（毫秒）
        /// </summary>
        public int ReadThreadTimeInterval
        {
            get { return readThreadTimeInterval; }
            set { readThreadTimeInterval = value; }
        }

        #endregion

        private DeviceManager()
        {
            listDevConnStatus = new List<DeviceCallback.DeviceConnectStatusChanged>();
            listDataUpdated = new List<DeviceCallback.DeviceDataUpdated>();

            deviceImpl = new DeviceImpl();
            deviceDataModel = new DeviceDataModel();
            // The command handler writes into the same data model this class clears on connection
            // changes, and reports through DeviceDataUpdatedHandle.
            headsetCMDHandler = new HeadsetCMDHandler(deviceDataModel, DeviceDataUpdatedHandle);
            // The upgrade handler sends frames through SendHeadsetCMD, so its writes share the
            // dongle's write lock.
            dongleUpdateHandler = new DongleUpdateHandler(SendHeadsetCMD);

            deviceConnectStatus = DeviceConnectStatusEnum.Disconnected;
            // The read thread starts enabled, with a 100 ms wait per read.
            readThreadStatus = OpenStatusEnum.Open;
            readThreadTimeInterval = 100;
        }

        #region 初始化

        /// <summary>
        /// 启动读线程与 USB 插拔检测，并打开 Dongle；再次调用无作用
        /// </summary>
        public void Init()
        {
            // The check and the set happen under the lock, so two concurrent Init calls cannot
            // both start a read thread.
            lock (instanceLock)
            {
                if (isInit)
                {
                    return;
                }
                isInit = true;
            }

            LogUtil.Info(TAG, "Init");

            // WMI 只在 Windows 上可用
            if (OperatingSystem.IsWindows())
            {
                usbDongleDetector = new USBDongleDetector();
                usbDongleDetector.CallbackInsert = USBDongleInsertHandle;
                usbDongleDetector.CallbackRemove = USBDongleRemoveHandle;
            }

            readThread = new Thread(ReadThreadRun);
            // A background thread, so the endless read loop does not keep the process alive at
            // exit.
            readThread.IsBackground = true;
            readThread.Name = TAG;
            readThread.Start();

            // The dongle is opened after the thread starts, so replies to the info queries sent by
            // OpenHID are already being read.
            OpenHID();
        }

        private void USBDongleInsertHandle()
        {
            // Ignored when already connected, so an insert event while connected does not reopen
            // the dongle and clear the model.
            if (!IsConnected())
            {
                OpenHID();
            }
        }

        private void USBDongleRemoveHandle()
        {
            // A remove event may concern another device, so the dongle is closed only when it no
            // longer appears in the device list.
            if (IsConnected() && !deviceImpl.IsPresent())
            {
                CloseHID();
            }
        }

        #endregion

        #region 连接

        /// <summary>
        /// 打开 Dongle 并读取设备信息；打开失败时，之前已连接的 Dongle 已关闭
        /// </summary>
        public bool OpenHID()
        {
            bool isOpen = deviceImpl.Open();
            // A state change is reported when the open succeeds, or when it fails while marked
            // connected. A failed open while already disconnected raises no event.
            if (isOpen || IsConnected())
            {
                DeviceConnectStatusChangedHandle(isOpen ? DeviceConnectStatusEnum.Connected : DeviceConnectStatusEnum.Disconnected);
            }
            if (isOpen)
            {
                // 在数据模型清空之后，回复才不会丢失
                GetDeviceInfo();
            }
            return isOpen;
        }

        public void CloseHID()
        {
            // Clears the stream first, so the read thread's IsOpen check fails before listeners
            // are told.
            deviceImpl.Close();
            DeviceConnectStatusChangedHandle(DeviceConnectStatusEnum.Disconnected);
        }

        /// <summary>
        /// 已打开的 Dongle，未打开时为空字符串
        /// </summary>
        public string GetHID()
        {
            return deviceImpl.GetDevicePath();
        }

        public bool IsConnected()
        {
            // Reflects the last reported state, not the stream, so it can lag behind a stream lost
            // mid-read until the read thread closes it.
            return DeviceConnectStatusEnum.Connected == deviceConnectStatus;
        }

        public DeviceConnectStatusEnum DeviceConnectStatus()
        {
            return deviceConnectStatus;
        }

        public DeviceDataModel DeviceDataModel()
        {
            return deviceDataModel;
        }

        public void AddDeviceConnectStatusChangedCallback(DeviceCallback.DeviceConnectStatusChanged callback)
        {
            lock (listDevConnStatus)
            {
                // Null and already-registered callbacks are skipped, so each delegate fires once
                // per event.
                if (callback != null && !listDevConnStatus.Contains(callback))
                {
                    listDevConnStatus.Add(callback);
                }
            }
        }

        public void AddDeviceDataUpdatedCallback(DeviceCallback.DeviceDataUpdated callback)
        {
            lock (listDataUpdated)
            {
                if (callback != null && !listDataUpdated.Contains(callback))
                {
                    listDataUpdated.Add(callback);
                }
            }
        }

        /// <summary>
        /// 打开、关闭或断开 Dongle：清空数据模型，设置状态，通知监听者
        /// </summary>
        private void DeviceConnectStatusChangedHandle(DeviceConnectStatusEnum status)
        {
            LogUtil.Info(TAG, "DeviceConnectStatusChanged, status = " + status.ToString());

            // The model is cleared before the new state is set and before listeners run, so they
            // never see data from the previous connection.
            deviceDataModel.ClearDataModel();
            deviceConnectStatus = status;

            DeviceCallback.DeviceConnectStatusChanged[] callbacks;
            lock (listDevConnStatus)
            {
                // Listeners run outside the lock on a copy, so one can add another listener
                // without blocking or invalidating the loop.
                callbacks = listDevConnStatus.ToArray();
            }
            foreach (DeviceCallback.DeviceConnectStatusChanged callback in callbacks)
            {
                callback(status);
            }
        }

        /// <summary>
        /// Passed to the command handler as its update callback. Listeners run on whatever thread
        /// the handler calls it from, which for parsed frames is the read thread.
        /// </summary>
        private void DeviceDataUpdatedHandle(DeviceDataTypeEnum dataType)
        {
            DeviceCallback.DeviceDataUpdated[] callbacks;
            lock (listDataUpdated)
            {
                callbacks = listDataUpdated.ToArray();
            }
            foreach (DeviceCallback.DeviceDataUpdated callback in callbacks)
            {
                callback(dataType);
            }
        }

        #endregion

        #region 读线程

        private void ReadThreadRun()
        {
            while (true)
            {
                // The interval is read once per pass and floored at 1 ms, so 0 or a negative value
                // cannot make the loop spin without waiting.
                int interval = Math.Max(readThreadTimeInterval, 1);
                // While paused or closed, the loop sleeps instead of reading. It resumes by itself
                // once reading is enabled and the dongle is open again.
                if (OpenStatusEnum.Open != readThreadStatus || !deviceImpl.IsOpen())
                {
                    Thread.Sleep(interval);
                    continue;
                }

                try
                {
                    // Read returns null on timeout, which simply starts the next pass.
                    byte[] buffer = deviceImpl.Read(interval);
                    if (buffer != null)
                    {
                        HandleReadBuffer(buffer);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // Dongle 已拔出
                    if (deviceImpl.IsOpen())
                    {
                        LogUtil.Info(TAG, "ReadThreadRun, dongle lost, " + e.Message);
                        // The IsOpen check above stops a read that fails after a deliberate close
                        // from raising a second Disconnected event.
                        CloseHID();
                    }
                }
                catch (Exception e)
                {
                    // Any other error is logged and the loop continues, so one bad frame or
                    // handler fault does not stop reading.
                    LogUtil.Info(TAG, "ReadThreadRun, " + e.ToString());
                }
            }
        }

        /// <summary>
        /// 校验输入帧并交给处理器
        /// </summary>
        private void HandleReadBuffer(byte[] buffer)
        {
            // The parser returns null for frames it rejects; those are logged in hex and dropped.
            HeadsetResourceModel model = HeadsetCMDParserUtil.ParseResourceModel(buffer);
            if (model == null)
            {
                LogUtil.Info(TAG, "HandleReadBuffer, invalid frame = " + StringUtils.ToHexString(buffer));
                return;
            }

            // Upgrade replies go only to the upgrade handler. Every other type, including receive
            // codes, goes to the headset handler.
            if (dongleUpdateHandler.IsUpgradeCMD(model.Type))
            {
                dongleUpdateHandler.ParseUpgradeCMD(model);
            }
            else
            {
                headsetCMDHandler.ParseHeadsetCMD(model);
            }
        }

        #endregion

        #region 命令

        private bool SendHeadsetCMD(byte type, byte[] data)
        {
            // The frame is head, length, type, data and CRC, so a query with no data is 6 bytes.
            byte[] buffer = HeadsetCMDFieldUtils.BuildCommandBuffer(type, data);
            bool isSuccess = deviceImpl.Write(buffer);
            // Logged whether or not the write worked; the result is returned so callers can react.
            LogUtil.Info(TAG, "SendHeadsetCMD, " + (isSuccess ? "" : "failed, ") + StringUtils.ToHexString(buffer));
            return isSuccess;
        }

        /// <summary>
        /// 读取 Dongle 与耳机的产品信息、版本和电量
        /// </summary>
        public void GetDeviceInfo()
        {
            // Sent back to back without waiting; replies arrive later on the read thread.
            SendDongleProductGetCMD();
            SendDongleVersionGetCMD();
            SendHeadsetDeviceProductGetCMD();
            SendHeadsetDeviceVersionGetCMD();
            SendBatteryInfoGetCMD();
        }

        public bool SendHeadsetDeviceProductGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.DEVICE_PRODUCT_GET, null);
        }

        public bool SendHeadsetDeviceVersionGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.DEVICE_VERSION_GET, null);
        }

        public bool SendDongleProductGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.DONGLE_PRODUCT_GET, null);
        }

        public bool SendDongleVersionGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.DONGLE_VERSION_GET, null);
        }

        public bool SendBatteryInfoGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.BATTERY_INFO_GET, null);
        }

        public bool SendPlayVolumeGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.PLAY_VOLUME_GET, null);
        }

        public bool SendPlayVolumeSetCMD(byte volume)
        {
            // Single-byte payload. The range of volume values is not checked here.
            return SendHeadsetCMD(HeadsetCMDEnumUtils.PLAY_VOLUME_SET, new byte[] { volume });
        }

        public bool SendSafeHearingGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.SAFE_HEARING_GET, null);
        }

        public bool SendSafeHearingSetCMD(byte level)
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.SAFE_HEARING_SET, new byte[] { level });
        }

        public bool SendMicVolumeGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.MIC_VOLUME_GET, null);
        }

        public bool SendMicVolumeSetCMD(byte volume)
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.MIC_VOLUME_SET, new byte[] { volume });
        }

        public bool SendVoiceEQGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.VOICE_EQ_GET, null);
        }

        /// <summary>
        /// 数据：低音、中音、高音，各 2 字节，低字节在前
        /// </summary>
        public bool SendVoiceEQSetCMD(short bass, short mids, short highs)
        {
            // Each value takes two bytes, at offsets 0, 2 and 4, so the payload is always 6 bytes.
            byte[] data = new byte[6];
            ByteUtils.ShortToBuffer(data, 0, bass);
            ByteUtils.ShortToBuffer(data, 2, mids);
            ByteUtils.ShortToBuffer(data, 4, highs);
            return SendHeadsetCMD(HeadsetCMDEnumUtils.VOICE_EQ_SET, data);
        }

        public bool SendHearYourselfVolumeGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.HEAR_YOURSELF_VOLUME_GET, null);
        }

        public bool SendHearYourselfVolumeSetCMD(byte volume)
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.HEAR_YOURSELF_VOLUME_SET, new byte[] { volume });
        }

        public bool SendTouchControlGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.TOUCH_CONTROL_GET, null);
        }

        public bool SendTouchControlSetCMD(byte click, byte doubleClick, byte tripleClick)
        {
            // Payload order is single, double, then triple press.
            return SendHeadsetCMD(HeadsetCMDEnumUtils.TOUCH_CONTROL_SET, new byte[] { click, doubleClick, tripleClick });
        }

        public bool SendSoundEQGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.SOUND_EQ_GET, null);
        }

        /// <summary>
        /// 数据：开关序号(1)、类型(1)、各频段值
        /// </summary>
        public bool SendSoundEQSetCMD(byte switchIndex, byte type, byte[] rate)
        {
            // A null rate array sends only the switch index and type, a 2-byte payload.
            int count = rate != null ? rate.Length : 0;
            byte[] data = new byte[2 + count];
            data[0] = switchIndex;
            data[1] = type;
            ByteUtils.CopyToBuffer(rate, 0, data, 2, count);
            return SendHeadsetCMD(HeadsetCMDEnumUtils.SOUND_EQ_SET, data);
        }

        public bool SendMicStatusGetCMD()
        {
            return SendHeadsetCMD(HeadsetCMDEnumUtils.MIC_STATUS_GET, null);
        }

        #endregion

        #region 固件升级

        public bool IsDongleFile(string path)
        {
            // Both file checks use one static test and differ only in the target constant.
            return DongleUpdateHandler.IsFWFile(path, DongleUpdateHandler.TARGET_DONGLE);
        }

        public bool IsHeadsetFile(string path)
        {
            return DongleUpdateHandler.IsFWFile(path, DongleUpdateHandler.TARGET_HEADSET);
        }

        /// <summary>
        /// 固件文件的 4 字节版本，不是固件文件时为 null
        /// </summary>
        public byte[] ReadFWFileVersion(string path)
        {
            return DongleUpdateHandler.ReadFWFileVersion(path);
        }

        public void UpgradeDongle(string path, DeviceCallback.UpgradeStatusChanged callback)
        {
            // Dongle and headset upgrades share one handler and differ only in the target passed.
            dongleUpdateHandler.Upgrade(path, DongleUpdateHandler.TARGET_DONGLE, callback);
        }

        public void UpgradeHeadset(string path, DeviceCallback.UpgradeStatusChanged callback)
        {
            dongleUpdateHandler.Upgrade(path, DongleUpdateHandler.TARGET_HEADSET, callback);
        }

        #endregion
    }
}

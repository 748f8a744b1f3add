/*
 * Wraps HidSharp access to one USB dongle, found by fixed vendor and product IDs. Open closes any
 * earlier stream first. Write prefixes a report ID and pads to the device's output report size,
 * and Read strips the first byte of each input report. Methods copy the stream field into a local
 * first, so a concurrent Close leaves them holding the old stream rather than a null field.
 */
using System;
using System.IO;
using HidSharp;
using QuadeRex.Utils;

namespace QuadeRex.Core
{
    /// <summary>
    /// USB Dongle 的 HID 访问：按 VID/PID 查找、打开、写一帧（输出报告）、读一帧（输入报告，去掉报告ID）、关闭
    /// </summary>
    public class DeviceImpl
    {
        private static readonly string TAG = "DeviceImpl";

        // Dongle 的 USB VID / PID（第一版源码未给出，需按 Dongle 的实际值设置）
        public const int VENDOR_ID = 0xFFF0;
        public const int PRODUCT_ID = 0x0001;

        // 报告ID
        private const byte REPORT_ID = 0x00;

        /// <summary>
        /// 查找设备的列表，默认为本机的 HID 设备
        /// </summary>
        public static DeviceList Devices = DeviceList.Local;

        private HidDevice hidDevice;

        private HidStream hidStream;

        private readonly object writeLock = new object();

        public bool Open()
        {
            // Closing first means a failed open leaves the object closed, not still holding the
            // previous stream.
            Close();

            HidDevice device = Devices.GetHidDeviceOrNull(VENDOR_ID, PRODUCT_ID);
            HidStream stream;
            // A device that is listed but cannot be opened is reported the same way as a missing
            // one.
            if (device == null || !device.TryOpen(out stream))
            {
                LogUtil.Info(TAG, "Open, no device");
                return false;
            }

            hidDevice = device;
            hidStream = stream;
            LogUtil.Info(TAG, "Open, " + device.DevicePath);
            return true;
        }

        /// <summary>
        /// Dongle 是否仍在本机
        /// </summary>
        public bool IsPresent()
        {
            return Devices.GetHidDeviceOrNull(VENDOR_ID, PRODUCT_ID) != null;
        }

        public bool IsOpen()
        {
            return hidStream != null;
        }

        /// <summary>
        /// 已打开设备的路径，未打开时为空字符串
        /// </summary>
        public string GetDevicePath()
        {
            HidDevice device = hidDevice;
            return (device != null && hidStream != null) ? device.DevicePath : "";
        }

        /// <summary>
        /// 写一帧：报告ID + 帧，补零到输出报告长度
        /// </summary>
        public bool Write(byte[] frame)
        {
            HidStream stream = hidStream;
            if (stream == null || frame == null)
            {
                return false;
            }

            // The report is the larger of the device's output report length and the frame plus one
            // ID byte. Example: a 10-byte frame with 64-byte reports gives 64 bytes, the last 53
            // of them zero.
            byte[] report = new byte[Math.Max(hidDevice.GetMaxOutputReportLength(), frame.Length + 1)];
            report[0] = REPORT_ID;
            ByteUtils.CopyToBuffer(frame, 0, report, 1, frame.Length);
            try
            {
                lock (writeLock)
                {
                    stream.Write(report);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is TimeoutException || e is ObjectDisposedException)
            {
                LogUtil.Info(TAG, "Write, " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 读一帧，等待最多 timeout 毫秒；超时返回 null，设备已断开时抛出 IOException
        /// </summary>
        public byte[] Read(int timeout)
        {
            HidStream stream = hidStream;
            if (stream == null)
            {
                return null;
            }

            try
            {
                // The timeout is set on every call because the read thread may change its interval
                // between reads.
                stream.ReadTimeout = timeout;
                byte[] report = stream.Read();
                // Drops byte 0, the report ID, so callers get the frame starting at its header.
                return ByteUtils.CopyBufferFromOffset(report, 1);
            }
            catch (TimeoutException)
            {
                return null;
            }
        }

        public void Close()
        {
            HidStream stream = hidStream;
            // The fields are cleared before closing, so IsOpen turns false before the stream goes
            // away.
            hidStream = null;
            hidDevice = null;
            if (stream != null)
            {
                stream.Close();
            }
        }
    }
}

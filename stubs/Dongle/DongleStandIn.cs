// Stand-in for the USB dongle and its wireless headset: a device, so it is not rebuilt. It sits
// under DeviceImpl at the HID stream (DeviceImpl.Devices = standIn.Devices): it takes output
// reports and gives input reports as the dongle would, and answers each request frame from its
// own state (identities, versions, battery, every setting; a headset that can be offline, whose
// replies then carry status 0x02; reports the headset sends on its own). It also takes a firmware
// upgrade: start, numbered packets each acknowledged, a check that the whole image came, data
// migration progress, and on finish the new version.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using HidSharp;
using QuadeRex.Core;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager.Handler;

namespace QuadeRex.Stubs
{
    public class DongleStandIn : HidDevice
    {
        public const int REPORT_LENGTH = 65; // 报告ID + 64 字节

        private const byte STATUS_OK = 0x00;
        private const byte STATUS_OFFLINE = 0x02;

        private readonly BlockingCollection<byte[]> inputReports = new BlockingCollection<byte[]>();

        public DeviceList Devices { get; }

        /// <summary>Whether the dongle is in the USB port.</summary>
        public bool Plugged { get; set; } = true;

        public bool HeadsetOnline { get; set; } = true;

        // state
        public byte[] DongleProduct = { 1, 2, 3, 4, 5, 6, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66 };
        public byte[] DongleVersion = { 1, 0, 0, 3 };
        public byte[] HeadsetProduct = { 2, 3, 4, 5, 6, 7, 0xA1, 0xB2, 0xC3, 0xD4, 0xE5, 0xF6 };
        public byte[] HeadsetVersion = { 1, 0, 2, 10 };
        public byte Battery = 80;
        public byte MaxVolume = 17;
        public byte PlayVolume = 8;
        public byte SafeHearing = 9;
        public byte MicVolume = 200;
        public byte[] VoiceEQ = new byte[6];
        public byte HearYourselfVolume = 3;
        public byte[] TouchControl = { 1, 2, 3 };
        public byte SoundEQSwitch;
        public byte SoundEQType = 2;
        public byte[] SoundEQ = new byte[18];
        public byte MicStatus;

        // upgrade
        private byte upgradeTarget;
        private int upgradeSize;
        private byte[] upgradeVersion;
        private MemoryStream upgradeImage;
        private int upgradeMigration;
        private int upgradeNextIndex;

        /// <summary>The image of the last finished upgrade.</summary>
        public byte[] UpgradedImage { get; private set; }

        /// <summary>Every request frame written to the dongle, as received.</summary>
        public List<byte[]> Requests { get; } = new List<byte[]>();

        public DongleStandIn()
        {
            Devices = new StandInDeviceList(this);
        }

        #region frames

        private static ushort Crc(byte[] bytes, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return (ushort)crc;
        }

        private static byte[] Frame(byte type, byte[] data)
        {
            byte[] frame = new byte[6 + data.Length];
            frame[0] = HeadsetCMDFieldUtils.HEAD_0;
            frame[1] = HeadsetCMDFieldUtils.HEAD_1;
            frame[2] = (byte)(data.Length + 3);
            frame[3] = type;
            data.CopyTo(frame, 4);
            ushort crc = Crc(frame, 4 + data.Length);
            frame[4 + data.Length] = (byte)crc;
            frame[5 + data.Length] = (byte)(crc >> 8);
            return frame;
        }

        /// <summary>Queues an input report holding one frame.</summary>
        public void Send(byte type, params byte[] data)
        {
            byte[] report = new byte[REPORT_LENGTH];
            Frame(type, data).CopyTo(report, 1);
            inputReports.Add(report);
        }

        private static byte[] Concat(byte status, params byte[][] parts)
        {
            List<byte> data = new List<byte> { status };
            foreach (byte[] part in parts)
            {
                data.AddRange(part);
            }
            return data.ToArray();
        }

        /// <summary>The headset reports its sound EQ on its own.</summary>
        public void ReportSoundEQ(byte type, byte[] bands)
        {
            SoundEQType = type;
            SoundEQ = bands;
            Send(HeadsetCMDEnumUtils.SOUND_EQ_RECEIVE, Concat(STATUS_OK, new[] { type }, bands));
        }

        /// <summary>The headset reports its mic status on its own.</summary>
        public void ReportMicStatus(byte status)
        {
            MicStatus = status;
            Send(HeadsetCMDEnumUtils.MIC_STATUS_RECEIVE, STATUS_OK, status);
        }

        private void Receive(byte[] report)
        {
            // report id, head, length, type, data, crc
            if (report.Length < 7 || report[1] != HeadsetCMDFieldUtils.HEAD_0 || report[2] != HeadsetCMDFieldUtils.HEAD_1)
            {
                return;
            }
            int length = report[3];
            byte[] frame = new byte[3 + length];
            Array.Copy(report, 1, frame, 0, Math.Min(frame.Length, report.Length - 1));
            if (length < 3 || Crc(frame, frame.Length - 2) != (ushort)(frame[frame.Length - 2] | frame[frame.Length - 1] << 8))
            {
                return;
            }
            lock (Requests)
            {
                Requests.Add(frame);
            }

            byte type = frame[3];
            byte[] data = new byte[length - 3];
            Array.Copy(frame, 4, data, 0, data.Length);
            byte[] reply = Answer(type, data);
            if (reply != null)
            {
                Send(type, reply);
            }
        }

        /// <summary>The reply data to one request, or null when the dongle does not know it.</summary>
        protected virtual byte[] Answer(byte type, byte[] data)
        {
            const byte STATUS_FAILED = 0x01;
            switch (type)
            {
                case HeadsetCMDEnumUtils.UPGRADE_START:
                    if (data[0] == DongleUpdateHandler.TARGET_HEADSET && !HeadsetOnline)
                    {
                        return new[] { STATUS_OFFLINE };
                    }
                    upgradeTarget = data[0];
                    upgradeSize = BitConverter.ToInt32(data, 1);
                    upgradeVersion = data[5..9];
                    upgradeImage = new MemoryStream();
                    upgradeMigration = 0;
                    upgradeNextIndex = 0;
                    return new[] { STATUS_OK };
                case HeadsetCMDEnumUtils.UPGRADE_PACKET:
                    int index = data[0] | data[1] << 8;
                    if (upgradeImage == null || index != upgradeNextIndex)
                    {
                        return new[] { STATUS_FAILED, data[0], data[1] };
                    }
                    upgradeImage.Write(data, 2, data.Length - 2);
                    upgradeNextIndex++;
                    return new[] { STATUS_OK, data[0], data[1] };
                case HeadsetCMDEnumUtils.UPGRADE_MIGRATION_GET:
                    if (upgradeImage == null || upgradeImage.Length != upgradeSize)
                    {
                        return new[] { STATUS_FAILED, (byte)0 };
                    }
                    upgradeMigration = Math.Min(100, upgradeMigration + 50);
                    return new[] { STATUS_OK, (byte)upgradeMigration };
                case HeadsetCMDEnumUtils.UPGRADE_FINISH:
                    if (upgradeImage == null || upgradeImage.Length != upgradeSize || upgradeMigration < 100)
                    {
                        return new[] { STATUS_FAILED };
                    }
                    if (upgradeTarget == DongleUpdateHandler.TARGET_DONGLE)
                    {
                        DongleVersion = upgradeVersion;
                    }
                    else
                    {
                        HeadsetVersion = upgradeVersion;
                    }
                    UpgradedImage = upgradeImage.ToArray();
                    upgradeImage = null;
                    return new[] { STATUS_OK };
                case HeadsetCMDEnumUtils.DONGLE_PRODUCT_GET:
                    return Concat(STATUS_OK, DongleProduct);
                case HeadsetCMDEnumUtils.DONGLE_VERSION_GET:
                    return Concat(STATUS_OK, DongleVersion);
            }

            bool known = true;
            if (HeadsetOnline)
            {
                switch (type)
                {
                    case HeadsetCMDEnumUtils.PLAY_VOLUME_SET: PlayVolume = data[0]; break;
                    case HeadsetCMDEnumUtils.SAFE_HEARING_SET: SafeHearing = data[0]; break;
                    case HeadsetCMDEnumUtils.MIC_VOLUME_SET: MicVolume = data[0]; break;
                    case HeadsetCMDEnumUtils.VOICE_EQ_SET: VoiceEQ = data; break;
                    case HeadsetCMDEnumUtils.HEAR_YOURSELF_VOLUME_SET: HearYourselfVolume = data[0]; break;
                    case HeadsetCMDEnumUtils.TOUCH_CONTROL_SET: TouchControl = data; break;
                    case HeadsetCMDEnumUtils.SOUND_EQ_SET:
                        SoundEQSwitch = data[0];
                        SoundEQType = data[1];
                        SoundEQ = data[2..];
                        break;
                }
            }

            byte[][] value;
            switch (type)
            {
                case HeadsetCMDEnumUtils.DEVICE_PRODUCT_GET: value = new[] { HeadsetProduct }; break;
                case HeadsetCMDEnumUtils.DEVICE_VERSION_GET: value = new[] { HeadsetVersion }; break;
                case HeadsetCMDEnumUtils.BATTERY_INFO_GET: value = new[] { new[] { Battery } }; break;
                case HeadsetCMDEnumUtils.PLAY_VOLUME_GET:
                case HeadsetCMDEnumUtils.PLAY_VOLUME_SET: value = new[] { new[] { MaxVolume, PlayVolume } }; break;
                case HeadsetCMDEnumUtils.SAFE_HEARING_GET:
                case HeadsetCMDEnumUtils.SAFE_HEARING_SET: value = new[] { new[] { SafeHearing } }; break;
                case HeadsetCMDEnumUtils.MIC_VOLUME_GET:
                case HeadsetCMDEnumUtils.MIC_VOLUME_SET: value = new[] { new[] { MicVolume } }; break;
                case HeadsetCMDEnumUtils.VOICE_EQ_GET:
                case HeadsetCMDEnumUtils.VOICE_EQ_SET: value = new[] { VoiceEQ }; break;
                case HeadsetCMDEnumUtils.HEAR_YOURSELF_VOLUME_GET:
                case HeadsetCMDEnumUtils.HEAR_YOURSELF_VOLUME_SET: value = new[] { new[] { HearYourselfVolume } }; break;
                case HeadsetCMDEnumUtils.TOUCH_CONTROL_GET:
                case HeadsetCMDEnumUtils.TOUCH_CONTROL_SET: value = new[] { TouchControl }; break;
                case HeadsetCMDEnumUtils.SOUND_EQ_GET:
                case HeadsetCMDEnumUtils.SOUND_EQ_SET: value = new[] { new[] { SoundEQType }, SoundEQ }; break;
                case HeadsetCMDEnumUtils.MIC_STATUS_GET: value = new[] { new[] { MicStatus } }; break;
                default: value = null; known = false; break;
            }
            if (!known)
            {
                return null;
            }
            return HeadsetOnline ? Concat(STATUS_OK, value) : new[] { STATUS_OFFLINE };
        }

        #endregion

        #region HidDevice

        public override int VendorID => DeviceImpl.VENDOR_ID;
        public override int ProductID => DeviceImpl.PRODUCT_ID;
        public override int ReleaseNumberBcd => 0x0100;
        public override string DevicePath => "standin://dongle";
        public override int GetMaxInputReportLength() => REPORT_LENGTH;
        public override int GetMaxOutputReportLength() => REPORT_LENGTH;
        public override int GetMaxFeatureReportLength() => 0;
        public override string GetFileSystemName() => DevicePath;
        public override string GetFriendlyName() => "Dongle stand-in";

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            while (inputReports.TryTake(out _))
            {
            }
            return new StandInStream(this);
        }

        #endregion

        private class StandInDeviceList : DeviceList
        {
            private readonly DongleStandIn dongle;

            public StandInDeviceList(DongleStandIn dongle)
            {
                this.dongle = dongle;
            }

            public override IEnumerable<HidSharp.Device> GetAllDevices()
            {
                return dongle.Plugged ? new HidSharp.Device[] { dongle } : new HidSharp.Device[0];
            }

            /// <summary>
            /// This is fixed at false, and setting Plugged never raises the list's Changed event,
            /// unlike HidSharp's local device list, which raises Changed when a device arrives or
            /// leaves.
            /// </summary>
            public override bool AreDriversBeingInstalled => false;
        }

        private class StandInStream : HidStream
        {
            private readonly DongleStandIn dongle;
            private bool closed;

            public StandInStream(DongleStandIn dongle) : base(dongle)
            {
                this.dongle = dongle;
            }

            public override int ReadTimeout { get; set; } = 3000;
            public override int WriteTimeout { get; set; } = 3000;

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (closed)
                {
                    throw new ObjectDisposedException("StandInStream");
                }
                if (!dongle.Plugged)
                {
                    throw new IOException("The dongle was removed.");
                }
                if (!dongle.inputReports.TryTake(out byte[] report, ReadTimeout))
                {
                    throw new TimeoutException();
                }
                int length = Math.Min(count, report.Length);
                Array.Copy(report, 0, buffer, offset, length);
                return length;
            }

            /// <summary>
            /// The reply is built and queued before Write returns, so this stub never waits on the
            /// device and ignores WriteTimeout, whereas HidSharp's stream can throw
            /// TimeoutException on a slow write.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                if (closed || !dongle.Plugged)
                {
                    throw new IOException("The dongle is not open.");
                }
                byte[] report = new byte[count];
                Array.Copy(buffer, offset, report, 0, count);
                dongle.Receive(report);
            }

            /// <summary>
            /// Feature reports throw NotSupportedException in this stub, unlike HidSharp's
            /// HidStream, which exchanges them with the device.
            /// </summary>
            public override void GetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override void SetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override void Flush() { }

            protected override void Dispose(bool disposing)
            {
                closed = true;
                base.Dispose(disposing);
            }
        }
    }
}

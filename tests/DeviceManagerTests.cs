using System.Linq;
using System.Threading;
using HidSharp;
using QuadeRex.Core;
using QuadeRex.Device.Manager;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Enums;
using Xunit;

namespace QuadeRex.Tests
{
    // Connect, device info and headset settings through DeviceManager, DeviceImpl, the read loop,
    // the parser and the handler.
    [Collection("Shared")]
    public class DeviceManagerTests : DeviceTestBase
    {
        /// <summary>
        /// Read again on each use, so assertions see whatever model the manager holds at that
        /// moment.
        /// </summary>
        private HeadsetDataModel Headset => manager.DeviceDataModel().HeadsetDataModel;

        [Fact]
        public void OpenConnectsAndCloseDisconnectsAndClearsModel()
        {
            // The base constructor has already opened the dongle and cleared StatusChanges, so
            // this open must report Connected exactly once more.
            manager.OpenHID();
            Assert.Equal(DeviceConnectStatusEnum.Connected, manager.DeviceConnectStatus());
            Assert.True(manager.IsConnected());
            Assert.Equal(dongle.DevicePath, manager.GetHID());
            Assert.Equal(new[] { DeviceConnectStatusEnum.Connected }, StatusChanges);

            // Lets the info requests from this open finish, so CloseHID below clears a filled
            // model rather than one still being filled.
            WaitFor(() => Headset.BatteryInfoData != null);

            manager.CloseHID();
            Assert.Equal(DeviceConnectStatusEnum.Disconnected, manager.DeviceConnectStatus());
            // When disconnected, GetHID returns an empty string, not null.
            Assert.Equal("", manager.GetHID());
            Assert.Equal(DeviceConnectStatusEnum.Disconnected, StatusChanges.Last());
            Assert.Null(Headset.BatteryInfoData);
            Assert.False(Headset.IsOnline);
        }

        [Fact]
        public void OpeningTheDongleReadsProductVersionAndBattery()
        {
            // Closing first clears the model the base constructor filled, so the values checked
            // below come from this open.
            manager.CloseHID();
            manager.OpenHID();

            WaitFor(() => Headset.BatteryInfoData != null && Headset.DeviceVersionData != null);
            // ProductType is byte 0 of the dongle product reply and MacInfo is everything from
            // byte 6 on; the headset ManufactureId is byte 5 of its product reply.
            Assert.Equal(dongle.DongleProduct[0], Headset.DongleProductData.ProductType);
            Assert.Equal(dongle.DongleProduct[6..], Headset.DongleProductData.MacInfo);
            Assert.Equal(dongle.DongleVersion, Headset.DongleVersionData.Version);
            Assert.Equal(dongle.HeadsetProduct[5], Headset.DeviceProductData.ManufactureId);
            Assert.Equal(dongle.HeadsetVersion, Headset.DeviceVersionData.Version);
            Assert.Equal(80, Headset.BatteryInfoData.BatteryLevel);
            Assert.True(Headset.IsOnline);
        }

        [Fact]
        public void EverySettingRoundTripsThroughTheDongle()
        {
            // Eighteen bands valued 1 to 18, so any shift or truncation shows up in the
            // comparison.
            byte[] bands = Enumerable.Range(1, 18).Select(i => (byte)i).ToArray();
            manager.SendPlayVolumeSetCMD(12);
            manager.SendSafeHearingSetCMD(4);
            manager.SendMicVolumeSetCMD(150);
            manager.SendVoiceEQSetCMD(-3, 2, 300);
            manager.SendHearYourselfVolumeSetCMD(6);
            manager.SendTouchControlSetCMD(7, 8, 9);
            manager.SendSoundEQSetCMD(1, 5, bands);
            // Waits for the reply to the last set before closing, so closing does not cut off sets
            // still in flight.
            WaitFor(() => DataUpdates.Contains(DeviceDataTypeEnum.HeadsetSoundEQSet));
            manager.CloseHID();
            manager.OpenHID();

            manager.SendPlayVolumeGetCMD();
            manager.SendSafeHearingGetCMD();
            manager.SendMicVolumeGetCMD();
            manager.SendVoiceEQGetCMD();
            manager.SendHearYourselfVolumeGetCMD();
            manager.SendTouchControlGetCMD();
            manager.SendSoundEQGetCMD();
            manager.SendMicStatusGetCMD();
            // Mic status is requested last, and the test takes its arrival to mean the earlier
            // replies were handled.
            WaitFor(() => Headset.MicStatusData != null);

            Assert.Equal(12, Headset.PlayVolumeData.CurrentVolume);
            Assert.Equal(4, Headset.SafeHearingData.Level);
            Assert.Equal(150, Headset.MicVolumeData.Volume);
            // Bass of -3 checks that negative values survive the round trip, and 300 that values
            // wider than one byte do.
            Assert.Equal(new short[] { -3, 2, 300 }, new[] { Headset.VoiceEQData.Bass, Headset.VoiceEQData.Mids, Headset.VoiceEQData.Highs });
            Assert.Equal(6, Headset.HearYourselfVolumeData.Volume);
            Assert.Equal(new byte[] { 7, 8, 9 }, new[] { Headset.TouchControlData.ClickKey, Headset.TouchControlData.DoubleClickKey, Headset.TouchControlData.TripleClickKey });
            Assert.Equal(5, Headset.SoundEQData.SoundEQType);
            Assert.Equal(bands, Headset.SoundEQData.SoundEQBuffer);
        }

        [Fact]
        public void HeadsetReportsReachTheModelWithTheirType()
        {
            // These reports arrive without a request, and the handler must still tag each one with
            // its report type, in arrival order.
            dongle.ReportMicStatus(1);
            dongle.ReportSoundEQ(3, new byte[18]);

            WaitFor(() => DataUpdates.Count == 2);
            Assert.Equal(new[] { DeviceDataTypeEnum.HeadsetMicStatusReport, DeviceDataTypeEnum.HeadsetSoundEQReport }, DataUpdates);
            Assert.Equal(1, Headset.MicStatusData.Status);
            Assert.Equal(3, Headset.SoundEQData.SoundEQType);
        }

        [Fact]
        public void OfflineHeadsetMarksModelOffline()
        {
            manager.SendPlayVolumeGetCMD();
            WaitFor(() => Headset.PlayVolumeData != null);

            dongle.HeadsetOnline = false;
            manager.SendPlayVolumeGetCMD();

            WaitFor(() => Headset.IsOffline);
            // The offline reply clears the value that the first request filled.
            Assert.Null(Headset.PlayVolumeData);
        }

        [Fact]
        public void OpeningWithNoDongleLeavesDisconnected()
        {
            // DeviceList.Local is the machine's real HID list, so this passes only when no
            // matching dongle is attached.
            DeviceImpl.Devices = DeviceList.Local;

            // A failed open leaves the manager disconnected even though the base constructor had
            // connected it.
            Assert.False(manager.OpenHID());

            Assert.Equal(DeviceConnectStatusEnum.Disconnected, manager.DeviceConnectStatus());
            Assert.Equal("", manager.GetHID());
        }

        [Fact]
        public void LosingTheDongleDisconnects()
        {
            // The manager notices the unplug without any call from the test and reports
            // Disconnected once.
            dongle.Plugged = false;

            WaitFor(() => !manager.IsConnected());
            Assert.Equal(new[] { DeviceConnectStatusEnum.Disconnected }, StatusChanges);
        }

        [Fact]
        public void ClosedReadLoopReadsNothingUntilReopened()
        {
            // Close pauses the read loop; sleeping three intervals lets a pass already under way
            // finish.
            manager.ReadThreadStatus = OpenStatusEnum.Close;
            Thread.Sleep(manager.ReadThreadTimeInterval * 3);

            // The reply to this request stays unread while the loop is closed.
            manager.SendPlayVolumeGetCMD();
            Thread.Sleep(manager.ReadThreadTimeInterval * 3);
            Assert.Null(Headset.PlayVolumeData);
            Assert.Empty(DataUpdates);

            manager.ReadThreadStatus = OpenStatusEnum.Open;
            // No new request is sent, so the value only arrives if the pending reply is read once
            // the loop reopens.
            WaitFor(() => Headset.PlayVolumeData != null);
        }
    }
}

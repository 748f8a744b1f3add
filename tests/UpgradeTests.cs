using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using QuadeRex.Device.Manager;
using Xunit;

namespace QuadeRex.Tests
{
    // Firmware upgrade over HID through DeviceManager, the sender and the dongle stand-in.
    [Collection("Shared")]
    public class UpgradeTests : DeviceTestBase
    {
        /// <summary>
        /// Concurrent because the upgrade reports progress from another thread while the test reads
        /// it.
        /// </summary>
        private readonly ConcurrentQueue<(UpgradeStatusEnum Status, int Percent)> progress = new ConcurrentQueue<(UpgradeStatusEnum, int)>();

        private static string MakeFile(byte target, byte[] version, int imageSize)
        {
            string path = Path.GetTempFileName();
            // Filling with i*7, wrapped to a byte, makes the image uneven so a misplaced chunk
            // changes the result; byte 40, for example, is 280 mod 256 = 24.
            byte[] image = Enumerable.Range(0, imageSize).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(path, "QRFW"u8.ToArray().Concat(new[] { target }).Concat(version).Concat(image).ToArray());
            return path;
        }

        private void Report(UpgradeStatusEnum status, int percent)
        {
            progress.Enqueue((status, percent));
        }

        private void WaitForEnd(UpgradeStatusEnum finish, UpgradeStatusEnum failed)
        {
            WaitFor(() => progress.Any(p => p.Status == finish || p.Status == failed));
        }

        [Theory]
        [InlineData(1, "Dongle")]
        [InlineData(2, "Headset")]
        public void UpgradeReportsEveryStepAndSetsTheVersion(byte target, string kind)
        {
            byte[] version = { 2, 1, 0, 7 };
            string path = MakeFile(target, version, 1000);
            // Builds names such as DongleUpgradeFinish or HeadsetUpgradeWriteData, so one test
            // body covers both targets.
            UpgradeStatusEnum Status(string step) => Enum.Parse<UpgradeStatusEnum>(kind + "Upgrade" + step);

            // ReadFWFileVersion returns the four version bytes from the file header.
            Assert.Equal(version, manager.ReadFWFileVersion(path));
            if (target == 1)
            {
                manager.UpgradeDongle(path, Report);
            }
            else
            {
                manager.UpgradeHeadset(path, Report);
            }
            WaitForEnd(Status("Finish"), Status("Failed"));

            var steps = progress.ToArray();
            Assert.Equal((Status("Start"), 0), steps[0]);
            var writes = steps.Where(p => p.Status == Status("WriteData")).Select(p => p.Percent).ToArray();
            // A 1000-byte image must give 18 WriteData reports in rising order, the last at 100
            // percent.
            Assert.Equal(18, writes.Length);
            Assert.Equal(writes.OrderBy(p => p), writes);
            Assert.Equal(100, writes.Last());
            // Start comes first, then the WriteData reports, and right after them DataMigration.
            Assert.Equal(Status("DataMigration"), steps[1 + writes.Length].Status);
            Assert.Equal((Status("Finish"), 100), steps.Last());
            Assert.Equal(File.ReadAllBytes(path)[9..], dongle.UpgradedImage);

            manager.SendDongleVersionGetCMD();
            manager.SendHeadsetDeviceVersionGetCMD();
            var headset = manager.DeviceDataModel().HeadsetDataModel;
            // The new version appears only after it is requested again following the upgrade.
            WaitFor(() => version.SequenceEqual(target == 1 ? headset.DongleVersionData.Version : headset.DeviceVersionData.Version));
        }

        [Fact]
        public void FileThatIsNotFirmwareOrForTheOtherTargetIsRefused()
        {
            string notFirmware = Path.GetTempFileName();
            // 100 zero bytes lack the QRFW header, so neither target accepts this file.
            File.WriteAllBytes(notFirmware, new byte[100]);
            string headsetFile = MakeFile(2, new byte[] { 1, 0, 0, 0 }, 100);

            Assert.False(manager.IsDongleFile(notFirmware));
            Assert.False(manager.IsHeadsetFile(notFirmware));
            Assert.False(manager.IsDongleFile(headsetFile));
            Assert.True(manager.IsHeadsetFile(headsetFile));
            Assert.Null(manager.ReadFWFileVersion(notFirmware));

            // Both calls fail at once with 0 percent, before any request reaches the dongle.
            manager.UpgradeDongle(headsetFile, Report);
            manager.UpgradeHeadset(notFirmware, Report);

            Assert.Equal(new[] { (UpgradeStatusEnum.DongleUpgradeFailed, 0), (UpgradeStatusEnum.HeadsetUpgradeFailed, 0) }, progress);
            Assert.Empty(dongle.Requests);
        }

        [Fact]
        public void HeadsetUpgradeWhileOfflineFails()
        {
            // The file is valid, so the failure must come from the headset being offline.
            dongle.HeadsetOnline = false;

            manager.UpgradeHeadset(MakeFile(2, new byte[] { 3, 0, 0, 0 }, 100), Report);

            WaitForEnd(UpgradeStatusEnum.HeadsetUpgradeFinish, UpgradeStatusEnum.HeadsetUpgradeFailed);
            Assert.Equal(new[] { (UpgradeStatusEnum.HeadsetUpgradeStart, 0), (UpgradeStatusEnum.HeadsetUpgradeFailed, 0) }, progress);
            Assert.Null(dongle.UpgradedImage);
        }
    }
}

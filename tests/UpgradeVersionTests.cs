/*
 * Tests UpgradeVersionManager's online firmware check. The check compares the versions that
 * UpdateServerStandIn offers with the dongle and headset versions read through DeviceManager, and
 * reports a status, version data and a downloaded file path for each device type. Each test writes
 * firmware files to a temp folder the server serves, points the check at the server through an
 * environment variable, and waits for the expected number of results. Other tests cover
 * FileDownloadUtils with a chunked response, the default HTTPS URLs and a server that does not
 * answer.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QuadeRex.Stubs;
using QuadeRex.Upgrade;
using QuadeRex.Upgrade.Models;
using QuadeRex.Utils;
using Xunit;

namespace QuadeRex.Tests
{
    // The online firmware check against the update server stand-in, with the connected
    // versions from the dongle stand-in.
    [Collection("Shared")]
    public class UpgradeVersionTests : DeviceTestBase
    {
        /// <summary>
        /// A new temp folder for each test instance, holding the files the server offers.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Keyed by device type, so a later callback for a type replaces the earlier one and Count
        /// tells how many types have answered.
        /// </summary>
        private readonly ConcurrentDictionary<UpgradeVersionTypeEnum, (UpgradeVersionStatusEnum Status, UpgradeFirmwareVersionData Data, string Path)> results =
            new ConcurrentDictionary<UpgradeVersionTypeEnum, (UpgradeVersionStatusEnum, UpgradeFirmwareVersionData, string)>();

        public UpgradeVersionTests()
        {
            // Redirects app data before any check runs, as ConfigTests does.
            TestAppData.Use();
        }

        private string AddFile(byte target, params byte[] version)
        {
            // Names like dongle-1_0_0_9.bin keep files with different versions apart in the
            // folder.
            string path = Path.Combine(folder, (target == 1 ? "dongle-" : "headset-") + string.Join("_", version) + ".bin");
            File.WriteAllBytes(path, "QRFW"u8.ToArray().Concat(new[] { target }).Concat(version).Concat(new byte[300]).ToArray());
            return path;
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the server or URL to use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Check(string server, int count = 2)
        {
            // The setting overrides the server address for this check and is cleared afterwards,
            // so ServerIsAskedOverHttpsWithoutTheSetting sees the default.
            Environment.SetEnvironmentVariable(HttpApiUtils.UPGRADE_SERVER_SETTING, server);
            UpgradeVersionManager.Instance.CheckFirmwareVersion((type, status, data, path) => results[type] = (status, data, path));
            // count is 2 when both device types must answer and 1 when only one is expected.
            WaitFor(() => results.Count == count);
            Environment.SetEnvironmentVariable(HttpApiUtils.UPGRADE_SERVER_SETTING, null);
        }

        private static bool NoDownloadLeft()
        {
            // True when the firmware folder does not exist yet or holds no file ending in
            // .__temp__.
            string downloads = FileUtils.GetBaseFilePath("firmware");
            return !Directory.Exists(downloads) || !Directory.EnumerateFiles(downloads, "*.__temp__").Any();
        }

        [Fact]
        public void NewerFirmwareIsDownloadedAndOlderIsLatest()
        {
            string dongleFile = AddFile(1, 1, 0, 0, 9);
            AddFile(1, 1, 0, 0, 4);
            AddFile(2, 1, 0, 1, 0);

            using (UpdateServerStandIn server = new UpdateServerStandIn(folder, FreePort()))
            {
                Check(server.BaseUrl);
            }

            var dongleResult = results[UpgradeVersionTypeEnum.HeadsetDongle];
            Assert.Equal(UpgradeVersionStatusEnum.VersionNeedUpgrade, dongleResult.Status);
            // VersionName joins the four version bytes with dots.
            Assert.Equal("1.0.0.9", dongleResult.Data.VersionName);
            // The downloaded file must match the served one byte for byte and still pass as a
            // dongle file.
            Assert.Equal(File.ReadAllBytes(dongleFile), File.ReadAllBytes(dongleResult.Path));
            Assert.True(manager.IsDongleFile(dongleResult.Path));
            Assert.Equal(UpgradeVersionStatusEnum.VersionLatest, results[UpgradeVersionTypeEnum.HeadsetDevice].Status);
        }

        [Fact]
        public void SameVersionIsEqualAndWrongMD5FailsLeavingNoFile()
        {
            // Serving the dongle's own version must give VersionEqual.
            AddFile(1, dongle.DongleVersion);
            string headsetFile = AddFile(2, 9, 0, 0, 0);

            using (UpdateServerStandIn server = new UpdateServerStandIn(folder, FreePort()))
            {
                // The file changes after the server took its MD5.
                File.WriteAllBytes(headsetFile, File.ReadAllBytes(headsetFile).Select(b => (byte)(b ^ 1)).ToArray());
                Check(server.BaseUrl);
            }

            Assert.Equal(UpgradeVersionStatusEnum.VersionEqual, results[UpgradeVersionTypeEnum.HeadsetDongle].Status);
            Assert.Equal(UpgradeVersionStatusEnum.VersionDownloadFailed, results[UpgradeVersionTypeEnum.HeadsetDevice].Status);
            // After the MD5 mismatch there is no path, and NoDownloadLeft below confirms no
            // partial file stays.
            Assert.Null(results[UpgradeVersionTypeEnum.HeadsetDevice].Path);
            Assert.True(NoDownloadLeft());
        }

        [Fact]
        public void HeadsetWithNoVersionIsOfferedNothing()
        {
            AddFile(1, dongle.DongleVersion);
            AddFile(2, 7, 0, 0, 0);
            // Taking the headset offline and asking for its version clears DeviceVersionData, so
            // the check has no headset version to compare.
            dongle.HeadsetOnline = false;
            manager.SendHeadsetDeviceVersionGetCMD();
            WaitFor(() => manager.DeviceDataModel().HeadsetDataModel.DeviceVersionData == null);
            string downloads = Directory.CreateDirectory(FileUtils.GetBaseFilePath("firmware")).FullName;
            // Counting files beforehand shows later that nothing was downloaded for the headset.
            int files = Directory.GetFiles(downloads).Length;

            using (UpdateServerStandIn server = new UpdateServerStandIn(folder, FreePort()))
            {
                // Only the dongle result is awaited; the sleep gives any headset result time to
                // arrive so Assert.Single can catch it.
                Check(server.BaseUrl, 1);
                Thread.Sleep(300);
            }

            Assert.Equal(UpgradeVersionStatusEnum.VersionEqual, results[UpgradeVersionTypeEnum.HeadsetDongle].Status);
            Assert.Single(results);
            Assert.Equal(files, Directory.GetFiles(downloads).Length);
        }

        [Fact]
        public void FileServedWithNoLengthIsDownloaded()
        {
            string file = AddFile(1, 1, 0, 0, 9);
            byte[] body = File.ReadAllBytes(file);
            string url = "http://127.0.0.1:" + FreePort() + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // Answers one request with chunked transfer, so the response carries no
                // Content-Length and the download must read to the end of the stream.
                listener.GetContextAsync().ContinueWith(t =>
                {
                    t.Result.Response.SendChunked = true;
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                });

                // Download gets the MD5 of the source file and must return DownloadSuccess.
                Assert.Equal(FileDownloadStatus.DownloadSuccess, FileDownloadUtils.Download(null, url, folder, "chunked.bin", MD5Utils.GetMD5FilePath(file), null));
            }

            Assert.Equal(body, File.ReadAllBytes(Path.Combine(folder, "chunked.bin")));
        }

        [Fact]
        public void ServerIsAskedOverHttpsWithoutTheSetting()
        {
            // With UPGRADE_SERVER_SETTING unset, both firmware URLs use the https scheme.
            Assert.All(new[] { HttpApiUtils.GetUpgradeApiDongleFWUrl(), HttpApiUtils.GetUpgradeApiDeviceFWUrl() },
                url => Assert.Equal(Uri.UriSchemeHttps, new Uri(url).Scheme));
        }

        [Fact]
        public void ServerThatDoesNotAnswerFails()
        {
            // Nothing listens on the released port, so both checks must fail and leave no partial
            // download.
            Check("http://127.0.0.1:" + FreePort());

            Assert.All(results.Values, r => Assert.Equal(UpgradeVersionStatusEnum.VersionDownloadFailed, r.Status));
            Assert.True(NoDownloadLeft());
        }
    }
}

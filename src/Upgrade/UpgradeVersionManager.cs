/*
 * Checks the update server for newer dongle and headset firmware and downloads it when the
 * server's version is ahead. CheckFirmwareVersion reads both connected versions from the device
 * data model on a background task. For each firmware type it then fetches the server's JSON,
 * compares versions segment by segment with CompareVersion, and downloads the file with its MD5
 * only when the server is newer. Results go through the Callback delegate, once per type that has
 * a known device version. The instance and its HttpClient are static and shared.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using QuadeRex.Device.Command.Headset.Models.Data;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Upgrade.Models;
using QuadeRex.Utils;

namespace QuadeRex.Upgrade
{
    /// <summary>
    /// 在线固件检查：向更新服务器查询 Dongle 与耳机的最新固件，与已连接的版本比较，较新时下载（校验 MD5）
    /// </summary>
    public class UpgradeVersionManager
    {
        private static readonly string TAG = "UpgradeVersionManager";

        /// <summary>
        /// Subfolder under the base file path where downloaded firmware files are stored.
        /// </summary>
        private static readonly string DOWNLOAD_FOLDER = "firmware";

        /// <summary>
        /// filepath is non-null only for VersionNeedUpgrade; versionData is null only when the
        /// server reply could not be read.
        /// </summary>
        public delegate void Callback(UpgradeVersionTypeEnum type, UpgradeVersionStatusEnum status, UpgradeFirmwareVersionData versionData, string filepath);

        private static readonly UpgradeVersionManager instance = new UpgradeVersionManager();

        /// <summary>
        /// Shared by every request; a request that runs past the 10-second timeout surfaces as
        /// TaskCanceledException, which HttpGet catches.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public static UpgradeVersionManager Instance => instance;

        private UpgradeVersionManager()
        {
        }

        /// <summary>
        /// 在后台检查 Dongle 与耳机的固件，每种类型回调一次；数据模型中没有版本的设备不回调
        /// </summary>
        public void CheckFirmwareVersion(Callback callback)
        {
            // Both checks run one after another on a single thread-pool task, dongle first, so
            // callbacks arrive on that thread, not on the caller's thread.
            Task.Run(() =>
            {
                HeadsetDataModel headset = DeviceManager.Instance.DeviceDataModel().HeadsetDataModel;
                CheckFirmwareVersion(UpgradeVersionTypeEnum.HeadsetDongle, HttpApiUtils.GetUpgradeApiDongleFWUrl(), headset.DongleVersionData, callback);
                CheckFirmwareVersion(UpgradeVersionTypeEnum.HeadsetDevice, HttpApiUtils.GetUpgradeApiDeviceFWUrl(), headset.DeviceVersionData, callback);
            });
        }

        private void CheckFirmwareVersion(UpgradeVersionTypeEnum type, string url, HeadsetVersionInfoData current, Callback callback)
        {
            // A null version record and an empty formatted version are both treated as unknown.
            string currentVersion = current != null ? HeadsetCMDDataUtil.VersionFormat(current.Version) : "";
            if (string.IsNullOrEmpty(currentVersion))
            {
                LogUtil.Info(TAG, "CheckFirmwareVersion, " + type + ", no device version");
                return;
            }

            UpgradeFirmwareVersionData versionData = null;
            HttpResModel res = HttpGet(url);
            // versionData stays null unless the reply passes both checks and parses; malformed
            // JSON is swallowed and ends in the failure branch below.
            if (res.IsOK() && res.IsResStringValid())
            {
                try
                {
                    versionData = JsonSerializer.Deserialize<UpgradeFirmwareVersionData>(res.ResponseString);
                }
                catch (JsonException)
                {
                }
            }

            if (versionData == null || string.IsNullOrEmpty(versionData.VersionName) || string.IsNullOrEmpty(versionData.Url))
            {
                LogUtil.Info(TAG, "CheckFirmwareVersion, " + type + ", no version, status = " + res.StatusCode);
                callback(type, UpgradeVersionStatusEnum.VersionDownloadFailed, null, null);
                return;
            }

            int compare = CompareVersion(versionData.VersionName, currentVersion);
            LogUtil.Info(TAG, "CheckFirmwareVersion, " + type + ", server = " + versionData.VersionName + ", compare = " + compare);
            if (compare == 0)
            {
                callback(type, UpgradeVersionStatusEnum.VersionEqual, versionData, null);
                return;
            }
            // A device that is ahead of the server is reported as VersionLatest, with no download.
            if (compare < 0)
            {
                callback(type, UpgradeVersionStatusEnum.VersionLatest, versionData, null);
                return;
            }

            string path = FileUtils.GetBaseFilePath(DOWNLOAD_FOLDER);
            string filename = FileDownloadUtils.BuildDownloadFileName(versionData.Url);
            // Any status other than DownloadSuccess is reported as a failed download, and
            // versionData is still passed along.
            FileDownloadStatus status = FileDownloadUtils.Download(this, versionData.Url, path, filename, versionData.MD5, null);
            if (FileDownloadStatus.DownloadSuccess == status)
            {
                callback(type, UpgradeVersionStatusEnum.VersionNeedUpgrade, versionData, FileUtils.PathCombine(path, filename));
            }
            else
            {
                LogUtil.Info(TAG, "CheckFirmwareVersion, " + type + ", download " + status);
                callback(type, UpgradeVersionStatusEnum.VersionDownloadFailed, versionData, null);
            }
        }

        /// <summary>
        /// 比较两个 "a.b.c.d" 版本：大于 0 表示 a 较新；无法读取的段按 0 计
        /// </summary>
        private static int CompareVersion(string a, string b)
        {
            string[] partsA = a.Split('.');
            string[] partsB = b.Split('.');
            for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
            {
                int valueA = i < partsA.Length ? StringUtils.ToInt32(partsA[i], 0) : 0;
                int valueB = i < partsB.Length ? StringUtils.ToInt32(partsB[i], 0) : 0;
                if (valueA != valueB)
                {
                    return valueA.CompareTo(valueB);
                }
            }
            return 0;
        }

        private static HttpResModel HttpGet(string url)
        {
            try
            {
                // Blocks the background thread until the response and its body are read; error
                // replies keep their status code.
                using (HttpResponseMessage response = httpClient.GetAsync(url).GetAwaiter().GetResult())
                {
                    return new HttpResModel((int)response.StatusCode, response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
            {
                // Only these three exception types become an empty result; any other exception
                // propagates out of the check.
                LogUtil.Info(TAG, "HttpGet, " + url + ", " + e.Message);
                return new HttpResModel();
            }
        }
    }
}

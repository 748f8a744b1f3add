/*
 * Maps the update server's JSON reply, by its lower-case property names, to a firmware version
 * name, update notes, a download URL and an MD5 checksum.
 */
using System.Text.Json.Serialization;

namespace QuadeRex.Upgrade.Models
{
    /// <summary>
    /// 更新服务器提供的固件版本
    /// </summary>
    public class UpgradeFirmwareVersionData
    {
        // 版本，格式同 HeadsetCMDDataUtil.VersionFormat，例如 1.0.2.10
        [JsonPropertyName("versionName")]
        public string VersionName { get; set; }

        // 更新说明
        [JsonPropertyName("content")]
        public string Content { get; set; }

        // 下载地址
        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// Passed unchanged to the downloader together with Url; an empty VersionName or Url makes
        /// the check report a failed download.
        /// </summary>
        [JsonPropertyName("md5")]
        public string MD5 { get; set; }
    }
}

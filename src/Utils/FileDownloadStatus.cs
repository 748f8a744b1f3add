/**
 * FileDownloadStatus
 */
namespace QuadeRex.Utils
{
    /// <summary>
    /// UpgradeVersionManager treats only DownloadSuccess as success; every other value is reported
    /// as VersionDownloadFailed.
    /// </summary>
    public enum FileDownloadStatus
    {
        Invalid,
        ParameterError,
        Downloading,
        DownloadSuccess,
        ChecksumFailed,
        DownloadFailed
    }

    /**
     * @brief 文件下载回调：状态，进度(0-100)，信息
     */
    public delegate void FileDownloadCallback(object context, FileDownloadStatus status, int progress, string message);
}

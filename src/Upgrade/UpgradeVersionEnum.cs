/*
 * Defines which firmware is checked and the result that UpgradeVersionManager's callback reports
 * for each check.
 */
namespace QuadeRex.Upgrade
{
    /// <summary>
    /// 检查的固件类型
    /// </summary>
    public enum UpgradeVersionTypeEnum
    {
        HeadsetDongle,
        HeadsetDevice
    }

    /// <summary>
    /// 固件检查结果：版本相同、设备较新、需要升级（已下载）、下载失败
    /// </summary>
    public enum UpgradeVersionStatusEnum
    {
        VersionEqual,
        VersionLatest,
        /// <summary>
        /// Only this status comes with a local file path.
        /// </summary>
        VersionNeedUpgrade,
        VersionDownloadFailed
    }
}

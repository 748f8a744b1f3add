/*
 * Lists the firmware upgrade stages, with separate start, write-data, data-migration, finish and
 * failed states for the dongle and for the headset.
 */
namespace QuadeRex.Device.Manager
{
    /// <summary>
    /// 固件升级状态：开始(0)、写数据(百分比)、数据迁移(百分比)、完成(100)；无法继续时为失败
    /// </summary>
    public enum UpgradeStatusEnum
    {
        DongleUpgradeStart,
        DongleUpgradeWriteData,
        DongleUpgradeDataMigration,
        DongleUpgradeFinish,
        DongleUpgradeFailed,
        HeadsetUpgradeStart,
        HeadsetUpgradeWriteData,
        HeadsetUpgradeDataMigration,
        HeadsetUpgradeFinish,
        HeadsetUpgradeFailed
    }
}

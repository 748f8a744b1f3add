namespace QuadeRex.Device.Manager
{
    /// <summary>
    /// 设备回调
    /// </summary>
    public class DeviceCallback
    {
        // 设备连接状态变化
        public delegate void DeviceConnectStatusChanged(DeviceConnectStatusEnum status);

        // 设备数据模型更新
        public delegate void DeviceDataUpdated(DeviceDataTypeEnum dataType);

        // 固件升级状态，在升级线程中回调
        public delegate void UpgradeStatusChanged(UpgradeStatusEnum status, int percent);
    }
}

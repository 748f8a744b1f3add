/*
 * Two connection states; the device manager starts in Disconnected.
 */
namespace QuadeRex.Device.Manager
{
    /// <summary>
    /// 设备连接状态
    /// </summary>
    public enum DeviceConnectStatusEnum
    {
        Disconnected,
        Connected
    }
}

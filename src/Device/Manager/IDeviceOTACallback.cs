/*
 * Callback contract with a single method that reports an integer send-progress value.
 */
namespace QuadeRex.Device.Manager
{
    public interface IDeviceOTACallback
    {
        void OtaSendProgress(int progress);    /* 发送进度信息  */
    }
}

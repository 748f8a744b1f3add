/*
 * Wraps a raw version byte array for the device and dongle version models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetVersionInfoData
    {
        private byte[] version;
        public byte[] Version { get => version; set => version = value; }
    }
}

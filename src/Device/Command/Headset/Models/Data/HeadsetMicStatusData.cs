/*
 * One mic status byte, used by the mic status get, set and receive models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetMicStatusData
    {
        private byte status;
        public byte Status { get => status; set => status = value; }
    }
}

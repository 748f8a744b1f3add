/*
 * One mic volume byte, used by the mic volume get and set models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetMicVolumeData
    {
        private byte volume;
        public byte Volume { get => volume; set => volume = value; }
    }
}

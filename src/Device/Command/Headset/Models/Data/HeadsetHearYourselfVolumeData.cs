/*
 * One volume byte, shared by the hear-yourself volume get and set models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetHearYourselfVolumeData
    {
        private byte volume;
        public byte Volume { get => volume; set => volume = value; }
    }
}

/*
 * Pairs a maximum and a current playback volume byte; nothing here checks that the current value
 * stays within the maximum.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetPlayVolumeData
    {
        private byte maxVolume;
        private byte currentVolume;
        public byte MaxVolume { get => maxVolume; set => maxVolume = value; }
        public byte CurrentVolume { get => currentVolume; set => currentVolume = value; }
    }
}

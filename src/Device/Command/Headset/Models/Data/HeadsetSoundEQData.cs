/*
 * Pairs an EQ type byte with a raw EQ byte buffer, shared by the sound EQ get, set and receive
 * models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetSoundEQData
    {
        private byte soundEQType;
        private byte[] soundEQBuffer;
        public byte SoundEQType { get => soundEQType; set => soundEQType = value; }
        public byte[] SoundEQBuffer { get => soundEQBuffer; set => soundEQBuffer = value; }
    }
}

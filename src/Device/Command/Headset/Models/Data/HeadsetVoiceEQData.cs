/*
 * Holds bass, mids and highs as signed 16-bit values, so a band may be negative; shared by voice
 * EQ get and set.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetVoiceEQData
    {
        private short bass;
        private short mids;
        private short highs;
        public short Bass { get => bass; set => bass = value; }
        public short Mids { get => mids; set => mids = value; }
        public short Highs { get => highs; set => highs = value; }
    }
}

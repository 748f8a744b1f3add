/*
 * Holds one byte each for the single, double and triple click key assignments, shared by the touch
 * control get and set models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetTouchControlData
    {
        private byte clickKey;
        private byte doubleClickKey;
        private byte tripleClickKey;
        public byte ClickKey { get => clickKey; set => clickKey = value; }
        public byte DoubleClickKey { get => doubleClickKey; set => doubleClickKey = value; }
        public byte TripleClickKey { get => tripleClickKey; set => tripleClickKey = value; }
    }
}

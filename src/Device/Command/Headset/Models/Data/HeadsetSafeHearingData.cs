/*
 * One safe-hearing level byte for the safe-hearing get and set models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetSafeHearingData
    {
        private byte level;
        public byte Level { get => level; set => level = value; }
    }
}

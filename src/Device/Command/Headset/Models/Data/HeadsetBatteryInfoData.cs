/*
 * Wraps the single battery-level byte carried by HeadsetBatteryInfoGetCMDResModel.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetBatteryInfoData
    {
        private byte battery;
        public byte BatteryLevel { get => battery; set => battery = value; }
    }
}

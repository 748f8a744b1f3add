/*
 * Adds a HeadsetSoundEQData payload to the inherited status and resource frame; Data stays null
 * until assigned.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetSoundEQGetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetSoundEQData data;
        public HeadsetSoundEQData Data
        {
            get => data; set => data = value;
        }
    }
}

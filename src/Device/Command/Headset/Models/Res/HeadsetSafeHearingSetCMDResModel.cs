/*
 * Adds a HeadsetSafeHearingData payload to the inherited status and resource frame, the same shape
 * as the safe-hearing get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetSafeHearingSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetSafeHearingData data;
        public HeadsetSafeHearingData Data
        {
            get => data; set => data = value;
        }
    }
}

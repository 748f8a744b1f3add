/*
 * Adds a HeadsetHearYourselfStatusData payload to the inherited status and resource frame, the
 * same shape as the get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetHearYourselfStatusSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetHearYourselfStatusData data;
        public HeadsetHearYourselfStatusData Data
        {
            get => data; set => data = value;
        }
    }
}

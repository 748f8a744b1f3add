/*
 * Adds a HeadsetHearYourselfStatusData payload to the inherited status and resource frame; Data
 * stays null until assigned.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetHearYourselfStatusGetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetHearYourselfStatusData data;
        public HeadsetHearYourselfStatusData Data
        {
            get => data; set => data = value;
        }
    }
}

/*
 * One status byte, shared by the hear-yourself status get and set models.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetHearYourselfStatusData
    {
        public byte Status { get; set; }
    }
}

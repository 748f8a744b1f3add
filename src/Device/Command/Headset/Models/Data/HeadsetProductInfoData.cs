/*
 * Six single-byte identity fields plus a MAC byte array, shared by the device and dongle product
 * models; MacInfo stays null until assigned.
 */
namespace QuadeRex.Device.Command.Headset.Models.Data
{
    public class HeadsetProductInfoData
    {
        public byte ProductType { get;set; }

        public byte ProductModel { get;set; }

        public byte PlatformType { get;set; }

        public byte PlatformModel { get;set; }

        public byte SolutionId { get;set; }

        public byte ManufactureId {get;set; }

        public byte[] MacInfo { get;set; }
    }
}

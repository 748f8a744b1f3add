/*
 * Mutable holder for head bytes, a length byte, a type byte, data bytes and a 16-bit checksum,
 * with no logic of its own.
 */
namespace QuadeRex.Device.Command.Headset.Models.Base
{
    public class HeadsetResourceModel
    {
        private byte[] head;
        private byte length;
        private byte type;
        private byte[] data;
        private ushort checksum;

        public HeadsetResourceModel()
        {
        }

        /// <summary>
        /// Stored as given; nothing here derives it from Head, Length, Type or Data, so whoever
        /// fills this keeps them consistent.
        /// </summary>
        public ushort Checksum { get => checksum; set => checksum = value; }
        public byte[] Head { get => head; set => head = value; }
        public byte Length { get => length; set => length = value; }
        public byte Type { get => type; set => type = value; }
        public byte[] Data { get => data; set => data = value; }
    }
}

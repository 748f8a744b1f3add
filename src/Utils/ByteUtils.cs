/*
 * Static helpers that write and read 8-, 16- and 32-bit integers in little-endian order and copy
 * byte ranges. Every method checks for a null buffer and for the offset range before touching
 * data. Writes that would not fit are skipped without error, reads out of range return 0, and
 * copies return null or do nothing. As a result, callers cannot tell a failed read from a stored
 * zero.
 */
using System;
using System.Text;

/**
 * ByteUtils
 */
namespace QuadeRex.Utils
{
    public class ByteUtils
    {

        public static void ByteToBuffer(byte[] buffer, int offset, byte value)
        {
            if (buffer != null && offset >= 0 && (offset + 1 <= buffer.Length))
            {
                buffer[offset] = value;
            }
        }

        /// <summary>
        /// Low byte first: 0x1234 at offset 2 writes 0x34 to [2] and 0x12 to [3]. A negative short
        /// writes its two's-complement bytes, so -1 gives 0xFF 0xFF.
        /// </summary>
        public static void ShortToBuffer(byte[] buffer, int offset, short value)
        {
            if (buffer != null && offset >= 0 && offset + 2 <= buffer.Length)
            {
                buffer[offset++] = (byte)((value & 0x00ff));
                buffer[offset++] = (byte)((value & 0xff00) >> 8);
            }
        }

        public static void UShortToBuffer(byte[] buffer, int offset, ushort value)
        {
            if (buffer != null && offset >= 0 && offset + 2 <= buffer.Length)
            {
                buffer[offset++] = (byte)((value & 0x00ff));
                buffer[offset++] = (byte)((value & 0xff00) >> 8);
            }
        }

        /// <summary>
        /// The top byte is masked as a long, so bits 24–31 of a negative value are kept as plain
        /// data. For example, 0x12345678 is written as 0x78 0x56 0x34 0x12.
        /// </summary>
        public static void IntToBuffer(byte[] buffer, int offset, int value)
        {
            if (buffer != null && offset >= 0 && offset + 4 <= buffer.Length)
            {
                buffer[offset++] = (byte)((value & 0x000000ff));
                buffer[offset++] = (byte)((value & 0x0000ff00) >> 8);
                buffer[offset++] = (byte)((value & 0x00ff0000) >> 16);
                buffer[offset++] = (byte)((value & 0xff000000L) >> 24);
            }
        }

        public static void UIntToBuffer(byte[] buffer, int offset, uint value)
        {
            if (buffer != null && offset >= 0 && offset + 4 <= buffer.Length)
            {
                buffer[offset++] = (byte)((value & 0x000000ff));
                buffer[offset++] = (byte)((value & 0x0000ff00) >> 8);
                buffer[offset++] = (byte)((value & 0x00ff0000) >> 16);
                buffer[offset++] = (byte)((value & 0xff000000) >> 24);
            }
        }

        public static byte BufferToByte(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset < buffer.Length))
            {
                return buffer[offset];
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the value from two bytes, low byte first. The cast to short makes 0xFF 0xFF
        /// read as -1, where BufferToUShort reads 65535.
        /// </summary>
        public static short BufferToShort(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset + 2 <= buffer.Length))
            {
                return (short)(((buffer[offset] & 0xff) | ((buffer[offset + 1] & 0xff) << 8)) & 0xffff);
            }

            return 0;
        }

        public static ushort BufferToUShort(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset + 2 <= buffer.Length))
            {
                return (ushort)(((buffer[offset] & 0xff) | ((buffer[offset + 1] & 0xff) << 8)) & 0xffff);
            }

            return 0;
        }

        /// <summary>
        /// Bytes 0x78 0x56 0x34 0x12 read back as 0x12345678. A top byte of 0x80 or more gives a
        /// negative result.
        /// </summary>
        public static int BufferToInt(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset + 4 <= buffer.Length))
            {
                return ((buffer[offset] & 0xff) | ((buffer[offset + 1] & 0xff) << 8) | ((buffer[offset + 2] & 0xff) << 16) | ((buffer[offset + 3] & 0xff) << 24));
            }

            return 0;
        }

        /// <summary>
        /// Same byte order as BufferToInt, but the int result is reinterpreted as uint, so 0xFF in
        /// all four bytes reads as 4294967295.
        /// </summary>
        public static uint BufferToUInt(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset + 4 <= buffer.Length))
            {
                return ((uint)((buffer[offset] & 0xff) | ((buffer[offset + 1] & 0xff) << 8) | ((buffer[offset + 2] & 0xff) << 16) | ((buffer[offset + 3] & 0xff) << 24)));
            }

            return 0;
        }

        /// <summary>
        /// Behaves exactly like BufferToByte: it returns the indexed byte, or 0 when the offset is
        /// out of range.
        /// </summary>
        public static byte GetByte(byte[] buffer, int offset)
        {
            if (buffer != null && offset >= 0 && (offset < buffer.Length))
            {
                return buffer[offset];
            }

            return 0;
        }

        /// <summary>
        /// Returns the UTF-8 bytes of the string: null for null input and an empty array for an
        /// empty string.
        /// </summary>
        public static byte [] GetBuffer(string str)
        {
            byte[] bytes = null;
            if (str != null)
            {
                bytes = System.Text.Encoding.UTF8.GetBytes(str);
            }

            return bytes;
        }


        /**
         * @brief 从指定位置开始拷贝全部字节到一个新的数组
         *
         * @param buff [in]	源数组
         * @param offset [in]	开始索引
         *
         * @return  传入的参数无效 输出null
         * 			传入的参数有效 输出新字节数组
         */
        public static byte[] CopyBufferFromOffset(byte[] buffer, int offset)
        {
            // Needs at least one byte after offset, so an offset equal to the length returns null
            // rather than an empty array.
            if (buffer != null && offset >= 0 && (buffer.Length - offset > 0))
            {
                return CopyBuffer(buffer, offset, buffer.Length - offset);
            }

            return null;
        }

        /**
         * @brief 从指定位置开始拷贝指定字节数到一个新的数组
         *
         * @param buff [in]	源数组
         * @param offset [in]	开始索引
         * @param length [in]	字节数
         *
         * @return	传入的参数无效 输出 null
         * 			传入的参数有效 输出 新的字节数组
         */
        public static byte[] CopyBuffer(byte[] buffer, int offset, int length)
        {
            byte[] dest = null;
            // length must be positive, so a zero-length copy gives null. For example, offset 7
            // with length 7 on a 14-byte array passes because 7 + 7 <= 14.
            if (buffer != null && offset >= 0 && length > 0 && (offset + length <= buffer.Length))
            {
                dest = new byte[length];
                Buffer.BlockCopy(buffer, offset, dest, 0, length);
            }

            return dest;
        }


        /**
         * @brief 拷贝部分字节数组到目标数组
         *
         * @param src [in]	源数组
         * @param srcOffset [in]	源数组开始索引
         * @param dest [in]		目标数组
         * @param destOffset [in]	目标数组开始索引
         * @param length [in]	拷贝字节数
         */
        public static void CopyToBuffer(byte[] src, int srcOffset, byte[] dest, int destOffset, int length)
        {
            // A failed check leaves dest untouched and reports nothing. Because both arrays are
            // range-checked, BlockCopy never receives an out-of-range request.
            if (src != null && srcOffset >= 0 && dest != null && destOffset >= 0 && length > 0 && (srcOffset + length <= src.Length) && (destOffset + length <= dest.Length))
            {
                Buffer.BlockCopy(src, srcOffset, dest, destOffset, length);
            }
        }


    }
}

/**
 * CRC16Utils
 */
namespace QuadeRex.Utils
{
    public class CRC16Utils
    {

        /**
         * @brief 按照MODBUS方式计算循环冗余校验
         *
         * @param bytes [in]  	源字节数组
         * @param start [in]		开始计算的索引
         * @param len [in]		计算的长度
         *
         * @return				CRC校验值
         *
         * 算法步骤 :
         *		（1）设置16位的寄存器（CRC寄存器）值为十六进制FFFF(即全为1)
         *		（2）将此16位的CRC寄存器与第一个8位的数据字节做异或运算把结果存入CRC寄存器中
         *		（3）检查LSB(最低有效位)
         *	   			如果LSB为0，把CRC寄存器向右移一位(高位补零) 如果为1把CRC寄存器的值向右平移一位（高位补零）然后CRC寄存器的值与A001(1010 0000 0000 0001)进行异或。
         *		（4）重复第3步骤直至8次移位操作
         *		（5）重复3，4步骤处理剩余8位数据每个数据位进行上述操作全部数据处理完毕。
         *	    （6）最终的CRC寄存器即为16位CRC校验结果
         *
         * @remark		多项式 : X16+X15+X2+1(0xA001)
         */
        public static ushort GetMODBusCRC(byte[] bytes, int start, int len)
        {
            // The register starts at 0xFFFF and uses the reflected polynomial 0xA001. For the
            // ASCII bytes "123456789" the result is 0x4B37.
            int crc = 0xFFFF; // 重置为Oxffff
            int poly = 0xA001; // 多项为 A001
            int currloop = start;
            int bit = 0;
            int end = start + len;

            // 计算的结束位置不超过数组边界
            if (end > bytes.Length)
            {
                end = bytes.Length;
            }

            //以字节为循环单位
            for (; currloop < end; currloop++)
            {
                // CRC的低字节与数据的字节进行异或
                crc ^= ((bytes[currloop] & 0xFF) & 0xFF);

                //每字节循环8次
                for (bit = 0; bit < 8; bit++)
                {
                    // 如果LSB是1
                    if ((crc & 0x0001) != 0)
                    {
                        // 先向右移一位, 再与0xA001异或
                        crc >>= 1;
                        crc ^= poly;
                    }
                    else
                    {
                        // 右移一位
                        crc >>= 1;
                    }
                }
            }

            return (ushort)(crc & 0xffff);
        }


    }
}

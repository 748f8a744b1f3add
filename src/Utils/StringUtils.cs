/*
 * Small string helpers for blank checks, hex dumps of byte arrays and lenient integer parsing.
 */
using System;

/**
 * StringUtils
 */
namespace QuadeRex.Utils
{
    public class StringUtils
    {
        private StringUtils()
        {
        }

        public static bool IsNotBlank(string str)
        {
            return !string.IsNullOrWhiteSpace(str);
        }

        /**
         * @brief 字节数组转十六进制字符串，例如 "0A 1B"，null 输出空字符串
         */
        public static string ToHexString(byte[] buffer)
        {
            if (buffer == null)
            {
                return "";
            }
            // An empty array gives an empty string as well.
            return BitConverter.ToString(buffer).Replace("-", " ");
        }

        /**
         * @brief 字符串转整数，无效时输出默认值
         */
        public static int ToInt32(string str, int defaultValue)
        {
            int value;
            // Trimmed first, so " 12 " gives 12; "1a" and an overflowing "99999999999" both fail
            // TryParse and give the default.
            if (str != null && int.TryParse(str.Trim(), out value))
            {
                return value;
            }
            return defaultValue;
        }
    }
}

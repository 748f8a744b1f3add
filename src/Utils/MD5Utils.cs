/*
 * Computes MD5 digests as uppercase hex without separators, for strings (as UTF-8) and for files.
 * It also compares a file's digest with an expected one. Each method returns null or false on
 * empty input or a missing file.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;



/**
 * MD5Utils
 */
namespace QuadeRex.Utils
{
    public class MD5Utils
    {

        /**
         * @brief 获取指定字符串的MD5值
         *
         * @param clearText [in]	字符串
         *
         * @return				NULL - 操作失败
         *						非NULL - 操作成功
         */
        public static string GetMD5String(string clearText)
        {
            string strHashData = null;
            byte[] bytHashData = null;

            if (!string.IsNullOrEmpty(clearText))
            {
                using (MD5 md5 = new MD5CryptoServiceProvider())
                {
                    bytHashData = md5.ComputeHash(Encoding.UTF8.GetBytes(clearText));
                    // BitConverter gives dash-separated pairs; removing the dashes leaves 32
                    // uppercase hex characters.
                    strHashData = BitConverter.ToString(bytHashData).Replace("-", "");
                }
            }

            return strHashData;
        }


        /**
         * @brief 获取指定文件的MD5值
         *
         * @param fileName [in]	文件路径
         *
         * @return				NULL - 操作失败
         *						非NULL - 操作成功
         */
        public static string GetMD5FilePath(string path)
        {
            string strHashData = null;
            byte[] bytHashData = null;

            //检查文件是否存在，如果文件存在则进行计算，否则返回空值
            if (File.Exists(path))
            {
                // Opening or reading can still throw, for example on a locked file, and nothing
                // here catches it.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (MD5 md5 = new MD5CryptoServiceProvider())
                    {
                        bytHashData = md5.ComputeHash(fs);
                        strHashData = BitConverter.ToString(bytHashData).Replace("-", "");
                    }
                }
            }

            return strHashData;
        }

        /**
         * @brief 判断目标文件MD5值是否和指定的MD5值相同
         *
         * @param fileName [in]	文件路径
         * @param clearText [in]	需要比较的MD5值
         *
         * @return				TRUE  - 相同
         *						FALSE - 不相同
         */
        public static bool MD5Equal(string path, string str)
        {
            bool isEqual = false;

            // An empty expected value returns false rather than matching.
            if (!string.IsNullOrEmpty(str) && File.Exists(path))
            {
                string md5a = GetMD5FilePath(path);
                // The expected value is uppercased to match the uppercase digest, so the case of
                // the caller's text does not matter. string.Equals compares ordinally.
                string md5b = str.ToUpper();

                isEqual = string.Equals(md5a, md5b);
            }

            return isEqual;
        }
    }
}

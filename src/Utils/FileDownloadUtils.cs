/*
 * Downloads a URL into a named file through a temporary sibling file, reporting status and percent
 * progress to an optional callback. The body is read in chunks of at most 1024 bytes into the
 * temporary file. Once the byte count matches the length header, or the stream ends when no header
 * was sent, the file is optionally checked against an expected MD5 and renamed into place. After a
 * read error, a short stream or a checksum mismatch, the finally block deletes the temporary file.
 */
using System;
using System.IO;
using System.Net;


/**
 * FileDownloadUtils
 */
namespace QuadeRex.Utils
{
    public class FileDownloadUtils
    {

        /// <summary>
        /// Derives a name from the 32-character uppercase hex MD5 of the URL, so the same URL
        /// always maps to the same name. Returns null for null or empty input.
        /// </summary>
        public static string BuildDownloadFileName(string url)
        {
            string ret = null;

            if (!string.IsNullOrEmpty(url))
            {
                 ret = MD5Utils.GetMD5String(url);
            }

            return ret;
        }


        public static FileDownloadStatus Download(object context, string url, String path, string filename, string fileMD5, FileDownloadCallback callback)
        {
            FileDownloadStatus ret = FileDownloadStatus.Invalid;

            // Missing arguments are reported once through the callback with progress 0, and the
            // method returns without touching the file system.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(path) || string.IsNullOrEmpty(filename))
            {
                ret = FileDownloadStatus.ParameterError;
                if (callback != null)
                {
                    callback(context, ret, 0, "");
                }

                return ret;
            }

            FileUtils.CreateDirectory(path);

            bool has_error = false;

            string file_path = FileUtils.PathCombine(path, filename);
            string file_path_tmp = file_path + ".__temp__";

            // Both the target and the temporary file are removed first. The temporary one must be
            // gone because it is opened with FileMode.CreateNew, which throws if the file exists;
            // that exception lands in the catch as DownloadFailed.
            FileUtils.DeleteFile(file_path);
            FileUtils.DeleteFile(file_path_tmp);


            FileStream fs = null;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream stream = null;
            try
            {
                fs = new FileStream(file_path_tmp, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                request = WebRequest.Create(url) as HttpWebRequest;

                if (request != null)
                {
                    response = request.GetResponse() as HttpWebResponse;
                    if (response != null)
                    {
                        // ContentLength is -1 when the response has no length header, and the loop
                        // then reads until the stream ends.
                        int contentLength = (int)response.ContentLength;
                        stream = response.GetResponseStream();

                        int progress = 0;
                        int tmpProgress = -1;
                        int count = 0;
                        int curLength = 0;
                        int maxLength = 1024;
                        int tmpLength = 0;
                        byte[] bytes = new byte[maxLength];
                        do
                        {
                            // The last chunk is shortened to the bytes still expected: with 2500
                            // expected and 2048 already read, only 452 are requested. A length of
                            // 0 requests 0 bytes, so the read returns 0 and the loop ends.
                            if (contentLength >= 0 && curLength + maxLength >= contentLength)
                            {
                                tmpLength = contentLength - curLength;
                            }
                            else
                            {
                                tmpLength = maxLength;
                            }

                            count = stream.Read(bytes, 0, tmpLength);
                            // A read of 0 ends the loop. With a known length this can leave
                            // curLength short, and that becomes DownloadFailed below.
                            if (count <= 0)
                            {
                                if (contentLength < 0)
                                {
                                    // 没有长度头时读到流结束即完成
                                    contentLength = curLength;
                                }
                                break;
                            }

                            // 将数据写入文件
                            fs.Write(bytes, 0, count);

                            curLength = curLength + count;
                            // Callbacks fire only when the integer percent changes. For 2500 bytes
                            // read as 1024, 1024 and 452, they report 40, 81 and 100. Without a
                            // length header, progress stays 0 and is reported once.
                            progress = contentLength > 0 ? (int)((curLength * 100.0) / contentLength) : 0;
                            if (tmpProgress != progress)
                            {
                                tmpProgress = progress;
                                ret = FileDownloadStatus.Downloading;
                                if (callback != null)
                                {
                                    callback(context, ret, progress, "");
                                }
                            }
                        } while (curLength != contentLength);

                        if (curLength == contentLength)
                        {
                            // The stream is closed, which flushes it, before MD5Equal opens the
                            // file. Setting it to null stops the finally block from closing it
                            // again.
                            if (fs != null)
                            {
                                fs.Close();
                                fs = null;
                            }

                            bool isMatch = false;
                            // An empty expected MD5 skips the check and accepts the file.
                            if (!string.IsNullOrEmpty(fileMD5))
                            {
                                isMatch = MD5Utils.MD5Equal(file_path_tmp, fileMD5);
                            }
                            else
                            {
                                isMatch = true;
                            }

                            if (isMatch)
                            {
                                // File.Move throws if the target exists. The target was deleted at
                                // the start, and an exception here lands in the catch, which sets
                                // DownloadFailed and deletes the temporary file.
                                File.Move(file_path_tmp, file_path);

                                ret = FileDownloadStatus.DownloadSuccess;
                                if (callback != null)
                                {
                                    callback(context, ret, 0, "");
                                }
                            }
                            else
                            {
                                has_error = true;

                                ret = FileDownloadStatus.ChecksumFailed;
                                if (callback != null)
                                {
                                    callback(context, ret, 0, "");
                                }
                            }
                        }
                        else
                        {
                            has_error = true;

                            ret = FileDownloadStatus.DownloadFailed;
                            if (callback != null)
                            {
                                callback(context, ret, 0, "");
                            }
                        }
                    }
                    else
                    {
                        ret = FileDownloadStatus.DownloadFailed;
                        if (callback != null)
                        {
                            callback(context, ret, 0, "");
                        }
                    }
                }
                else
                {
                    ret = FileDownloadStatus.DownloadFailed;
                    if (callback != null)
                    {
                        callback(context, ret, 0, "");
                    }
                }
            }
            catch
            {
                has_error = true;

                ret = FileDownloadStatus.DownloadFailed;
                if (callback != null)
                {
                    callback(context, ret, 0, "");
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                // Request, response and stream are released whatever the outcome. The temporary
                // file is deleted only when has_error is set.
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }

                if (response != null)
                {
                    response.Close();
                    response = null;
                }

                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }

                if (has_error)
                {
                    FileUtils.DeleteFile(file_path_tmp);
                }
            }

            return ret;
        }

    }
}

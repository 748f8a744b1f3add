/*
 * File-system helpers that turn failures into return values: most methods catch every exception
 * and return null, false or nothing, so callers check results rather than handle errors. Paths are
 * built under the user's roaming application-data folder plus the application name. Directory
 * deletion walks the tree itself, clearing the directory's attributes before removing its entries.
 */
using System;
using System.IO;

/**
 * FileUtils
 */
namespace QuadeRex.Utils
{
    public class FileUtils
    {
        /// <summary>
        /// Depth counter shared by every DeleteDeepDirectory call. DeleteDirectory resets it to 0.
        /// </summary>
        private static int deleteDirectoryDeep = 0;

        private FileUtils()
        {

        }

        /**
         * @brief 获取当前程序路径
         */

        public static string GetAppCurrentDirectory()
        {
            return System.Environment.CurrentDirectory;
        }


        public static string GetAppDataDirectory()
        {
            // Environment.SpecialFolder.ApplicationData is the roaming per-user folder, and
            // GetAppName's result forms the subfolder inside it.
            return PathCombine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SystemUtils.GetAppName());
        }

        public static string GetBaseFilePath(string path)
        {
            return PathCombine(GetAppDataDirectory(), path);
        }

        public static string PathCombine(string path, string name)
        {
            string fullPath = null;

            // Null is returned when either part is empty or Path.Combine throws. When name is
            // itself rooted, Path.Combine returns name alone.
            if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(name))
            {
                try
                {
                    fullPath = System.IO.Path.Combine(path, name);
                }
                catch
                {
                }
            }

            return fullPath;
        }

        public static bool IsFileExist(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool IsDirectoryExist(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        public static void CreateDirectory(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // Directory.CreateDirectory also creates missing parents. Any error is swallowed,
                // so callers cannot tell whether the folder exists afterwards.
                if(!IsDirectoryExist(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void DeleteFile(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch
                {
                }
            }
        }
       
        public static FileStream CreateFile(string path)
        {
            FileStream fs = null;
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    // An existing file is deleted before File.Create. On any failure the method
                    // returns null, and a returned stream must be closed by the caller.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    fs = File.Create(path);

                }
                catch
                {
                }
            }

            return fs;
        }


        public static bool SaveBufferToFile(string path, byte[] buffer)
        {
            bool ret = false;
            if (string.IsNullOrEmpty(path) || buffer == null)
            {
                return ret;
            }

            // Deleting first lets FileMode.CreateNew succeed. If the deletion failed, CreateNew
            // throws and the method returns false.
            DeleteFile(path);

            FileStream fs = null;
            try
            {
                fs = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                fs.Write(buffer, 0, buffer.Length);
                fs.Flush();
                ret = true;
            }
            catch
            {

            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return ret;
        }

        public static bool MoveFile(string srcFilePath, string destFilePath)
        {
            bool ret = false;
            if(!string.IsNullOrEmpty(srcFilePath) && !string.IsNullOrEmpty(destFilePath))
            {
                try
                {
                    // File.Move throws when the destination exists, so this returns false instead
                    // of overwriting.
                    File.Move(srcFilePath, destFilePath);
                    ret = true;
                }
                catch
                {

                }
            }

            return ret;
        }


        public static void DeleteDirectory(string path)
        {
            // Resets the depth counter before each top-level walk.
            deleteDirectoryDeep = 0;

            DeleteDeepDirectory(path);
        }
        

        public static void DeleteDeepDirectory(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return;
            }

            if (!System.IO.Directory.Exists(path))
            {
                return;
            }

            deleteDirectoryDeep++;
            // Past 20 nested levels the walk returns and leaves that directory in place.
            if (deleteDirectoryDeep > 20)
            {
                return;
            }

            var directoryInfo = new DirectoryInfo(path);
            // The directory's attributes, read-only included, are cleared so that the final
            // Directory.Delete is not refused.
            directoryInfo.Attributes = 0;
            File.SetAttributes(path, FileAttributes.Normal);

            FileAttributes attributes;
            foreach (var fsi in directoryInfo.GetFileSystemInfos())
            {
                attributes = File.GetAttributes(fsi.FullName);
                if (FileAttributes.Directory == (attributes & FileAttributes.Directory))
                {
                    DeleteDirectory(fsi.FullName);
                }
                else
                {
                    if (File.Exists(fsi.FullName))
                    {
                        fsi.Delete();
                    }
                }
            }

            // This delete is non-recursive, so it succeeds only because every child was removed
            // above. A failure here throws to the caller, unlike the other helpers.
            Directory.Delete(path);
            deleteDirectoryDeep--;
        }


        public static long GetFileSize(string path)
        {
            // -1 marks a missing file, so IsFileSizeOverflowSize is false for it with any
            // non-negative limit.
            long length = -1;
            if (File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                length = fi.Length;
            }

            return length;
        }

        public static bool IsFileSizeOverflowSize(string path, long overflowSize)
        {
            return GetFileSize(path) > overflowSize;
        }

        public static void CheckFileSizeAndTruncate(string path)
        {
            // The default limit is 10485760 bytes, that is 10 × 1024 × 1024. A larger file is
            // deleted outright rather than shortened.
            CheckFileSizeAndTruncate(path, 10485760L);
        }

        public static void CheckFileSizeAndTruncate(string path, long overflowSize)
        {
            if (IsFileSizeOverflowSize(path, overflowSize))
            {
                DeleteFile(path);
            }
        }


    }
}

using System;
using System.IO;

namespace iEdge4.util
{
    /// <summary>
    /// 文件和目录的辅助操作
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Deletes everything under the folder; with isDeleteSelf the folder itself goes too, so a
        /// later CreateDirectory gives it a new creation date. A missing folder is left alone.
        /// </summary>
        public static void DeleteDir(String path, bool isDeleteSelf)
        {
            if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }
            if (isDeleteSelf)
            {
                Directory.Delete(path, true);
                return;
            }
            foreach (String dir in Directory.GetDirectories(path))
            {
                Directory.Delete(dir, true);
            }
            foreach (String file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Creates the folder that will hold the file, with any missing parents.
        /// </summary>
        public static void CreateParentDir(String fileName)
        {
            String dir = Path.GetDirectoryName(fileName);
            if (!String.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Deletes the file if it is there.
        /// </summary>
        public static void DeleteFile(String fileName)
        {
            if (Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        public static bool Exists(String fileName)
        {
            return !String.IsNullOrEmpty(fileName) && File.Exists(fileName);
        }
    }
}

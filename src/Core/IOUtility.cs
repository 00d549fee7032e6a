/*
 * Static helpers for files and folders anchored at the application base directory, which is read
 * once from the current AppDomain when the class is first used. The path builders join that base
 * with relative names. The two recursive lookups climb from a folder toward the drive root, and
 * GetFiles walks a folder tree with an explicit stack. Text is written and read with
 * Encoding.Default in both directions, so SaveFile and ReadFile round-trip the same characters on
 * one machine.
 */
namespace PrineVik.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Text;

    /// <summary>
    /// I/O文件流操作类
    /// </summary>
    public static class IOUtility
    {
        /// <summary>
        /// Set only by TurnOffIO and never reset in this class.
        /// </summary>
        public static bool IO_OFF = false;

        /// <summary>
        /// 应用程序运行路径
        /// </summary>
        private static string applicationStartupPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        public static string ApplicationStartupPath
        {
            get { return applicationStartupPath; }
        }

        public static string NewLine
        {
            get { return Environment.NewLine; }
        }

        public static char DirectorySeparatorChar
        {
            get { return Path.DirectorySeparatorChar; }
        }

        public static string GetApplicationFilePath(string fileName)
        {
            return Path.Combine(applicationStartupPath, fileName);
        }

        public static string GetApplicationFolderPath(string folderName)
        {
            return Path.Combine(applicationStartupPath, folderName);
        }

        public static string GetRelativePath(string path)
        {
            // 以模块所在路径起始的路径均进行相对路径转换
            if (path.StartsWith(ApplicationStartupPath))
            {
                // Example: with a startup path of C:\App\, the path C:\App\Data\a.txt comes back
                // as Data\a.txt; paths outside the startup folder are returned unchanged.
                return path.Substring(ApplicationStartupPath.Length, path.Length - ApplicationStartupPath.Length);
            }

            return path;
        }

        /// <summary>
        /// Joins the parts left to right and skips null or empty ones, so Combine("C:\A", null,
        /// "b.txt") gives C:\A\b.txt; with no usable parts the result is an empty string.
        /// </summary>
        public static string Combine(params string[] paths)
        {
            string filePath = string.Empty;

            foreach (var path in paths)
            {
                if (string.IsNullOrEmpty(path))
                    continue;

                filePath = Path.Combine(filePath, path);
            }

            return filePath;
        }

        public static string GetFileNameExceptExtension(FileInfo fileInfo)
        {
            // Example: for report.tar.gz the extension is .gz, so report.tar is returned; a name
            // with no extension has an empty Extension and is returned whole.
            var extLen = fileInfo.Extension.Length;
            return fileInfo.Name.Remove(fileInfo.Name.Length - extLen, extLen);
        }

        public static string[] InstalledPrinters
        {
            get
            {
                // Each read copies the current printer list into a new array.
                string[] printersArray = new string[PrinterSettings.InstalledPrinters.Count];
                PrinterSettings.InstalledPrinters.CopyTo(printersArray, 0);
                return printersArray;
            }
        }

        /// <summary>
        /// Checks the folder and then each ancestor in turn for the file, returning the first full
        /// path found, or null once the root has been checked without a match.
        /// </summary>
        public static string GetFilePathRecursion(string folderPath, string fileName)
        {
            DirectoryInfo dirPath = new DirectoryInfo(folderPath);
            while (true)
            {
                string fileFullName = Combine(dirPath.FullName, fileName);
                if (File.Exists(fileFullName))
                    return fileFullName;

                if (dirPath.Parent == null)
                    return null;

                dirPath = dirPath.Parent;
            }
        }

        /// <summary>
        /// Same upward walk as GetFilePathRecursion, but matches a subfolder named target.
        /// </summary>
        public static string GetFolderPathRecursion(string folderPath, string target)
        {
            DirectoryInfo dirPath = new DirectoryInfo(folderPath);
            while (true)
            {
                string folderFullName = Combine(dirPath.FullName, target);
                if (Directory.Exists(folderFullName))
                    return folderFullName;

                if (dirPath.Parent == null)
                    return null;

                dirPath = dirPath.Parent;
            }
        }

        public static Image GetStreamImageFromFile(string filePath)
        {
            if (!File.Exists(filePath))
                return null;
            using (FileStream fs_original = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] imgBytesIn = new byte[fs_original.Length];
                fs_original.Read(imgBytesIn, 0, imgBytesIn.Length);
                // The stream stays open: the Bitmap reads it again when saved or when its frames
                // are reached, and it is collected with the Bitmap.
                MemoryStream ms_original = new MemoryStream(imgBytesIn);
                return new Bitmap(ms_original);
            }
        }


        public static void SaveFile(string fileName, string content, bool append)
        {
            // Append opens the file at its end and creates it if it is missing; Create truncates
            // any existing content.
            using (FileStream fs = new FileStream(fileName, (append ? FileMode.Append : FileMode.Create), FileAccess.Write, FileShare.Write))
            {
                byte[] b = Encoding.Default.GetBytes(content);
                fs.Write(b, 0, b.Length);
            }
        }

        /// <summary>
        /// 读取文件为字符串(不发生编码转化)
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ReadFile(string fileName)
        {
            // Returns null, not an empty string, when the file does not exist.
            if (!File.Exists(fileName))
                return null;

            using (FileStream fileStream = File.OpenRead(fileName))
            {
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                return Encoding.Default.GetString(bytes, 0, bytes.Length);
            }
        }

        public static string[] GetFiles(string path, string searchPattern)
        {
            return GetFiles(path, searchPattern, false);
        }

        /// <summary>
        /// 获取文件夹下的文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="searchPattern"></param>
        /// <param name="containsSubFolder"></param>
        /// <returns></returns>
        public static string[] GetFiles(string path, string searchPattern, bool containsSubFolder)
        {
            // Several patterns may be joined with ';'. Each pattern gets its own full walk of the
            // tree, so a file matching two patterns is listed twice.
            string[] patterns = searchPattern.Split(';');
            List<string> alPaths = new List<string>();

            foreach (string pattern in patterns)
            {
                Stack<string> stackPaths = new Stack<string>(20); //使用堆栈保存查找的路径
                // The root is checked inside the pattern loop, so a missing folder throws
                // ArgumentException before any pattern is searched.
                if (!Directory.Exists(path))
                {
                    throw new System.ArgumentException();
                }

                stackPaths.Push(path);

                while (stackPaths.Count > 0)
                {
                    string dir = stackPaths.Pop();
                    string[] subPaths;
                    // A folder that cannot be listed or has vanished is skipped together with
                    // everything beneath it.
                    try
                    {
                        subPaths = Directory.GetDirectories(dir);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        continue;
                    }

                    // If the file listing fails, continue also skips pushing this folder's
                    // subfolders, so that whole branch is left out.
                    try
                    {
                        alPaths.AddRange(Directory.GetFiles(dir, pattern));
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        continue;
                    }

                    if (containsSubFolder)
                    {
                        foreach (string item in subPaths)
                        {
                            // Pushing onto a stack makes the walk depth-first, with the last
                            // listed subfolder searched first.
                            stackPaths.Push(item);
                        }
                    }
                }
            }

            return alPaths.ToArray();
        }

        public static string GetPictureSavePath()
        {
            // The Picture folder is created on first request, so callers can write into the
            // returned path directly.
            string folderPath = ApplicationStartupPath + "\\Picture";

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            return folderPath;
        }

        public static void TurnOffIO()
        {
            IO_OFF = true;
        }
    }
}

/*
 * Loads a whole culture-specific text file of name=value lines into a dictionary and answers
 * lookups from it, returning the requested name when it has no entry. Setting Culture picks the
 * file, rebuilds its path and reloads at once. Setting ResourceDir only recomputes the path, so
 * the dictionary from the previous load stays until Culture is set again.
 */
namespace PrineVik.Core
{
    using System.Collections.Generic;
    using System.IO;
    using System.Globalization;

    /// <summary>
    /// 文本文件格式资源（用于包含界面显示的资源）
    /// </summary>
    public class TextFileResource : ResourceBase
    {
        private Dictionary<string, string> dictionary;
        private string resourceFileName;
        private string resourceFilePath;

        /// <summary>
        /// 获取或设置资源文件的路径
        /// </summary>
        public string ResourceFilePath
        {
            get { return resourceFilePath; }
            set { resourceFilePath = value; }
        }

        /// <summary>
        /// 资源文件的语言
        /// </summary>
        public override CultureInfo Culture
        {
            get { return culture; }
            set
            {
                this.culture = value;
                string language = string.Empty;
                // Only zh-CN and zh-TW get their own suffix; any other culture falls back to EN,
                // so with baseName App and fr-FR the file is AppEN.txt.
                switch (value.Name)
                {
                    case "zh-CN":
                        {
                            language = "CN";
                            break;
                        }
                    case "zh-TW":
                        {
                            language = "TW";
                            break;
                        }
                    default:
                        {
                            language = "EN";
                            break;
                        }
                }

                this.resourceFileName = string.Format("{0}{1}.txt", this.baseName, language);
                resourceFilePath = string.Format("{0}{1}{2}", resourceDir, Path.DirectorySeparatorChar, resourceFileName);
                LoadResource();
            }
        }

        /// <summary>
        /// 资源文件的路径
        /// </summary>
        public override string ResourceDir
        {
            get { return resourceDir; }
            set
            {
                resourceDir = value;
                resourceFilePath = string.Format("{0}{1}{2}", value, Path.DirectorySeparatorChar, resourceFileName);
            }
        }

        internal TextFileResource(string applicationName, string applicationStartupPath, CultureInfo culture)
        {
            this.baseName = applicationName;
            // The fields are set directly and before Culture, because the Culture setter builds
            // the file path from them and loads the file.
            this.resourceDir = applicationStartupPath;
            this.Culture = culture;
        }

        /// <summary>
        /// 加载资源项的值
        /// </summary>
        /// <param name="resource">资源项名称</param>
        /// <returns>返回资源项对应的值</returns>
        public override string GetString(string resource)
        {
            try
            {
                // A missing key throws KeyNotFoundException here, which the catch turns into the
                // key itself.
                return dictionary[resource];
            }
            catch
            {
                return resource;
            }
        }

        /// <summary>
        /// 判断资源是否包含指定名称的资源项
        /// </summary>
        /// <param name="name">指定的资源名称</param>
        /// <returns>判断结果</returns>
        public override bool Contains(string name)
        {
            return dictionary.ContainsKey(name);
        }

        /// <summary>
        /// 重新读取资源文件
        /// </summary>
        private void LoadResource()
        {
            // The old entries are dropped before the file is opened, so a failed open leaves an
            // empty dictionary and the exception propagates out of the Culture setter.
            this.dictionary = new Dictionary<string, string>();
            using (StreamReader streamReader = File.OpenText(this.resourceFilePath))
            {
                string lineStr;
                while ((lineStr = streamReader.ReadLine()) != null)
                {
                    int index = lineStr.IndexOf('=');
                    // Lines with no '=' or starting with '=' are skipped, which covers blank lines
                    // and lines with an empty key.
                    if (index <= 0)
                    {
                        continue;
                    }

                    // Splits at the first '=', so a=b=c stores key a with value b=c; a repeated
                    // key makes Dictionary.Add throw and aborts the load.
                    this.dictionary.Add(lineStr.Substring(0, index), lineStr.Substring(index + 1, lineStr.Length - index - 1));
                }
            }
        }
    }
}

/*
 * Looks up localized strings through a file-based ResourceManager rooted in a folder under the
 * application startup path. Whenever no value can be produced, it answers with the requested name
 * itself. The manager is rebuilt each time ResourceDir is set, while Culture is only stored and
 * read again on each lookup.
 */
namespace PrineVik.Core
{
    using System;
    using System.Resources;
    using System.Globalization;

    public class BinaryResource : ResourceBase
    {
        private ResourceManager resourceManager;

        /// <summary>
        /// 资源文件的语言
        /// </summary>
        public override CultureInfo Culture
        {
            get { return culture; }
            set
            {
                culture = value;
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
                // The new manager uses the current baseName, so baseName must be assigned before
                // this setter runs; the constructor keeps that order.
                resourceManager = ResourceManager.CreateFileBasedResourceManager(baseName, value, null);
            }
        }

        internal BinaryResource(string baseName, string resourceDir, CultureInfo culture)
        {
            this.baseName = baseName;
            this.ResourceDir = IOUtility.GetApplicationFolderPath(resourceDir);
            this.Culture = culture;
        }

        /// <summary>
        /// 加载资源项的值
        /// </summary>
        /// <param name="name">资源项名称</param>
        /// <returns>返回资源项对应的值</returns>
        public override string GetString(string name)
        {
            try
            {
                // A missing entry gives null and a failed lookup throws; both paths fall back to
                // returning the name.
                string text = this.resourceManager.GetString(name, this.culture);

                if (text == null)
                {
                    return name;
                }
                else
                {
                    return text;
                }
            }
            catch (Exception)
            {
                return name;
            }
        }

        /// <summary>
        /// 判断资源是否包含指定名称的资源项
        /// </summary>
        /// <param name="name">指定的资源名称</param>
        /// <returns>判断结果</returns>
        public override bool Contains(string name)
        {
            try
            {
                string text = this.resourceManager.GetString(name, this.culture);
                // True only when the lookup returns a non-null string; any exception counts as
                // absent.
                return !(text == null);
            }
            catch
            {
                return false;
            }
        }
    }
}

namespace PrineVik.Core
{
    using System.Globalization;

    /// <summary>
    /// Base for UI string sources. ResourceDir and Culture are virtual because subclasses rebuild
    /// or reload their data when these change. Both subclasses here return the requested name
    /// itself when a string is missing.
    /// </summary>
    public abstract class ResourceBase
    {
        /// <summary>
        /// 资源文件的基路径
        /// </summary>
        protected string baseName;

        /// <summary>
        /// 资源文件所在的文件夹路径
        /// </summary>
        protected string resourceDir;

        /// <summary>
        /// 资源文件的语言
        /// </summary>
        protected CultureInfo culture;

        /// <summary>
        /// 资源文件所在的文件夹路径
        /// </summary>
        public virtual string ResourceDir
        {
            get { return resourceDir; }
            set { resourceDir = value; }
        }

        /// <summary>
        /// 资源文件的语言
        /// </summary>
        public virtual CultureInfo Culture
        {
            get { return culture; }
            set { culture = value; }
        }

        /// <summary>
        /// 资源文件的基路径
        /// </summary>
        public string BaseName
        {
            get { return baseName; }
            set { baseName = value; }
        }

        /// <summary>
        /// 加载资源项的值
        /// </summary>
        /// <param name="name">资源项名称</param>
        /// <returns>返回资源项对应的值</returns>
        public abstract string GetString(string name);

        /// <summary>
        /// 判断资源是否包含指定名称的资源项
        /// </summary>
        /// <param name="name">指定的资源名称</param>
        /// <returns>判断结果</returns>
        public abstract bool Contains(string name);
    }
}

/*
 * Starts the application. Settings, translation, theme and the SQLite connection are set up first,
 * then DataProvider is initialized, and only then is the main form shown.
 */
namespace PrineVik
{
    using System;
    using System.Windows.Forms;
    using PrineVik.Core;
    using PrineVik.Core.Services;
    using System.Drawing;
    using PrineVik.Data;

    static class Program
    {
        #region 启动应用程序
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            InitialApplication();//初始化应用程序设置
            DataProvider.Initialize();//初始化数据连接
            // Application.Run blocks on the message loop until this form closes.
            Application.Run(new HotKeyMain());//主程序
        }

        /// <summary>
        /// 初始化应用程序设置
        /// 只被首次启动时调用
        /// </summary>
        private static void InitialApplication()
        {
            //初始化应用
            SystemProperties.Initialize();
            //初始化翻译服务
            TranslateManage.InitTranslate();
            //切换主题
            ThemeService.Initialize(Color.FromArgb(ThemeService.DEFAULT_BACKGROUND_ARGB),
                Color.FromArgb(ThemeService.DEFAULT_ACCENT_COLOR_ARGB));
            //初始化数据访问
            DataAccessService.Initialize(GetConnectionString(), DBTypes.SQLite);
        }

        /// <summary>
        /// 制作初始化SQLite数据连接语句
        /// </summary>
        /// <returns></returns>
        private static string GetConnectionString()
        {
            // Every occurrence of TsHotkey is removed from the application base path before
            // DataBase\Default.db is appended, so the database is looked up relative to that
            // trimmed folder; Pooling=True is passed through to the provider.
            string connectionString =
                string.Format("Data Source={0};Pooling=True;",
                    AppDomain.CurrentDomain.SetupInformation.ApplicationBase.Replace("TsHotkey", "") +
                    "\\DataBase\\Default.db");
            LogService.Info(string.Format("connectionString:{0}", connectionString));
            return connectionString;
        }
        #endregion 启动应用程序
    }
}

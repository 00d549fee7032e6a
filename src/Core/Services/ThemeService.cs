/*
 * Keeps one static Theme, built from a background colour and an accent colour, and passes controls
 * to it for styling. Initialize must run before the Theme getter or ApplyTheme is used, because
 * the field stays null until then and ApplyTheme would throw NullReferenceException. Each
 * Initialize call replaces the previous Theme. The file also declares three font size levels and a
 * handler delegate type.
 */
using System.Windows.Forms;

namespace PrineVik.Core.Services
{
    #region EnumFontSize

    public enum FontSizes
    {
        Small,
        Medium,
        Large
    }


    #endregion


    #region ThemeService
    /// <summary>
    /// Holds the one Theme of the program and applies it to controls.
    /// </summary>
    public class ThemeService
    {
        /// <summary>
        /// 默认背景色 (192, 210, 234)
        /// </summary>
        public const int DEFAULT_BACKGROUND_ARGB = -4140310;

        /// <summary>
        /// 默认强调色 (241, 163, 11)
        /// </summary>
        public const int DEFAULT_ACCENT_COLOR_ARGB = -941301;

        private static Theme theme;

        public static Theme Theme
        {
            get { return theme; }
        }

        public static void Initialize(System.Drawing.Color background, System.Drawing.Color accent)
        {
            theme = new Theme(background, accent);
        }

        public static void ApplyTheme(Control control)
        {
            theme.ApplyTheme(control);
        }
    }

    public delegate void LegalPartApplyThemeEventHandler(object sender, LegalPartApplyThemeEventArgs e);
    #endregion

}

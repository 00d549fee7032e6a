using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace PrineVik.Core.Services
{
    #region EnumFontSize

    /// <summary>
    /// Relative font size choices, named in order from smallest to largest.
    /// </summary>
    public enum FontSizes
    {
        Small,
        Medium,
        Large
    }


    #endregion


    #region ThemeService
    /// <summary>
    /// Event handler shape for applying a theme, using its own event args type.
    /// </summary>
    public delegate void LegalPartApplyThemeEventHandler(object sender, LegalPartApplyThemeEventArgs e);
    #endregion

}

using System.Windows.Forms;
using Wisdor.Windows.Controls;

namespace PrineVik.Core
{
    /// <summary>
    /// data grid that runs a check before handling mouse clicks
    /// </summary>
    public class GridEx : DataGridEx
    {
        /// <summary>
        /// check function return true if all things ok, other wise return false
        /// </summary>
        public CheckDataDelegate CheckDataMethod;
        /// <summary>
        /// Holds the result of the last mouse-down check, so when the check fails the matching
        /// mouse up is also dropped and never reaches the base grid.
        /// </summary>
        private bool checkResult = true;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CheckDataMethod != null)
            {
                this.checkResult = CheckDataMethod();
                if (!checkResult)
                    return;
            }
            base.OnMouseDown(e);

        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!checkResult)
                return;
            base.OnMouseUp(e);
        }
    }
}

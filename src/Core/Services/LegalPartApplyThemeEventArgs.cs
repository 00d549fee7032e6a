using System;

namespace PrineVik.Core.Services
{
    /// <summary>
    /// Part's apply theme event's arguments
    /// </summary>
    public class LegalPartApplyThemeEventArgs : EventArgs
    {
        /// <summary>
        /// Part's apply theme event handled ?
        /// </summary>
        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
        /// <summary>
        /// Defaults to false, but the constructor always overwrites it with the value passed in.
        /// </summary>
        private bool handled = false;

        /// <summary>
        /// Default constructor
        /// </summary>
        public LegalPartApplyThemeEventArgs(bool handled)
        {
            // Handlers can still flip Handled after construction, so the raiser must read it after
            // the event returns.
            this.handled = handled;
        }
    }
}

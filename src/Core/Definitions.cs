/*
 * Shared delegate signatures and enums: an event-style handler, a parameterless yes/no check, two
 * resource file kinds, and six process status values.
 */
using System;

namespace PrineVik.Core
{
    #region Delegate
    public delegate void EventDelegate(object sender, EventArgs e);
    public delegate bool CheckDataDelegate();
    #endregion

    #region Enum

    public enum ResourceFileType
    {
        BinaryResource,
        TextFile
    }

    public enum ProcessStatuses
    {
        Checking,
        Waiting,
        Processing,
        Success,
        Failed,
        Canceled
    }
    #endregion
}

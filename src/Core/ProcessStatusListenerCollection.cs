/*
 * Holds process status listeners and finds them by name, ignoring case. Both lookups return the
 * first match in list order.
 */
using System;

namespace PrineVik.Core
{
    public class ProcessStatusListenerCollection:System.Collections.Generic.List<ProcessStatusListener>
    {
        public ProcessStatusListener GetListener(string name)
        {
            foreach (ProcessStatusListener listener in this)
            {
                if (String.Compare(listener.Name,name,true)==0)
                    return listener;
            }
            return null;
        }
        /// <summary>
        /// Returns the position of the first case-insensitive name match, or -1 when there is none.
        /// </summary>
        public int IndexOf(string name)
        {
            int index=0;
            foreach (ProcessStatusListener listener in this)
            {
                if (String.Compare(listener.Name, name, true) == 0)
                    return index;
                index++;
            }
            return -1;
        }

    }
}

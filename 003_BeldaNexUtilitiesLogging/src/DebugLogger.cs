/*
 * Sends entries to debug listeners using the entry type as category; Debug calls run only in
 * builds that define DEBUG.
 */
using System;
using System.Diagnostics;

namespace BeldaNex.Utilities.Logging
{
    public class DebugLogger : ILogger
    {
        #region ILogger Members

        public void Write(Exception e, EntryType t)
        {
            Debug.WriteLine(e.Message, t.ToString());
        }
        public void Write(string message, EntryType t)
        {
            Debug.WriteLine(message, t.ToString());
        }

        #endregion
    }
}

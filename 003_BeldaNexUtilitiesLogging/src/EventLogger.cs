/*
 * Writes entries to the Windows event log, prefixed with the entry type name.
 */
using System;
using System.Diagnostics;

namespace BeldaNex.Utilities.Logging
{
    public class EventLogger : ILogger
    {
        #region ILogger Members

        public void Write(Exception e, EntryType t)
        {
            string message = string.Format("{0}: {1}", t.ToString(), e.Message);            
            // The exception's Source names the event source, and the log level is always Error,
            // whatever t is.
            EventLog.WriteEntry(e.Source, message, System.Diagnostics.EventLogEntryType.Error);
        }
        public void Write(string message, EntryType t)
        {
            string message2 = string.Format("{0}: {1}", t.ToString(), message); 
            // Plain messages use the fixed source "unknown".
            EventLog.WriteEntry("unknown", message2, System.Diagnostics.EventLogEntryType.Error);
        }

        #endregion
    }
}

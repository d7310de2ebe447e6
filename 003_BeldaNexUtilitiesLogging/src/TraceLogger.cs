/*
 * Sends entries to trace listeners, passing the entry type as the category; Trace calls run only
 * in builds that define TRACE.
 */
using System;
using System.Diagnostics;

namespace BeldaNex.Utilities.Logging
{
    public class TraceLogger : ILogger
    {
        public TraceLogger()
		{
		}

        #region ILogger Members
            public void Write( Exception e, EntryType t )
            {
                Trace.WriteLine(e.Message, t.ToString());
            }
            public void Write( string message, EntryType t )
            {
                Trace.WriteLine(message, t.ToString());
            }
        #endregion
    }
}

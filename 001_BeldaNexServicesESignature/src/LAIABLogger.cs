/*
 * Implements ILogger on top of the Enterprise Library Logger by turning an exception or a message,
 * plus an entry type, into a LogEntry. Minor and Major entries are built by LogEntryFactory, and
 * any other type gets a plain entry in the "General" category.
 */
using System;
using BeldaNex.Utilities.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace BeldaNex.Services.ESignature
{
    public class LAIABLogger:ILogger
    {
        public void Write(Exception e, EntryType t)
        {
            LogEntry le;

            switch (t)
            {
                case EntryType.Minor :
                    le = LogEntryFactory.CreateMinor(e);
                    break;
                case EntryType.Major:
                    le = LogEntryFactory.CreateMajor(e);
                    break;
                default:
                    // Only e.Message is stored here; the stack trace and any inner exception are
                    // not copied onto the entry.
                    le = new LogEntry();
                    le.Categories.Add("General");
                    le.Message = e.Message;
                    break;
            }

            Logger.Write(le);
        }

        public void Write(string message, EntryType t)
        {
            LogEntry le;

            switch (t)
            {
                case EntryType.Minor:
                    le = LogEntryFactory.CreateMinor(message);
                    break;
                case EntryType.Major:
                    le = LogEntryFactory.CreateMajor(message);
                    break;
                default:
                    // This fallback mirrors the exception overload but uses the message text as
                    // given.
                    le = new LogEntry();
                    le.Categories.Add("General");
                    le.Message = message;
                    break;
            }

            Logger.Write(le);
        }
    }
}

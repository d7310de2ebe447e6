/*
 * Builds Enterprise Library LogEntry objects tagged with a "Minor" or "Major" category and stamped
 * with local time. Every creator is static. The exception overloads also store the stack trace,
 * source and inner exception as extended properties. The tracer pair writes start and end messages
 * around a named operation.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace BeldaNex.Utilities.Logging
{
    public class LogEntryFactory
    {
        private LogEntryFactory instance = null;

        private LogEntryFactory()
		{
		}

        private LogEntryFactory Instance
        {
            get
            {
                if( instance == null )
                    instance = new LogEntryFactory();
                return instance;
            }
        }

        public static LogEntry CreateMinor( string message )
        {
            LogEntry le = new LogEntry();
            le.Title = message;
            le.Message = message;
            le.TimeStamp = DateTime.Now;
            le.Categories.Add( "Minor" );
            return le;
        }

        /// <summary>
        /// Title and Message both take the exception message; the inner exception is stored as an
        /// object rather than text, and may be null.
        /// </summary>
        public static LogEntry CreateMinor( Exception e )
        {
            LogEntry le = new LogEntry();
            le.Title = e.Message;
            le.ExtendedProperties.Add("stack", e.StackTrace);
            le.ExtendedProperties.Add("source", e.Source);
            le.ExtendedProperties.Add("inner", e.InnerException);
            le.Message = e.Message;
            le.TimeStamp = DateTime.Now;
            le.Categories.Add( "Minor" );
            return le;
        }

        public static LogEntry CreateMajor( string message )
        {
            LogEntry le = new LogEntry();
            le.Title = message;
            le.Message = message;
            le.TimeStamp = DateTime.Now;
            le.Categories.Add("Major");
            return le;
        }

        /// <summary>
        /// Same shape as CreateMinor(Exception), differing only in the "Major" category.
        /// </summary>
        public static LogEntry CreateMajor( Exception e )
        {
            LogEntry le = new LogEntry();
            le.Title = e.Message;
            le.ExtendedProperties.Add("stack", e.StackTrace);
            le.ExtendedProperties.Add("source", e.Source);
            le.ExtendedProperties.Add("inner", e.InnerException);  
            le.Message = e.Message;         
            le.TimeStamp = DateTime.Now;
            le.Categories.Add("Major");
            return le;
        }

        public static LogEntry CreateTracerStart( string name )
        {
            LogEntry le = new LogEntry();
            le.Title = name;
            // The time is formatted with the current culture, so a name "Import" gives "Import
            // initiated at " followed by that local date and time; TimeStamp comes from a separate
            // clock read.
            le.Message = string.Format("{0} initiated at {1}.", name, DateTime.Now.ToString());
            le.TimeStamp = DateTime.Now;
            // Tracer entries are filed under "Minor".
            le.Categories.Add("Minor");
            return le;
        }

        public static LogEntry CreateTracerEnd( string name )
        {
            LogEntry le = new LogEntry();
            le.Title = name;
            // Mirrors CreateTracerStart, with "ended at" in place of "initiated at".
            le.Message = string.Format("{0} ended at {1}.", name, DateTime.Now.ToString());
            le.TimeStamp = DateTime.Now;
            le.Categories.Add("Minor");
            return le;
        }
    }
}

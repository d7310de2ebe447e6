/*
 * Prints each entry to standard output as the type name, a colon and the text.
 */
using System;

namespace BeldaNex.Utilities.Logging
{
    public class ConsoleLogger : ILogger
    {
        #region ILogger Members
        public void Write(Exception e, EntryType t)
        {            
            // Only the exception's message is printed; its stack trace is not.
            Console.WriteLine(string.Format("{0}: {1}", t.ToString(), e.Message));
        }
        public void Write(string message, EntryType t)
        {
            Console.WriteLine(string.Format("{0}: {1}",t.ToString(), message));
        }
        #endregion
    }
}

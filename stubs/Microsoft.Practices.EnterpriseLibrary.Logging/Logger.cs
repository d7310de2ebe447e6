// Stand-in for the Enterprise Library logging block (Microsoft.Practices.EnterpriseLibrary.Logging),
// which no package registry serves. Only what the program calls is here: LogEntry and
// Logger.Write, which appends each entry to trace.log in the running program's folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        private ICollection<string> categories = new List<string>();
        private IDictionary<string, object> extendedProperties = new Dictionary<string, object>();

        public LogEntry()
        {
            Title = "";
            Message = "";
            TimeStamp = DateTime.Now;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
        public ICollection<string> Categories { get { return categories; } }
        public IDictionary<string, object> ExtendedProperties { get { return extendedProperties; } }
    }

    public static class Logger
    {
        private static readonly object sync = new object();

        public static void Write(LogEntry log)
        {
            string line = string.Format("{0} [{1}] {2}: {3}{4}", log.TimeStamp, string.Join(", ", log.Categories),
                log.Title, log.Message, Environment.NewLine);
            lock (sync)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trace.log"), line);
            }
        }
    }
}

/*
 * Keeps one shared list of loggers and hands each message or exception, with its entry type, to
 * every logger in it; Add skips null and loggers already listed.
 */
using System;
using System.Collections.Generic;

namespace BeldaNex.Utilities.Logging
{
    /// <summary>
    /// Hands every message on to each logger that was added.
    /// </summary>
    public static class BroadcastLogger
    {
        private static List<ILogger> loggers = new List<ILogger>();

        public static List<ILogger> Loggers
        {
            get { return loggers; }
        }

        public static void Add(ILogger logger)
        {
            if (logger != null && !loggers.Contains(logger))
                loggers.Add(logger);
        }

        public static void Broadcast(string message)
        {
            Broadcast(message, EntryType.General);
        }

        public static void Broadcast(string message, EntryType t)
        {
            // Loops over a copy, so a logger added or removed during a write does not make the
            // enumeration throw.
            foreach (ILogger logger in loggers.ToArray())
                logger.Write(message, t);
        }

        public static void Broadcast(Exception e, EntryType t)
        {
            foreach (ILogger logger in loggers.ToArray())
                logger.Write(e, t);
        }
    }
}

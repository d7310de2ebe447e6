/*
 * Declares the logging contract and the entry kinds; EntryType sits in the global namespace.
 */
using System;

public enum EntryType { Minor, Major, General, Error, Information, Fatal }

namespace BeldaNex.Utilities.Logging
{
    public interface ILogger
    {
        void Write(Exception e, EntryType t);
        void Write(string message, EntryType t);
    }

   
}

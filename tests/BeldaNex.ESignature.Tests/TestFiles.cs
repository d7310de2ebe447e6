/*
 * Helpers shared by the test classes: unique temporary folders and files, a settings reset that
 * gives each test a new local directory and user list, and a logger and a command that record what
 * they receive. Parallel runs are switched off for the assembly because the tests share saved
 * settings, the authentication context and the broadcast logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BeldaNex.Patterns.Command;
using BeldaNex.Services.ESignature;
using BeldaNex.Utilities.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BeldaNex.ESignature.Tests
{
    static class TestFiles
    {
        public static string Folder()
        {
            // Each call makes a new GUID-named folder under the temp path, so files from different
            // tests or runs don't collide.
            string folder = Path.Combine(Path.GetTempPath(), "esign-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Create(string content)
        {
            // Puts the content in document.doc inside a folder of its own.
            return Create(Folder(), "document.doc", content);
        }

        public static string Create(string folder, string name, string content)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }
    }

    static class TestSettings
    {
        /// <summary>
        /// Stores these users with a fresh local directory and the signature at the end; returns
        /// the local directory.
        /// </summary>
        public static string Reset(params ESignUser[] users)
        {
            string local = TestFiles.Folder();
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                settings.LocalDirectory = local;
                settings.Users.Clear();
                settings.Users.AddRange(users);
                settings.SignatureLocation = SignatureLocations.end;
            }
            return local;
        }

        public static ESignUser User(string name, string userId, int objectId)
        {
            ESignUser user = new ESignUser();
            user.Name = name;
            user.UserId = userId;
            user.ObjectId = objectId;
            return user;
        }
    }

    /// <summary>
    /// Keeps each entry as its type, a colon and the message; an exception contributes only its
    /// Message.
    /// </summary>
    class RecordingLogger : ILogger
    {
        public List<string> Lines = new List<string>();

        public void Write(Exception e, EntryType t) { Lines.Add(t + ": " + e.Message); }
        public void Write(string message, EntryType t) { Lines.Add(t + ": " + message); }
    }

    class RecordingCommand : IParameterizedCommand
    {
        private string name;
        private List<string> calls;

        public RecordingCommand(string name, List<string> calls)
        {
            this.name = name;
            this.calls = calls;
        }

        /// <summary>
        /// Records the command name and the second parameter; a call with fewer than two parameters
        /// throws.
        /// </summary>
        public void Execute(params object[] parameters) { calls.Add(name + " " + parameters[1]); }
        public void Undo() { }
    }
}

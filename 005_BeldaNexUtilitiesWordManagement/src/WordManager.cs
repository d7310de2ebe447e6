/*
 * Opens one Word file through COM automation and offers reading, formatted insertion and
 * protection on it. A constructor stores the path and options and, unless autoInitialize is false,
 * calls InstantiateDocument; otherwise Initialize must run before any content method, since those
 * dereference the document field. When a cryptor and a non-empty password are set before opening,
 * the cryptor is called on the file before Word opens it and again in Dispose after Word quits.
 * Failures in insertion, protection and opening are caught and passed to every attached logger
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using BeldaNex.Utilities.Logging;
using BeldaNex.Utilities.Encryption;

namespace BeldaNex.Utilities.WordManagement
{
    public partial class WordManager : IDisposable
    {
        #region Constructors
        public WordManager(string filepath) : this(filepath, false) { }
        public WordManager(string filepath, bool openReadOnly) : this(filepath, openReadOnly, true) { }
        public WordManager(string filepath, bool openReadOnly, bool disableMacros) : this(filepath, openReadOnly, disableMacros, true) { }
        public WordManager(string filepath, bool openReadOnly, bool disableMacros, bool autoInitialize)
        {
            this.disableMacros = disableMacros;
            this.openReadOnly = openReadOnly;
            this.filepath = filepath;

            if (autoInitialize)
                InstantiateDocument();
        }
        /// <summary>
        /// Leaves disableMacros at its field default of true; the logger is attached before opening
        /// so that an open failure can be logged.
        /// </summary>
        public WordManager(string filepath, bool openReadOnly, ILogger logger)
        {
            this.openReadOnly = openReadOnly;
            this.filepath = filepath;

            AttachLogger(logger);
            InstantiateDocument();
        }

        public WordManager(string filepath, ICryptor cryptor, string password) : this(filepath, null, cryptor, password) { }
        /// <summary>
        /// Opens writable; the cryptor and password must be set before InstantiateDocument decides
        /// whether encryption applies.
        /// </summary>
        public WordManager(string filepath, ILogger logger, ICryptor cryptor, string password)
        {
            this.filepath = filepath;
            this.password = password;

            AttachLogger(logger);
            SetCryptor(cryptor);
            InstantiateDocument();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Default format for the InsertText overloads that take none.
        /// </summary>
        RangeFormat signatureFormat = new RangeFormat(true, true);
        List<ILogger> loggers = new List<ILogger>();
        ICryptor cryptor = null;

        /// <summary>
        /// Passed for every optional COM parameter so that Word applies its own default.
        /// </summary>
        object missingValue = System.Type.Missing;

        Application application = null;
        Document document = null;

        bool encryptionEnabled = false;
        bool disableMacros = true;
        bool openReadOnly = false;
        string password = "";
        string filepath = "";
        #endregion

        #region Properties
        public bool EncryptionEnabled { get { return encryptionEnabled; } }
        public string EncryptionPassword
        {
            get { return password; }
            set { password = value; }
        }

        public bool DisableMacros { get { return disableMacros; } }
        /// <summary>
        /// Reads the live document, so it throws if opening failed and document is null.
        /// </summary>
        public bool IsProtected { get { return Convert.ToBoolean((int) document.ProtectionType != -1); } }
        public string Filepath { get { return filepath; } }
        /// <summary>
        /// False after a failed open; check it before calling the content methods.
        /// </summary>
        public bool IsValid { get { return Convert.ToBoolean(document != null); } }
        #endregion

        #region Public Methods
        public void AttachLogger(ILogger logger)
        {
            // Null and repeated loggers are ignored, so each failure is written once per logger.
            if (logger != null && !loggers.Contains(logger))
                loggers.Add(logger);
        }

        public void SetCryptor(ICryptor cryptor)
        {
            this.cryptor = cryptor;
        }

        public void SetCryptor(ICryptor cryptor, string password) 
        {
            this.password = password;
            this.cryptor = cryptor;
        }

        /// <summary>
        /// Retries opening only while no document is held; a call after a successful open does
        /// nothing.
        /// </summary>
        public void Initialize()
        {
            if (document == null)
                InstantiateDocument();
        }

        public string GetAllContent() 
        {
            return document.Content.Text;
        }

        /// <summary>
        /// The range runs from position to position plus length, so position 3 and length 4 read
        /// the range 3 to 7.
        /// </summary>
        public string GetContent(int position, int length)
        {
            object start = (object)position;
            object end = (object)(position + length);

            return document.Range(ref start, ref end).Text;
        }

        public string GetContent(int startPosition) 
        {
            object start = (object)startPosition;
            // Reads through Content.End, which includes the closing paragraph mark Word keeps at
            // the end.
            object end = (object)document.Content.End;

            return document.Range(ref start, ref end).Text;
        }

        public BookmarkDetails GetBookmark(string bookmarkName)
        {
            return FindBookmark(bookmarkName);
        }

        public bool InsertText(string text) 
        {
            return InsertText(text, signatureFormat);
        }

        public bool InsertText(string text, RangeFormat format) 
        {
            bool success = false;

            try
            {
                // Start is taken before insertion, one before the end, so the formatted span
                // covers the appended text; with End 11 and text "abc", the range 10 to 13 is
                // formatted.
                int start = document.Content.End - 1;
                int end = start + text.Length;

                document.Content.InsertAfter(text);
                FormatRange(start, end, format);
                success = true;
            }
            catch (Exception e)
            {
                // The failure is only logged; the caller sees false.
                LogError(e, EntryType.Error);
            }
            return success;
        }

        public bool InsertText(string text, int position, RangeFormat format) 
        {
            bool success = false;

            try
            {
                object start = (object)position;
                object end = (object)position;

                // A position past the end skips insertion and returns false without logging
                // anything.
                if (document.Content.End >= (int)end)
                {
                    // A collapsed range at position; InsertBefore places the text there, so
                    // position 5 with "hi" formats 5 to 7.
                    Range range = document.Range(ref start, ref end);
                    range.InsertBefore(text);

                    FormatRange((int)start, (int)start + text.Length, format);
                    success = true;
                }
            }
            catch (Exception e)
            {
                LogError(e, EntryType.Error);
            }

            return success;
        }

        public bool InsertText(string text, string bookmarkName) 
        {
            return InsertBookmarkText(text, bookmarkName, signatureFormat);
        }

        public bool InsertText(string text, string bookmarkName, RangeFormat format) 
        {
            return InsertBookmarkText(text, bookmarkName, format);
        }

        public bool Protect(string password) 
        {
            if (!IsProtected)
            {
                try
                {
                    object encryptPassword = (object)password;
                    // Uses read-only protection with the given password; the result re-reads
                    // IsProtected, so a document already protected in any mode returns true
                    // without this call.
                    document.Protect(WdProtectionType.wdAllowOnlyReading, ref missingValue, ref encryptPassword, ref missingValue, ref missingValue);
                }
                catch (Exception e)
                {
                    LogError(e, EntryType.Error);
                }
            }

            return IsProtected;
        }

        public bool Unprotect(string password) 
        {
            if (IsProtected)
            {
                try 
                {
                    object decryptPassword = (object) password;
                    // If Word rejects the call, the error is logged and the re-read protection
                    // state decides the result.
                    document.Unprotect(ref decryptPassword);
                }
                catch(Exception e) 
                {
                    LogError(e, EntryType.Error);
                }
            }

            return !IsProtected;
        }
        #endregion

        #region Private Methods
        private void InstantiateDocument()
        {
            object openReadOnly = (object)this.openReadOnly;
            object path = (object)filepath;
            object open = (object)false;

            // Encryption is decided here, once per open, from the cryptor and password given by
            // the constructor or SetCryptor.
            if (cryptor != null && !string.IsNullOrEmpty(password))
                encryptionEnabled = true;

            try
            {
                if (encryptionEnabled && !string.IsNullOrEmpty(password))
                    cryptor.Decrypt(filepath, password);

                application = new ApplicationClass();

                // Must be set before Documents.Open so that macros in the file cannot run while it
                // opens.
                if (disableMacros)
                    application.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;

                // The twelfth argument is Visible, set false so the document opens without being
                // shown.
                document = application.Documents.Open(ref path, ref missingValue, ref openReadOnly, ref missingValue, ref missingValue, ref missingValue, ref missingValue, 
                    ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref open, ref missingValue, ref missingValue, ref missingValue, ref missingValue);
            }
            catch (Exception e)
            {
                // On failure document stays null, but application may already exist and is still
                // quit by Dispose.
                LogError(e, EntryType.Fatal);
            }
        }

        private void LogError(Exception e, EntryType t)
        {
            // With no loggers attached, the exception is dropped silently.
            foreach (ILogger l in loggers)
                l.Write((System.Exception)e, t);
        }

        private void FormatRange(int start, int end, RangeFormat format)
        {
            object wordRangeStart = (object)start;
            object wordRangeEnd = (object)end;

            Range range = document.Range(ref wordRangeStart, ref wordRangeEnd);
            // Word's font flags are integers, so the booleans become 1 or 0.
            range.Font.Italic = Convert.ToInt32(format.Italics);
            range.Font.Bold = Convert.ToInt32(format.Bold);
            range.Font.Name = format.FontFamily;
            range.Font.Size = format.Size;
        }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            if (application != null)
            {
                // Changes are saved only when the file was opened writable; the same flag goes
                // to Quit, which runs also when the document failed to open.
                object save = !openReadOnly;

                // Close runs only on a document this manager opened; Quit follows regardless.
                if (application.Documents.Count > 0)
                {
                    if (document != null)
                        document.Close(ref save, ref missingValue, ref missingValue);
                }

                application.Quit(ref save, ref missingValue, ref missingValue);

                // Encryption runs after Quit, once Word has closed the file.
                if (encryptionEnabled && !string.IsNullOrEmpty(password))
                    cryptor.Encrypt(filepath, password);
            }
        }
        #endregion
    }
}

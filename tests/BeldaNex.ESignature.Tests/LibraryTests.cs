/*
 * Tests the encryption, countdown timer, broadcast logging and Word management utilities against
 * real files made by TestFiles.Create, asserting on file text read straight from disk. In the Word
 * tests, a document's file text carries [[bookmark:NAME]] and [[protected:PASSWORD]] marks, so
 * those tests can put a bookmark in place and check the saved result as plain strings.
 * RecordingLogger.Lines and the calls list filled by RecordingCommand are what the logging and
 * editor assertions compare against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using BeldaNex.Utilities.Encryption;
using BeldaNex.Utilities.Logging;
using BeldaNex.Utilities.Timers;
using BeldaNex.Utilities.WordManagement;
using Xunit;

namespace BeldaNex.ESignature.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void EncryptsOnceAndDecryptsAFile()
        {
            string path = TestFiles.Create("secret contents");
            FileEncryptor cryptor = new FileEncryptor();

            Assert.True(cryptor.Encrypt(path, "17"));
            // The second Encrypt still reports success, and a single Decrypt later gives back the
            // plain text, so an already encrypted file is not encrypted a second time.
            Assert.True(cryptor.Encrypt(path, "17"));
            Assert.True(cryptor.IsEncrypted(path));
            Assert.DoesNotContain("secret", File.ReadAllText(path));

            Assert.True(cryptor.Decrypt(path, "17"));
            Assert.Equal("secret contents", File.ReadAllText(path));
            Assert.False(cryptor.IsEncrypted(path));
        }

        [Fact]
        public void WrongKeyLeavesTheFileEncrypted()
        {
            string path = TestFiles.Create("secret contents");
            Files.Encrypt(path, "17");

            // Any CryptographicException subtype is accepted for the wrong key "18", and the file
            // must still count as encrypted afterwards.
            Assert.ThrowsAny<CryptographicException>(() => Files.Decrypt(path, "18"));
            Assert.True(Files.IsEncrypted(path));
        }
    }

    public class TimerTests
    {
        [Fact]
        public void IntervalCountdownEndsAndRaisesCountdownEnded()
        {
            ICountdown countdown = TimerFactory.Create(TimeSpan.FromSeconds(1), "esign");
            ManualResetEvent ended = new ManualResetEvent(false);
            string identifier = null;
            countdown.CountdownEnded += delegate(object sender, CountdownEndedEventArgs e)
            {
                identifier = e.Identifier;
                ended.Set();
            };

            countdown.Start();
            Assert.True(countdown.IsRunning);
            // The countdown lasts 1 second, so 5 seconds leaves room for timer delay; IsRunning
            // must be false once CountdownEnded has fired.
            Assert.True(ended.WaitOne(5000));
            Assert.Equal("esign", identifier);
            Assert.False(countdown.IsRunning);
        }

        [Fact]
        public void DailyCountdownAimsAtTheNextOccurrence()
        {
            DateTime now = DateTime.Now;
            DateTime later = now.AddHours(2);
            ICountdown thisMinute = TimerFactory.Create(now.Hour, now.Minute, "a");
            ICountdown inTwoHours = TimerFactory.Create(later.Hour, later.Minute, "b");
            thisMinute.Start();
            inTwoHours.Start();
            thisMinute.Stop();
            inTwoHours.Stop();

            // A daily time that has already come today moves to tomorrow: at 14:37:20 the target
            // 14:37 gives 14:37 on the next day, with seconds dropped.
            Assert.Equal(now.Date.AddDays(1).AddHours(now.Hour).AddMinutes(now.Minute), thisMinute.EndingTime);
            // Two hours on, at 16:37 for the example above, is still ahead, so it ends that same
            // day; after 22:00 later's own date is already tomorrow.
            Assert.Equal(new DateTime(later.Year, later.Month, later.Day, later.Hour, later.Minute, 0), inTwoHours.EndingTime);
        }
    }

    public class LoggingTests
    {
        [Fact]
        public void BroadcastReachesEveryLoggerOnce()
        {
            RecordingLogger first = new RecordingLogger();
            RecordingLogger second = new RecordingLogger();
            BroadcastLogger.Add(first);
            BroadcastLogger.Add(second);
            // The first logger is added twice, yet each message below must reach it only once.
            BroadcastLogger.Add(first);

            BroadcastLogger.Broadcast("plain");
            BroadcastLogger.Broadcast("failed", EntryType.Error);
            BroadcastLogger.Broadcast(new InvalidOperationException("boom"), EntryType.Fatal);

            // The plain Broadcast uses the General entry type, and the exception is logged by its
            // message.
            string[] expected = { "General: plain", "Error: failed", "Fatal: boom" };
            Assert.Equal(expected, first.Lines);
            Assert.Equal(expected, second.Lines);
        }
    }

    public class WordManagementTests
    {
        [Fact]
        public void WordManagerWritesAtABookmarkAndProtects()
        {
            string path = TestFiles.Create("Dear client,\n[[bookmark:ESignature1]]\nRegards");
            RecordingLogger logger = new RecordingLogger();

            using (WordManager manager = new WordManager(path, false, logger))
            {
                BookmarkDetails bookmark = manager.GetBookmark("esignature1");
                // "Dear client,\n" is 13 characters, so the bookmark sits at 13 once its mark is
                // taken out of the text; the lowercase name still finds it.
                Assert.Equal(13, bookmark.Start);
                // Asking for 100 characters is cut to what follows the bookmark, which ends with
                // the final paragraph mark "\r".
                Assert.Equal("\nRegards\r", bookmark.GetContent(100));
                Assert.False(manager.GetBookmark("ESignature2").Exists);
                Assert.False(manager.InsertText("x", "ESignature2"));

                Assert.True(manager.InsertText("Signed", "ESignature1"));
                // The bookmark started empty at 13 and grows to take in the inserted text.
                Assert.Equal("Signed", manager.GetBookmark("ESignature1").Text);
                Assert.True(manager.Protect("42"));
                // Once the document is protected, an insert fails and a wrong password leaves the
                // protection in place.
                Assert.False(manager.InsertText("late"));
                Assert.False(manager.Unprotect("wrong"));
                Assert.True(manager.IsProtected);
            }

            // Disposing the manager saves the document, writing back the protection mark and the
            // bookmark mark in front of the inserted text.
            Assert.Equal("[[protected:42]]Dear client,\n[[bookmark:ESignature1]]Signed\nRegards", File.ReadAllText(path));
            Assert.Equal(2, logger.Lines.Count);
        }

        [Fact]
        public void WordManagerDecryptsOnOpenAndEncryptsOnDispose()
        {
            string path = TestFiles.Create("Report");
            Files.Encrypt(path, "7");

            using (WordManager manager = new WordManager(path, new FileEncryptor(), "7"))
            {
                // The file was encrypted with key "7", so this readable content shows that the
                // manager decrypts it on open.
                Assert.Equal("Report\r", manager.GetAllContent());
                manager.InsertText(" signed");
            }

            // After dispose the saved file is encrypted again and reads "Report signed" only after
            // decrypting.
            Assert.True(Files.IsEncrypted(path));
            Files.Decrypt(path, "7");
            Assert.Equal("Report signed", File.ReadAllText(path));
        }

        [Fact]
        public void WordEditorRunsBeforeCloseThenAfterCloseCommandsWhenItsWindowCloses()
        {
            string path = TestFiles.Create("Report");
            List<string> calls = new List<string>();

            using (WordEditor editor = new WordEditor(true, WordOpenMode.Single, null))
            {
                editor.AttachBeforeCloseCommands(new RecordingCommand("before", calls));
                editor.AttachAfterCloseCommands(new RecordingCommand("after", calls));
                Assert.True(editor.OpenForEdit(path, new FileEncryptor(), "9"));
                Assert.True(editor.InsertText(" approved"));

                // Closes the last form opened, taken to be the document's window, the way a user
                // would close it.
                Application.OpenForms[Application.OpenForms.Count - 1].Close();

                // Both command lists run once and in order, each given the document path, and the
                // closed document leaves DocumentList.
                Assert.Equal(new[] { "before " + path, "after " + path }, calls);
                Assert.Empty(editor.DocumentList);
            }
            Assert.Equal("Report approved", File.ReadAllText(path));
        }

        [Fact]
        public void WordEditorReadsTheDocumentAtTheGivenIndex()
        {
            using (WordEditor editor = new WordEditor(true, WordOpenMode.Multiple, null))
            {
                Assert.True(editor.OpenForEdit(TestFiles.Create("First")));
                Assert.True(editor.OpenForEdit(TestFiles.Create("Second")));

                // In Multiple mode both documents stay open, and index 0 is the first one opened.
                Assert.Equal("First\r", editor.GetAllContent(0));
            }
        }
    }
}

/*
 * Exercises the signing program against real files in fresh temporary folders. It covers settings
 * persistence, the encrypted job list, document cleanup that stamps approval text and encrypts
 * files, the reader that turns service rows into jobs, the folder watcher, the trace-file logger
 * and the main form's job list. Most tests start with TestSettings.Reset, which points the
 * settings at a new local directory and stores the given users, so each test sees only the jobs it
 * saves itself. Tests that sign or show jobs set AuthenticationContext.Current first and clear it
 * to ESignUser.Empty afterwards, since the signer's name and the shown user's jobs come from that
 * shared context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BeldaNex.Services.ESignature;
using BeldaNex.Utilities.Encryption;
using BeldaNex.Utilities.Logging;
using Infragistics.Win.UltraWinListView;
using Xunit;

namespace BeldaNex.ESignature.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Object ids 42 and 43 matter: Job assigns every job to 42, so a job belongs to the second
        /// user only once a test moves it to 43.
        /// </summary>
        private static readonly ESignUser ann = TestSettings.User("Ann Smith", "ann", 42);
        private static readonly ESignUser bob = TestSettings.User("Bob Jones", "bob", 43);

        /// <summary>
        /// Builds a job whose filename is the name plus .doc, owned by object id 42; tests change
        /// Approval or User_Object_Id afterwards where they need to.
        /// </summary>
        private static JobState Job(int id, string name, SignatureResult signature)
        {
            JobState job = new JobState();
            job.JobId = id;
            job.JobName = name;
            job.Filename = name + ".doc";
            job.User_Object_Id = 42;
            job.Signature = signature;
            return job;
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            TestSettings.Reset(ann, bob);
            // The test relies on disposing the SettingsMgr to persist these changes; the second
            // Load reads them back from storage.
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                settings.IntervalType = IntervalTypes.daily;
                settings.IntervalTime = new DateTime(2026, 12, 1, 17, 30, 0);
                settings.IntervalSpan = TimeSpan.FromMinutes(45);
                settings.SignatureLocation = SignatureLocations.bookmark;
            }

            SettingsMgr loaded = SettingsMgr.Load();
            // Users print as name followed by user id in parentheses, in the order Reset stored
            // them.
            Assert.Equal(new[] { "Ann Smith (ann)", "Bob Jones (bob)" }, loaded.Users.Select(u => u.ToString()));
            Assert.Equal("bob", loaded.Users.FindByObjectId(43).UserId);
            Assert.Equal(IntervalTypes.daily, loaded.IntervalType);
            Assert.Equal(new DateTime(2026, 12, 1, 17, 30, 0), loaded.IntervalTime);
            Assert.Equal(TimeSpan.FromMinutes(45), loaded.IntervalSpan);
            Assert.Equal(SignatureLocations.bookmark, loaded.SignatureLocation);
        }

        [Fact]
        public void SigningWithoutEditingIsKeptInTheEncryptedJobList()
        {
            // Reset returns the local directory, where the saved job list is expected as
            // doclist.xml.
            string local = TestSettings.Reset(ann);
            JobStateList jobs = new JobStateList();
            jobs.Add(Job(1, "Letter", SignatureResult.None));
            jobs.Add(Job(2, "Memo", SignatureResult.None));
            jobs.Save();
            string doclist = Path.Combine(local, "doclist.xml");
            // The list file must already be encrypted right after the first Save, not only after
            // later changes.
            Assert.True(Files.IsEncrypted(doclist));

            JobStateList loaded = JobStateList.Load();
            // Id 99 matches no job and is expected to be ignored; only job 2 takes the signed
            // result and the approval with reservations.
            loaded.UpdateSignatures(new[] { 2, 99 }, SignatureResult.Signed, ApprovalType.ApprovedReservations);
            // The job name is given in upper case, so the lookup must match Letter regardless of
            // case; the rejection comments travel with the result.
            loaded.UpdateSignature("LETTER", new ESignRequestResult("", "ann", SignatureResult.Rejected, ApprovalType.Approved, "Wrong name", false));
            loaded.Save();
            Assert.True(Files.IsEncrypted(doclist));

            // Reloading from disk proves the updates were saved, not just held in memory.
            JobStateList again = JobStateList.Load();
            Assert.Equal(SignatureResult.Rejected, again[0].Signature);
            Assert.Equal("Wrong name", again[0].RejectionComments);
            Assert.Equal(SignatureResult.Signed, again[1].Signature);
            Assert.Equal(ApprovalType.ApprovedReservations, again[1].Approval);
        }

        [Fact]
        public void DocumentCleanupSignsSignedJobsAtTheEndAndEncryptsEveryJob()
        {
            TestSettings.Reset(ann);
            string folder = TestFiles.Folder();
            string signed = TestFiles.Create(folder, "Letter.doc", "Dear patient");
            string skipped = TestFiles.Create(folder, "Memo.doc", "Rota");
            JobStateList jobs = new JobStateList();
            jobs.Add(Job(7, "Letter", SignatureResult.Signed));
            jobs.Add(Job(8, "Memo", SignatureResult.Skipped));
            // The approval sentence names whoever is current here, so this must be set before
            // Execute.
            AuthenticationContext.Current = ann;

            // The cleanup receives the list by reference and finds each file's job in it to decide
            // whether to sign.
            DocumentCleanup cleanup = new DocumentCleanup(ref jobs);
            // The second argument is the document path. Reset left SignatureLocation at end, so
            // the signed letter gets its sentence appended after the content.
            cleanup.Execute(null, signed);
            cleanup.Execute(null, skipped);
            // Setting the empty user clears the context, which Exists must then report as absent.
            AuthenticationContext.Current = ESignUser.Empty;
            Assert.False(AuthenticationContext.Exists);

            // Each file is encrypted under its own job id, so decrypting with 7 and 8 must both
            // succeed; the skipped memo then comes back with its content unchanged.
            Assert.True(Files.Decrypt(signed, "7") && Files.Decrypt(skipped, "8"));
            // The signed file starts with a protection marker holding its job id, then the
            // original text, a blank line and the approval sentence; the sentence ends in a
            // timestamp, so only the prefix is checked.
            Assert.StartsWith("[[protected:7]]Dear patient\n\nThis document (Letter) was approved by Ann Smith on ", File.ReadAllText(signed));
            Assert.Equal("Rota", File.ReadAllText(skipped));
        }

        [Fact]
        public void DocumentCleanupSignsAtTheFirstUnsignedBookmark()
        {
            TestSettings.Reset(ann, bob);
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                // Overrides the end location that Reset set, so signatures go to bookmarks
                // instead.
                settings.SignatureLocation = SignatureLocations.bookmark;
            }
            // The contract has two signature bookmarks and the note only one, so a second
            // signature has a place only in the contract.
            string path = TestFiles.Create(TestFiles.Folder(), "Contract.docx",
                "Clinic:\n[[bookmark:ESignature1]]\nContractor:\n[[bookmark:ESignature2]]\n");
            string single = TestFiles.Create(TestFiles.Folder(), "Note.docx", "Clinic:\n[[bookmark:ESignature1]]\n");
            JobStateList jobs = new JobStateList();
            jobs.Add(Job(9, "Contract", SignatureResult.Signed));
            jobs.Add(Job(10, "Note", SignatureResult.Signed));
            // Approved with revisions adds "(with revisions)" to the contract's sentences only.
            jobs[0].Approval = ApprovalType.ApprovedRevisions;

            // Each pass signs as a different user, and each signature must land at the first
            // bookmark that has none yet.
            foreach (ESignUser signer in new[] { ann, bob })
            {
                AuthenticationContext.Current = signer;
                new DocumentCleanup(ref jobs).Execute(null, path);
                new DocumentCleanup(ref jobs).Execute(null, single);
                Assert.True(Files.IsEncrypted(path));
                // Decrypting the contract after each pass lets the next pass and the final read
                // see plain text; the note is left as the cleanup wrote it.
                Files.Decrypt(path, "9");
            }
            AuthenticationContext.Current = ESignUser.Empty;

            // The note has no second bookmark, so the second signature fails and the job is no
            // longer marked as signed.
            Assert.Equal(new[] { SignatureResult.Signed, SignatureResult.None }, JobStateList.Load().Select(j => j.Signature).ToArray());

            // Both bookmarks now hold a sentence, the first signer's at the first and the second
            // signer's at the second; each sentence ends in a timestamp, so only the start of each
            // is matched.
            string text = File.ReadAllText(path);
            Assert.StartsWith("[[protected:9]]Clinic:\n[[bookmark:ESignature1]]This document (Contract) was approved (with revisions) by Ann Smith on ", text);
            Assert.Contains("\nContractor:\n[[bookmark:ESignature2]]This document (Contract) was approved (with revisions) by Bob Jones on ", text);
        }

        [Fact]
        public void JobListReaderMarksPrioritiesPicksExtensionsAndSkipsBadRows()
        {
            // Builds the service result in memory, so the reader is tested without a server.
            BeldaNex.Services.ESignature.ESignJobSvc.JobsList list = new BeldaNex.Services.ESignature.ESignJobSvc.JobsList();
            list.GetEsignJobListv2.Rows.Add(Row("1", "Urgent", "2", "S", "31766704"));
            list.GetEsignJobListv2.Rows.Add(Row("2", "Asked", "5", "U", "246"));
            // A non-numeric id makes this row unreadable; it must be dropped without stopping the
            // other rows and logged once.
            list.GetEsignJobListv2.Rows.Add(Row("x", "Broken", "5", "S", "459"));
            list.GetEsignJobListv2.Rows.Add(Row("3", "Plain", "3", "S", "777"));
            RecordingLogger logger = new RecordingLogger();
            // Catches the reader's log entries through the shared broadcast logger.
            BroadcastLogger.Add(logger);

            // The object id passed here is stamped on every job, whatever the rows hold.
            JobStateList jobs = JobListReader.Read(42, list);

            // Each filename is the job name plus an extension chosen from the format column, and
            // the bad row leaves no gap in the result.
            Assert.Equal(new[] { "Urgent.docx", "Asked.rtf", "Plain.doc" }, jobs.Select(j => j.Filename));
            // Priority comes from the flag and setter columns: the first two rows' combinations
            // count as priority and the third does not.
            Assert.Equal(new[] { true, true, false }, jobs.Select(j => j.Priority));
            Assert.All(jobs, j => Assert.Equal(42, j.User_Object_Id));
            // Created is parsed from the timestamp text the row carries.
            Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0), jobs[0].Created);
            // Exactly one Minor entry is logged, for the skipped row.
            Assert.StartsWith("Minor: ", Assert.Single(logger.Lines));
        }

        /// <summary>
        /// Fills a 30-column row with empty strings, then sets only the cells these tests need: id,
        /// name, flag and setter, numeric text at 6, 14 and 16, the same timestamp at 12 and 29,
        /// and the format code at 17.
        /// </summary>
        private static object[] Row(string id, string name, string flag, string setter, string format)
        {
            string[] row = Enumerable.Repeat("", 30).ToArray();
            row[0] = id;
            row[1] = name;
            row[3] = flag;
            row[4] = setter;
            row[6] = "1.5";
            row[12] = row[29] = "2026-12-01T09:30:00";
            row[14] = row[16] = "5";
            row[17] = format;
            return row;
        }

        [Fact]
        public void JobsFolderWatcherReportsTheDocFilesOfItsFolder()
        {
            string folder = TestFiles.Folder();
            TestSettings.Reset(ann);
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                // The watcher is given no folder of its own, so this setting must be saved before
                // the watcher is created.
                settings.JobsFolder = folder;
            }
            // Created before Start and not a .doc file, so it must not appear among the reported
            // jobs.
            TestFiles.Create(folder, "notes.txt", "not a job");
            JobsFolderWatcher watcher = new JobsFolderWatcher(new Container());
            StatesChangedEventArgs seen = null;
            // The event may fire on another thread, so the handler stores the arguments and
            // signals; the test waits up to ten seconds for it.
            ManualResetEvent changed = new ManualResetEvent(false);
            watcher.StateChange += delegate(object sender, StatesChangedEventArgs e)
            {
                seen = e;
                changed.Set();
            };

            watcher.Start();
            TestFiles.Create(folder, "Letter.doc", "text");
            Assert.True(changed.WaitOne(10000));
            watcher.Stop();

            // Only the letter is reported, with the job name taken from the file name without its
            // extension.
            JobState state = Assert.Single(seen.JobStates);
            Assert.Equal("Letter", state.JobName);
            Assert.Equal("Letter.doc", state.Filename);
        }

        [Fact]
        public void LaiabLoggerWritesEntriesToTraceLogByCategory()
        {
            // A unique mark picks this test's lines out of a trace file that may also hold entries
            // from other runs.
            string mark = Guid.NewGuid().ToString("N");
            LAIABLogger logger = new LAIABLogger();
            logger.Write("minor " + mark, EntryType.Minor);
            logger.Write(new InvalidOperationException("major " + mark), EntryType.Major);
            logger.Write("error " + mark, EntryType.Error);

            // The log is expected in the application base directory, with lines in write order.
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trace.log"))
                .Where(l => l.Contains(mark)).ToArray();
            Assert.Equal(3, lines.Length);
            // Minor and Major entries show their category and then the message twice around a
            // colon; an Error entry is filed under General with nothing before the colon.
            Assert.EndsWith("[Minor] minor " + mark + ": minor " + mark, lines[0]);
            Assert.EndsWith("[Major] major " + mark + ": major " + mark, lines[1]);
            Assert.EndsWith("[General] : error " + mark, lines[2]);
        }

        [Fact]
        public void JobListShowsTheUsersJobsByResultAndKeepsSignedJobsUnchecked()
        {
            TestSettings.Reset(ann);
            JobStateList jobs = new JobStateList();
            jobs.Add(Job(1, "Letter", SignatureResult.Signed));
            jobs.Add(Job(2, "Memo", SignatureResult.None));
            jobs.Add(Job(3, "Report", SignatureResult.None));
            // Moved to object id 43, so the form, which shows only the current user's jobs, must
            // leave it out.
            jobs[2].User_Object_Id = 43;
            jobs.Save();
            AuthenticationContext.Current = ann;
            FormMain form = new FormMain();
            try
            {
                // UpdateDisplayedList and the list field are private, so both are reached by
                // reflection.
                Call(form, "UpdateDisplayedList");
                UltraListView list = (UltraListView)typeof(FormMain).GetField("ultralistJobList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Items are grouped by signature result: the signed letter first, then the
                // unsigned memo.
                Assert.Equal(new[] { "signed", "none" }, list.Items.Select(i => i.Group.Key));
                // A signed job shows an indeterminate check box and dark green text.
                Assert.Equal(CheckState.Indeterminate, list.Items[0].CheckState);
                Assert.Equal(Color.DarkGreen, list.Items[0].Appearance.ForeColor);

                // The list's first child control is cast to a ListView and checked directly, the
                // way a user's clicks would reach it.
                ListView shown = (ListView)list.Controls[0];
                shown.Items[0].Checked = true;
                shown.Items[1].Checked = true;

                // Checking the signed item must be undone, so it stays unchecked and
                // FindCheckedItems returns only the memo.
                Assert.False(shown.Items[0].Checked);
                JobStateList chosen = (JobStateList)Call(form, "FindCheckedItems");
                Assert.Equal("Memo", Assert.Single(chosen).JobName);
            }
            finally
            {
                // The form is held as a logger by BroadcastLogger and by ESignService's private
                // static list. Removing it from both keeps later log writes from other tests away
                // from the disposed form.
                BroadcastLogger.Loggers.Remove(form);
                ((List<ILogger>)typeof(FormMain).Assembly.GetType("BeldaNex.Services.ESignature.ESignService")
                    .GetField("loggers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove(form);
                form.Dispose();
                AuthenticationContext.Current = ESignUser.Empty;
            }
        }

        /// <summary>
        /// Invokes a private parameterless instance method of FormMain and returns its result,
        /// which is null for void methods; a wrong name makes GetMethod return null and the call
        /// throw.
        /// </summary>
        private static object Call(FormMain form, string method)
        {
            return typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }
    }
}

/*
 * Runs whole synchronizations of the signing program against a local job server, started for each
 * test with a fresh copy of its sample data. The tests then check the local job list, the
 * encrypted local files and the server's data folder. The constructor picks a free loopback port,
 * starts the server and redirects the service URL setting to it before Reset points the program at
 * a new local directory; Dispose stops the server. Between Synchronize calls, tests change job
 * states through the saved job list, so a sync sees those changes only after Save.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BeldaNex.Services.ESignature;
using BeldaNex.Utilities.Encryption;
using BeldaNex.Utilities.Logging;
using ESignJobServer;
using Xunit;

namespace BeldaNex.ESignature.Tests
{
    /// <summary>
    /// Each test runs the program's synchronization against the stand-in job server, started on a
    /// free loopback port with a fresh copy of its sample data.
    /// </summary>
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Only this user, object id 42, is synchronized, and that id also names the local download
        /// folder.
        /// </summary>
        private static readonly ESignUser ann = TestSettings.User("Ann Smith", "ann", 42);
        private JobServer server;
        private string data;
        private string local;

        public SyncTests()
        {
            data = Path.Combine(TestFiles.Folder(), "data");
            JobServer.CopySampleData(data);
            // Binding to port 0 lets the system choose a free port; the listener is stopped at
            // once so the server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new JobServer(port, data);
            server.Start();
            // Overwriting the service URL setting sends every service call in the test to the
            // local server.
            BeldaNex.Services.ESignature.Properties.Settings.Default["BeldaNex_Services_ESignature_ESignJobSvc_ESignJobService"] =
                string.Format("http://127.0.0.1:{0}/ESignJobService.asmx", port);
            local = TestSettings.Reset(ann);
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Each sync uses a new manager set up with the test's local directory and the single user,
        /// and disposes it afterwards.
        /// </summary>
        private void Synchronize()
        {
            using (SynchronizationMgr mgr = new SynchronizationMgr())
            {
                mgr.SetStoragePath(local);
                mgr.AddUser(ann);
                mgr.Synchronize();
            }
        }

        /// <summary>
        /// Downloaded files land in a subfolder named after the user's object id.
        /// </summary>
        private string LocalFile(string filename)
        {
            return Path.Combine(local, "42", filename);
        }

        /// <summary>
        /// Decrypts a copy in a new temporary folder, so the local file stays encrypted for later
        /// syncs and assertions; the key is the job id as text.
        /// </summary>
        private static string Decrypted(string path, int jobId)
        {
            string copy = Path.Combine(TestFiles.Folder(), Path.GetFileName(path));
            File.Copy(path, copy);
            Files.Decrypt(copy, jobId.ToString());
            return File.ReadAllText(copy);
        }

        /// <summary>
        /// Loads the saved list, applies the result by job name and saves it for the next sync;
        /// saveRemote asks for the local file to be uploaded.
        /// </summary>
        private static void Record(string jobName, SignatureResult signature, string comments, bool saveRemote)
        {
            JobStateList jobs = JobStateList.Load();
            jobs.UpdateSignature(jobName, new ESignRequestResult("", "ann", signature, ApprovalType.Approved, comments, saveRemote));
            jobs.Save();
        }

        [Fact]
        public void FirstSyncDownloadsEachJobEncryptedWithItsJobId()
        {
            Synchronize();

            JobStateList jobs = JobStateList.Load();
            // The sample data holds three jobs for object id 42, and only the second is a priority
            // job.
            Assert.Equal(new[] { 101, 102, 103 }, jobs.Select(j => j.JobId));
            Assert.Equal(new[] { false, true, false }, jobs.Select(j => j.Priority));
            string contract = LocalFile("Service Contract.docx");
            Assert.True(Files.IsEncrypted(contract));
            // Server document 5101 backs job 101, so its text must equal the decrypted local copy.
            Assert.Equal(File.ReadAllText(Path.Combine(data, "documents", "5101.docx")), Decrypted(contract, 101));
            Assert.True(Files.IsEncrypted(LocalFile("Clinic Memo.doc")));
        }

        [Fact]
        public void SignedJobIsUploadedWithItsApprovalAndLeavesTheList()
        {
            Synchronize();
            JobStateList jobs = JobStateList.Load();
            jobs.UpdateSignatures(new[] { 102 }, SignatureResult.Signed, ApprovalType.ApprovedRevisions);
            jobs.Save();

            Synchronize();

            // A signed job is uploaded, then removed from the list and from the local folder.
            Assert.Equal(new[] { 101, 103 }, JobStateList.Load().Select(j => j.JobId));
            Assert.False(File.Exists(LocalFile("Discharge Letter.doc")));
            // The server stores the upload under signed, named by job id, and its content equals
            // the original because nothing was edited.
            Assert.Equal(File.ReadAllText(Path.Combine(data, "documents", "5102.doc")), File.ReadAllText(Path.Combine(data, "signed", "102.doc")));
            Assert.Contains("job 102 (Discharge Letter) signed by user 42, Approved With Revisions", File.ReadAllText(Path.Combine(data, "log.txt")));
            // The server's own list also shrinks to two jobs.
            Assert.Equal(2, ESignService.GetJobs(42).GetEsignJobListv2.Rows.Count);
        }

        [Fact]
        public void RejectedJobWithCommentsIsSentAndLeavesAndOneWithoutCommentsStays()
        {
            Synchronize();
            Record("Clinic Memo", SignatureResult.Rejected, "Wrong patient name", false);
            // A rejection whose comments are only whitespace is not sent, so job 101 stays and the
            // server log never mentions it.
            Record("Service Contract", SignatureResult.Rejected, " ", false);

            Synchronize();

            Assert.Equal(new[] { 101, 102 }, JobStateList.Load().Select(j => j.JobId));
            Assert.Contains("job 103 (Clinic Memo) rejected: Wrong patient name", File.ReadAllText(Path.Combine(data, "log.txt")));
            Assert.DoesNotContain("job 101", File.ReadAllText(Path.Combine(data, "log.txt")));
        }

        [Fact]
        public void SkippedJobWithRemoteSaveUploadsItsEditsAndTheNextSyncReplacesTheLocalFile()
        {
            Synchronize();
            string contract = LocalFile("Service Contract.docx");
            Files.Decrypt(contract, "101");
            File.AppendAllText(contract, "Renewal by written notice.\n");
            string edited = File.ReadAllText(contract);
            Files.Encrypt(contract, "101");
            Record("Service Contract", SignatureResult.Skipped, "", true);

            Synchronize();

            // The upload becomes server document 5203, but the local job still points at 5101
            // until the next sync.
            Assert.Equal(edited, File.ReadAllText(Path.Combine(data, "documents", "5203.docx")));
            Assert.Equal(5101, JobStateList.Load()[0].XrefFileId);

            // The second sync finds the newer document, replaces the local file with it and resets
            // the signature to None.
            Synchronize();

            JobState replaced = JobStateList.Load()[0];
            Assert.Equal(5203, replaced.XrefFileId);
            Assert.Equal(SignatureResult.None, replaced.Signature);
            Assert.Equal(edited, Decrypted(contract, 101));
        }

        [Fact]
        public void FailedUploadLeavesTheFileEncrypted()
        {
            Synchronize();
            Record("Discharge Letter", SignatureResult.Signed, "", false);
            string jobs = Path.Combine(data, "jobs.txt");
            // Marking job 102 as signed on the server beforehand makes this sync's upload fail.
            File.WriteAllText(jobs, File.ReadAllText(jobs).Replace("42\tpending\t102", "42\tsigned\t102"));

            Synchronize();

            // After the failed upload the local file must still be encrypted.
            Assert.True(Files.IsEncrypted(LocalFile("Discharge Letter.doc")));
        }

        [Fact]
        public void AuthenticateAnswersWhetherThePasswordMatches()
        {
            // Only the matching password authenticates; an unknown user with an empty password is
            // refused.
            Assert.True(ESignService.Authenticate("ann", "ann-pass"));
            Assert.False(ESignService.Authenticate("ann", "bob-pass"));
            Assert.False(ESignService.Authenticate("nobody", ""));
        }

        [Fact]
        public void FailingServiceCallIsReportedAndTheSyncEndsWithoutChanges()
        {
            Synchronize();
            // A byte snapshot of the list file proves that the failing sync writes nothing.
            byte[] before = File.ReadAllBytes(Path.Combine(local, "doclist.xml"));
            RecordingLogger logger = new RecordingLogger();
            BroadcastLogger.Add(logger);
            // With the server stopped, every service call in the next sync fails.
            server.Stop();

            try
            {
                Synchronize();
            }
            finally
            {
                // The logger is removed even if the sync throws, because BroadcastLogger is shared
                // by all tests.
                BroadcastLogger.Loggers.Remove(logger);
            }

            // Two entries are logged, and the second is the general synchronization error.
            Assert.Equal(2, logger.Lines.Count);
            Assert.StartsWith("Error: There was an error synchronizing data with the server", logger.Lines[1]);
            Assert.Equal(before, File.ReadAllBytes(Path.Combine(local, "doclist.xml")));
        }
    }
}

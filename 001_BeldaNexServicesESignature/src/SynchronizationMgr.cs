/*
 * Pulls pending signing jobs for a set of users from ESignService, keeps them as a saved job-state
 * list, and keeps one encrypted local file per job in a per-user folder under the storage path.
 * Callers add users and set the storage path before calling Synchronize. Synchronize first merges
 * the server's jobs into the stored list, then walks the merged list to download missing files or
 * send signed, rejected and skipped results back. The second step works only on the list the first
 * one left in currentJobStates. Each step catches its own exceptions and broadcasts them instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.VisualBasic.FileIO;

using BeldaNex.Utilities.Logging;
using BeldaNex.Utilities.Encryption;

namespace BeldaNex.Services.ESignature
{
    class SynchronizationMgr:IDisposable
    {
        /// <summary>
        /// Filled with the job name when a change on the server replaces a job's local file.
        /// </summary>
        string replace_message = "An updated version of job {0} has been discovered. Please check for any changes.";
        private ESignUserList userList = new ESignUserList();
        
        /// <summary>
        /// Null until SynchronizeLists succeeds once. A later failure leaves the previous merged
        /// list here for the document pass.
        /// </summary>
        private JobStateList currentJobStates = null;

        private string localStorage = "";

        public SynchronizationMgr( ){ }

        /// <summary>
        /// A missing directory throws ArgumentNullException and keeps the previous path. If this is
        /// never called, the path stays empty and the per-user folders resolve relative to the
        /// working directory.
        /// </summary>
        public void SetStoragePath(string localStorage)
        {
            if (Directory.Exists(localStorage))
            {
                this.localStorage = localStorage;
            }
            else
            {
                throw new ArgumentNullException("localStorage", "directory does not exist");
            }
        }

        public void AddUser(ESignUser user)
        {
            // Users already in the list, as judged by its Contains, are skipped, so adding a user
            // twice fetches that user's jobs once.
            if (!userList.Contains(user)) userList.Add(user);
        }

        public void AddUsers(ESignUserList users)
        {
            foreach (ESignUser user in users)
                AddUser(user);
        }

        public void Synchronize()
        {
            // Order matters: the lists step sets currentJobStates, which the documents step reads.
            SynchronizeLists();
            SynchronizeDocuments();
        }

        private void SynchronizeLists()
        {
            //load the current
            JobStateList current =  JobStateList.Load();
            
            //load the new list
            JobStateList newJobs;

            try
            {
                newJobs = SyncUsers(this.userList);

                currentJobStates = MergeLists(current, newJobs);

                currentJobStates.Save();
            }
            catch (Exception ex)
            {
                BroadcastLogger.Broadcast(ex, EntryType.Error);
            }
        }

        private void SynchronizeDocuments()
        {
            System.Collections.Generic.List<JobState> deleteJobs = new System.Collections.Generic.List<JobState>();

            if (currentJobStates != null)
            {
                try
                {
                    foreach (JobState jState in currentJobStates)
                    {
                        ESignUser user = userList.FindByObjectId(jState.User_Object_Id);

                        //check for presense of file
                        string user_path = this.FindUserStorage(user.ObjectId);

                        // Null when the job's file name would resolve outside the user's folder;
                        // such a job is skipped on this pass.
                        string full_path = CombineWithinFolder(user_path, jState.Filename);

                        if (full_path == null)
                        {
                            continue;
                        }

                        // No local file means the job has not been downloaded yet. The bytes are
                        // fetched, written and encrypted in place with the job id as the key. An
                        // empty result writes nothing, so the download is tried again on the next
                        // pass.
                        if (!File.Exists(full_path))
                        {
                            byte[] bits = ESignService.GetJob(jState.User_Object_Id, jState.XrefFileId);
                            if (bits.Length > 0)
                            {
                                File.WriteAllBytes(full_path, bits);
                                if (File.Exists(full_path))
                                {
                                    Files.Encrypt(full_path, jState.JobId.ToString());
                                }
                            }
                        }
                        else
                        {
                            // When the file is already present, the job's signature result decides
                            // the action. Any other result leaves both the job and the file
                            // untouched.
                            switch (jState.Signature)
                            {
                                case SignatureResult.Signed:
                                    {
                                        //decypt file
                                        Files.Decrypt(full_path, jState.JobId.ToString());

                                        //open file and read contents into memory
                                        byte[] bits = File.ReadAllBytes(full_path);

                                        // Encrypted again at once, so a failed upload or the
                                        // recycled file leaves no plaintext behind.
                                        Files.Encrypt(full_path, jState.JobId.ToString());

                                        //do the post on a document

                                        //load values
                                        int jobId = jState.JobId;
                                        string approval = GetApprovalText(jState.Approval);

                                        //make post
                                        ESignService.UploadJob(user.ObjectId, jobId, approval, bits);

                                        //clear the uploaded file
                                        RecycleFile(jState);

                                        // The job is marked for removal only after the upload and
                                        // the recycle succeed. An exception before this point
                                        // leaves it listed for the next pass.
                                        deleteJobs.Add(jState);
                                    }
                                    break;
                                // The local file is recycled before the rejection is sent. With
                                // blank comments nothing is sent and the job stays listed without
                                // its file, so the next pass takes the download branch for it.
                                case SignatureResult.Rejected:
                                    {
                                        //cleanup stored file
                                        RecycleFile(jState);

                                        //do the reject
                                        if (jState.RejectionComments.Trim().Length > 0)
                                        {
                                            ESignService.RejectJob(jState.JobId, jState.RejectionComments);
                                            deleteJobs.Add(jState);
                                        }
                                    }
                                    break;
                                // The job is never marked for removal here, so each pass uploads
                                // the edits again while it stays Skipped with SaveRemote set.
                                case SignatureResult.Skipped:
                                    {
                                        if (jState.SaveRemote)
                                        {
                                            //decypt file
                                            Files.Decrypt(full_path, jState.JobId.ToString());

                                            //open file and read contents into memory
                                            byte[] bits = File.ReadAllBytes(full_path);

                                            //re-encrypt the file before the post, so a failed one
                                            //leaves it encrypted
                                            Files.Encrypt(full_path, jState.JobId.ToString());

                                            //do the post on a document
                                            ESignService.UploadJobEdits(user.ObjectId, jState.JobId, bits);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BroadcastLogger.Broadcast(ex, EntryType.Error);
                }

                try
                {
                    //cleanup the list
                    foreach (JobState jState in deleteJobs)
                    {
                        currentJobStates.Remove(jState);
                    }

                    // Any exception stops the pass. Jobs already sent are still removed and
                    // saved, so they are not sent again on the next sync.
                    currentJobStates.Save();
                }
                catch (Exception ex)
                {
                    BroadcastLogger.Broadcast(ex, EntryType.Error);
                }

            }
            else
            {
                // Reached only when SynchronizeLists has never produced a list; in that case no
                // downloads or uploads happen.
                string message = "There was an error synchronizing data with the server. No updates have been made.";
                BroadcastLogger.Broadcast(message, EntryType.Error);
            }
        }
        #region SyncUsers
        /// <summary>
        /// Fetches each user's pending jobs from the server and joins them into one list. A failing
        /// call for any user throws, so no list is merged and no documents are synchronized.
        /// </summary>
        private JobStateList SyncUsers(ESignUserList users)
        {
            // Each user's jobs are read into a separate list tagged with that user's object id.
            // The lists are then joined into one, in user order.
            List<JobStateList> output = new List<JobStateList>();
            JobStateList stateList = new JobStateList();

            foreach (ESignUser user in users)
            {
                ESignJobSvc.JobsList jobs = ESignService.GetJobs(user.ObjectId);
                JobStateList newList = JobListReader.Read(user.ObjectId, jobs);
                output.Add(newList);
            }

            stateList.AddListRange(output.ToArray());

            return stateList;
        }
        #endregion

        /// <summary>
        /// Adds server jobs missing from the stored list, and replaces a stored job when the server
        /// reports a different XrefFileId. The stored list is changed in place and returned. Jobs
        /// absent from the server list are kept. A job whose file id is unchanged keeps its local
        /// state, such as a signature result not yet sent.
        /// </summary>
        private JobStateList MergeLists(JobStateList oldList, JobStateList newList)
        {
            bool j = false;

            foreach(JobState state in newList)
            {
                if (!oldList.Contains(state))
                {
                    oldList.Add(state);
                }else
                {
                    int job_index = oldList.FindJobIndex(state.JobId);
                    
                    // Contains and FindJobIndex may match differently, so an index of -1 leaves
                    // the entry as it is.
                    if (job_index != -1)
                    {
                        j =Convert.ToBoolean(oldList[job_index].XrefFileId != state.XrefFileId);
                        if( j )
                        {
                                // The old file is removed before the swap, because its name comes
                                // from the old state. The document pass then downloads the new
                                // version when no file sits at the new state's name.
                                RecycleFile(oldList[job_index], true);
                                oldList[job_index] = state;
                        }
                    }                    
                }
            }           

            return oldList;
        }

        /// <summary>
        /// For example, storage path D:\jobs and object id 42 give D:\jobs\42, which is created if
        /// missing.
        /// </summary>
        private string FindUserStorage(int user_object_id)
        {
            string output = Path.Combine(localStorage, user_object_id.ToString());
            
            if (!Directory.Exists(output))
            {
                Directory.CreateDirectory(output);
            }

            return output;
        }

        /// <summary>
        /// The default branch returns "Approved" for plain approval and for any value not listed.
        /// </summary>
        private string GetApprovalText(ApprovalType t)
        {
            string approvalText = "Approved";

            switch (t)
            {
                case ApprovalType.ApprovedCorrections:
                    approvalText = "Approved With Corrections";
                    break;
                case ApprovalType.ApprovedReservations:
                    approvalText = "Approved With Reservations";
                    break;
                case ApprovalType.ApprovedRevisions:
                    approvalText = "Approved With Revisions";
                    break;
                default:
                    approvalText = "Approved";
                    break;
            }

             return approvalText;
        }

        /// <summary>
        /// This method removes files from the local store whether they are signed, etc.
        /// </summary>
        /// <param name="jState">job state</param>
        private void RecycleFile(JobState jState)
        {
            RecycleFile(jState, false);
        }

        /// <summary>
        /// This method removes files from the local store whether they are signed, etc.
        /// </summary>
        private void RecycleFile(JobState jState, bool isReplacement)
        {
            //locate the user id folder
            string user_disk = FindUserStorage(jState.User_Object_Id);

            //locate the job file
            string action_path = CombineWithinFolder(user_disk, jState.Filename);

            if (action_path != null && File.Exists(action_path))
            {
                // Sends the file to the Recycle Bin instead of deleting it outright. With
                // OnlyErrorDialogs, a failure may show an error dialog.
                FileSystem.DeleteFile(action_path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);

                // The notice goes out only when a file was actually removed, so replacing a job
                // that was never downloaded logs nothing.
                if (isReplacement)
                {
                    BroadcastLogger.Broadcast(String.Format(replace_message, jState.JobName), EntryType.Information);
                }
            }
        }

        /// <summary>
        /// Returns the full path only when it stays inside folder, and null otherwise, comparing
        /// without regard to case. For example, folder C:\store\12 with ..\13\a.pdf resolves to
        /// C:\store\13\a.pdf, which lacks the prefix C:\store\12\, so the result is null. The added
        /// trailing separator keeps a sibling such as C:\store\123 from passing as inside
        /// C:\store\12.
        /// </summary>
        private static string CombineWithinFolder(string folder, string filename)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(folder, filename));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        /// <summary>
        /// Releases nothing; the job list is saved only inside Synchronize.
        /// </summary>
        public void Dispose()
        {
           
        }
    }
}

/*
 * A list of job states that merges per-user lists without duplicates, applies signature and
 * approval outcomes by job id or by name ignoring case, and persists itself to disk. Save
 * serializes the whole list to XML under the SettingsMgr local directory, then encrypts the file
 * in place. Load decrypts the file, deserializes it, and re-encrypts it in a finally block, so the
 * file ends encrypted even when deserialization throws. The lookups are linear scans that return
 * the first match or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using BeldaNex.Utilities.Encryption;


namespace BeldaNex.Services.ESignature
{
    public class JobStateList:List<JobState>
    {
        /// <summary>
        /// File name under SettingsMgr.LocalDirectory, shared by Save and Load.
        /// </summary>
        const string filename = "doclist.xml";
        /// <summary>
        /// Passed to both Files.Encrypt and Files.Decrypt, so a file written by Save can be read
        /// back by Load.
        /// </summary>
        const string ENC_KEY = "ENCRYPTION_KEY_PLACEHOLDER";


        /// <summary>
        /// Skips null or empty lists and any state whose JobId is already present; merging lists
        /// holding ids [1,2] and [2,3] into an empty list yields 1, 2, 3.
        /// </summary>
        public void AddListRange(JobStateList[] range)
        {
            foreach (JobStateList stateList in range)
            {
                if (stateList != null && stateList.Count > 0)
                {
                    foreach (JobState state in stateList)
                    {
                        if (!this.Contains(state))
                        {
                            this.Add(state);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the result's signature, approval, rejection comments and remote-save flag onto
        /// the first job whose name matches. When no job matches, it returns a new detached
        /// JobState and leaves the list unchanged.
        /// </summary>
        public JobState UpdateSignature(string jobName, ESignRequestResult result)
        {
            int i = FindIndexByName(jobName);
            if (i >= 0)
            {
                this[i].Signature = result.Signature;
                this[i].Approval = result.Approval;
                this[i].RejectionComments = result.RejectionComments;
                this[i].SaveRemote = result.SaveRemote;
                return this[i];
            }
            else return new JobState();
        }

        /// <summary>
        /// Ids not found in the list are skipped without error.
        /// </summary>
        public void UpdateSignatures(int[] jobIds, SignatureResult signature, ApprovalType approval)
        {
            foreach (int item in jobIds)
            {
                int id = FindJobIndex(item);
                if (id >= 0)
                {
                    this[id].Signature = signature;
                    this[id].Approval = approval;
                }
            }
         }
      
        /// <summary>
        /// Replaces the whole entry at the first matching id; when the id is absent, nothing is
        /// added.
        /// </summary>
        public void UpdateJobState(int job_object_id, JobState jState)
        {
            int i = FindJobIndex(job_object_id);

            if ( i >= 0)
            {
                this[i] = jState;
            }
        }

        /// <summary>
        /// Returns positions rather than states, so they stay valid only until the list is next
        /// changed.
        /// </summary>
        public int[] FindUserIndices(int user_object_id)
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].User_Object_Id == user_object_id)
                {
                    indices.Add(i);
                }
            }
            return indices.ToArray();
        }


        public int FindJobIndex(int jobId)
        {
            int index = -1;

            for (int i = 0; i < Count; i++)
            {
                if (this[i].JobId == jobId)
                {
                    index = i;

                    break;
                }
            }

            return index;
        }

        public int FindIndexByName(string jobName)
        {
            int index = -1;

            for (int i = 0; i < Count; i++)
            {
                // Both names are lower-cased before comparing, so "Letter" matches "LETTER".
                if (this[i].JobName.ToLower() == jobName.ToLower())
                {
                    index = i;

                    break;
                }
            }

            return index;
        }

        public void Save()
        {
            string dir = "";
            string fullPath = "";
            // Settings are read only for the directory path, and the manager is disposed before
            // any file work starts.
            using (SettingsMgr mgr = SettingsMgr.Load())
            {
                dir = mgr.LocalDirectory;
                fullPath = Path.Combine(dir, filename);
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XmlSerializer xmlSer = new XmlSerializer(typeof(JobStateList));
            // FileMode.Create truncates an existing file, so no leftover XML from a longer earlier
            // list remains after the new content.
            using (FileStream writer = new FileStream(fullPath, FileMode.Create))
            {
                using (XmlTextWriter xWriter = new XmlTextWriter(writer, new System.Text.UTF8Encoding()))
                {
                    xmlSer.Serialize(xWriter, this);
                }
            }
            // Encryption runs only after the writers are closed and the XML is fully on disk.
            if (File.Exists(fullPath))
            {
                Files.Encrypt(fullPath, ENC_KEY);
            }
        }

        public static JobStateList Load()
        {
            JobStateList states = new JobStateList();
            string dir = "";
            string fullPath = "";
            using (SettingsMgr mgr = SettingsMgr.Load())
            {
                dir = mgr.LocalDirectory;
                fullPath = Path.Combine(dir, filename);
            }
            if (File.Exists(fullPath))
            {
                // The file is decrypted on disk in place, so it stays plain XML until the finally
                // block re-encrypts it.
                Files.Decrypt(fullPath, ENC_KEY);

                XmlSerializer xmlSer = new XmlSerializer(typeof(JobStateList));
                try
                {
                    using (FileStream reader = File.OpenRead(fullPath))
                    {
                        states = (JobStateList)xmlSer.Deserialize(reader);
                    }
                }
                finally
                {
                    Files.Encrypt(fullPath, ENC_KEY);
                }
            }
            // Returns an empty list when no saved file exists.
            return states;
        }
    }
}

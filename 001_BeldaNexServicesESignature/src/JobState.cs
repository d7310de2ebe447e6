/*
 * A serializable record of one e-sign job, filled either by the job-list reader or from a file
 * path, plus signature outcome fields that JobStateList updates; two states are equal when their
 * job ids match.
 */
using System;

namespace BeldaNex.Services.ESignature
{
    [Serializable]
    public class JobState
    {
        public int JobId;
        public string JobName;
        public string Filename;
        public bool Priority;
        public string SystemStatus;
        public float Length;
        public string Reference;
        public string Department;
        public string UserFirst;
        public string UserLast;
        public DateTime Created;
        public string JobNameStatus;
        //Xref
        public int XrefId;
        public int XrefFileId;
        public int XrefFormatId;
        public DateTime XrefCreated;


        //ESignature

        public string RejectionComments;
        public bool SaveRemote;
        public int User_Object_Id;
        /// <summary>
        /// A new state starts with no signature and with approval Approved until a signature result
        /// overwrites them.
        /// </summary>
        public SignatureResult Signature = SignatureResult.None;
        public ApprovalType Approval = ApprovalType.Approved;
        public override string ToString()
        {
            return this.JobName;
        }

        /// <summary>
        /// A job state for a document in the jobs folder: its name without extension and its file
        /// name.
        /// </summary>
        public static JobState Create(string path)
        {
            // Only the two name fields are set and JobId stays 0, so all states made this way
            // compare equal under Equals.
            JobState state = new JobState();
            state.JobName = System.IO.Path.GetFileNameWithoutExtension(path);
            state.Filename = System.IO.Path.GetFileName(path);
            return state;
        }

        /// <summary>
        /// Equality rests on JobId alone; List.Contains in JobStateList.AddListRange uses this to
        /// drop duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this)) { return true; }
 
            return IsEqual((JobState)obj, this);
        }

        private bool IsEqual(JobState j1, JobState j2)
        {
            if (j1.JobId == j2.JobId)
            {
                return true;
            }
            return false;
        }

    }
}

/*
 * Runs on a job document after the user has acted on it. Execute finds the job state by file name.
 * For a state marked Signed, SignAndProtect builds a signature line from the job name, the
 * approval wording, the signer and the current time, writes it at the end or into a bookmark as
 * settings decide, and re-protects the document. The file is then encrypted with the job id as
 * password, and the shared state list is saved when a failed signature is reset.
 */
using System;
using System.IO;
using BeldaNex.Utilities.WordManagement;
using BeldaNex.Patterns.Command;
using BeldaNex.Utilities.Encryption;
using BeldaNex.Utilities.Logging;
namespace BeldaNex.Services.ESignature
{
    public class DocumentCleanup : IParameterizedCommand
    {
        /// <summary>
        /// The two leading line breaks separate an end-of-document signature from the text before
        /// it. The bookmark form has none, and WriteToBookmark compares its first six characters to
        /// detect an existing signature.
        /// </summary>
        private const string SIGN_FORMAT = "\n\nThis document ({0}) was {1} by {2} on {3}.";
        private const string BOOK_FORMAT = "This document ({0}) was {1} by {2} on {3}.";

        private SignatureLocations sigLocation = SignatureLocations.end;
        private JobStateList sList = null;
        private string sigBookmark = "";

        /// <summary>
        /// The list is kept by reference so that Execute's lookups and Save act on the caller's
        /// list. The signature location is read from settings once here, so later settings changes
        /// don't reach this instance.
        /// </summary>
        public DocumentCleanup(ref JobStateList jobStates)
        {
            sList = jobStates;

            using (SettingsMgr settings = SettingsMgr.Load())
            {
                sigLocation = settings.SignatureLocation;
            }
        }

        /// <summary>
        /// The job id string is the password for both Unprotect and Protect. Protect runs even when
        /// writing failed, and the result is true only when the signature was written and
        /// protection succeeded.
        /// </summary>
        public bool SignAndProtect(string filepath, JobState jState, ESignUser signer)
        {
            bool result = false;
            bool written = false;
            int job_id = jState.JobId;

            //Create the signature string
            string sigstring = CreateSignature(jState, signer);

            //Load the document with a word manager
            using (WordManager manager = new WordManager(filepath))
            {
                //Unprotect the document
                if (manager.IsProtected)
                {
                    manager.Unprotect(job_id.ToString());
                }

                //Write the signature
                if (sigLocation == SignatureLocations.bookmark)
                {
                    written = WriteToBookmark(sigstring, manager);
                }
                else
                {
                    written = manager.InsertText(sigstring);
                }

                //Protect the document
                result = manager.Protect(job_id.ToString());
            }

            return (written && result);
        }

        public bool EncryptFile(string filepath, JobState jState)
        {
            bool result = false;
            string pass = jState.JobId.ToString();

            result = Files.Encrypt(filepath, pass);
            return result;
        }

        /// <summary>
        /// Example: job name Discharge, approval ApprovedRevisions and signer name N give "This
        /// document (Discharge) was approved (with revisions) by N on " followed by the local time
        /// in the current culture's default format. The text starts with two line breaks when
        /// signing at the end.
        /// </summary>
        private string CreateSignature(JobState jState, ESignUser signer)
        {
            string sigCondition = CreateSignatureString(jState.Approval);
            string time = DateTime.Now.ToString();
            string job_type = jState.JobName;
            string sigName = signer.Name;
            string format = SIGN_FORMAT;

            if (sigLocation == SignatureLocations.bookmark)
            {
                format =  BOOK_FORMAT;
            }

            return string.Format(format, job_type, sigCondition, sigName, time);
        }

        private string CreateSignatureString(ApprovalType approval)
        {
            string sigCondition = "approved";

            switch (approval)
            {
                case ApprovalType.ApprovedCorrections:
                    sigCondition = "approved (with corrections)";
                    break;
                case ApprovalType.ApprovedReservations:
                    sigCondition = "approved (with reservations)";
                    break;
                case ApprovalType.ApprovedRevisions:
                    sigCondition = "approved (with revisions)";
                    break;
                // Covers Approved and any other value.
                default:
                    sigCondition = "approved";
                    break;
            }

            return sigCondition;
        }

        /// <summary>
        /// Writes into the first bookmark unless it already holds a signature, and otherwise into
        /// the second. Returns false when neither bookmark exists, or when the first is signed or
        /// absent and the second is absent. Example: if the first bookmark's text begins with the
        /// same six characters as BOOK_FORMAT, isSigned is true and the signature goes to the
        /// second bookmark.
        /// </summary>
        private bool WriteToBookmark(string signature, WordManager manager)
        {
            BookmarkDetails bookmarkOne = manager.GetBookmark("ESignature1");
            BookmarkDetails bookmarkTwo = manager.GetBookmark("ESignature2");

            if (!bookmarkOne.Exists && !bookmarkTwo.Exists)
            {
                BroadcastLogger.Broadcast(string.Format("Neither bookmark ({0}, {1}) is found.", "ESignature1", "ESignature2"));
                return false;
            }

            //Verify that a signature doesn't already exist...
            bool isSigned = false;

            if (bookmarkOne.Exists)
            {
                if (bookmarkOne.InitialLength > 0)
                {
                    // Guards Substring, which would throw on text shorter than six characters.
                    if (bookmarkOne.Text.Length >= 6)
                    {
                        if (bookmarkOne.Text.Substring(0, 6) == BOOK_FORMAT.Substring(0, 6))
                        {
                            isSigned = true;
                        }
                    }
                }
                else
                {
                    // When InitialLength is zero, the six characters come from GetContent instead
                    // of Text.
                    if (bookmarkOne.GetContent(6) == BOOK_FORMAT.Substring(0, 6))
                    {
                        isSigned = true;
                    }
                }
            }

            //Only sign if the signature does not exist...
            bool written = false;
            if (bookmarkOne.Exists && !isSigned)
            {
                written = manager.InsertText(signature, "ESignature1");
            }
            else if (!bookmarkTwo.Exists)
            {
                BroadcastLogger.Broadcast("Second bookmark is not found.");
            }
            else
            {
                written = manager.InsertText(signature, "ESignature2");
            }

            return written;
        }

        /// <summary>
        /// parameters[1] must be the document path; the job state is found by the file name without
        /// its extension. The file is encrypted whether the job was signed or skipped and whether
        /// signing failed.
        /// </summary>
        public void Execute(params object[] parameters)
        {
            object sender = parameters[0];
            string path = (string)parameters[1];
            string filename = Path.GetFileName(path);
            string filename_non_ext = Path.GetFileNameWithoutExtension(path);
            int index = sList.FindIndexByName(filename_non_ext);
            JobState jstate = sList[index];

            if (jstate != null)
            {
                // A document that could not be signed is not left marked as signed, so it is not
                // uploaded as signed.
                if (jstate.Signature == SignatureResult.Signed &&
                    !SignAndProtect(path, jstate, AuthenticationContext.Current))
                {
                    jstate.Signature = SignatureResult.None;
                    sList.Save();
                }

                EncryptFile(path, jstate);
            }
        }

        public void Undo()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}

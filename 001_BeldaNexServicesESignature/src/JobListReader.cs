/*
 * Converts each row of the e-sign job service's job-list table into a JobState and collects them
 * in a JobStateList. Columns are read by fixed ordinal positions declared as constants, and small
 * typed helpers parse each cell's trimmed text or return a sentinel when the cell is null. A row
 * whose parsing throws is logged as a minor entry and skipped, so one bad row does not stop the
 * rest. Each job's file name is its job name plus an extension chosen from its cross-reference
 * format id.
 */
using System;
using System.Data;
using BeldaNex.Utilities.Logging;

namespace BeldaNex.Services.ESignature
{
    class JobListReader
    {
        /// <summary>
        /// Zero-based column ordinals into each job-list row; ordinals 2 and 8 are not read.
        /// </summary>
        private const int job_id = 0;
        private const int job_name = 1;
        private const int job_priority = 3;
        private const int job_priority_setter = 4;
        private const int Status = 5;
        private const int Length = 6;
        private const int Reference = 7;
        private const int Department = 9;
        private const int st_user_first_name = 10;
        private const int st_user_last_name = 11;
        private const int Date_Created = 12;
        private const int status_job_name = 13;

        //XREF


        private const int jfid_xref_id = 14;
        /// <summary>
        /// Cross-reference columns continue from ordinal 14 above; ordinals 15 and 18 through 28
        /// are not read.
        /// </summary>
        private const int jfid_xref_file_id = 16;
        private const int jfid_xref_format_id = 17;
        private const int jfid_xref_create_date = 29;
   


        /// <summary>
        /// Builds one JobState per table row and stamps each with the caller's user_object_id,
        /// which JobStateList.FindUserIndices later matches on.
        /// </summary>
        public static JobStateList Read(int user_object_id, ESignJobSvc.JobsList jList)
        {
            JobStateList existing = new JobStateList();
            ESignJobSvc.JobsList.GetEsignJobListv2DataTable table = jList.GetEsignJobListv2;
            foreach(DataRow dr in table.Rows)
            {
                try
                {
                    JobState newJob = new JobState();
                    newJob.User_Object_Id = user_object_id;
                    newJob.JobId = FindInt(dr, job_id);
                    
                    newJob.JobName = FindString(dr, job_name);
                    int flag = FindInt(dr, job_priority);
                    string setter = FindString(dr, job_priority_setter);
                    // Priority is set when the priority value is below 3 or the setter is "U":
                    // flag 2 with setter "S" gives true, flag 5 with "S" keeps the default false.
                    // A null priority cell yields -1 and so also counts as priority.
                    if (flag < 3 || setter == "U")
                    {
                        newJob.Priority = true;
                    }
                    newJob.JobNameStatus = FindString(dr, status_job_name);
                    newJob.Reference = FindString(dr, Reference);
                    newJob.SystemStatus = FindString(dr, Status);
                    newJob.Length = FindFloat(dr, Length);
                    newJob.Department = FindString(dr, Department);
                    newJob.UserFirst = FindString(dr, st_user_first_name);
                    newJob.UserLast = FindString(dr, st_user_last_name);
                    newJob.Created = FindDate(dr, Date_Created);
                    newJob.XrefCreated = FindDate(dr, jfid_xref_create_date);

                    newJob.XrefFileId = FindInt(dr, jfid_xref_file_id);
                    newJob.XrefFormatId = FindInt(dr, jfid_xref_format_id);
                    newJob.XrefId = FindInt(dr, jfid_xref_id);

                    // The extension depends only on the format id, e.g. job "Letter" with format
                    // 459 gets Filename "Letter.doc".
                    string extension = GetExtension(newJob.XrefFormatId);

                    newJob.Filename = newJob.JobName + extension;
                    existing.Add(newJob);
                }
                catch (Exception e)
                {
                    // Any parse failure in the row lands here; the row is logged as minor and left
                    // out, so the result can hold fewer jobs than the table has rows.
                    BroadcastLogger.Broadcast(e, EntryType.Minor);
                    continue;
                }
            }

            return existing;
        }

        /// <summary>
        /// Returns -1 for a null cell; otherwise float.Parse reads the trimmed text and throws on
        /// non-numeric text, which Read catches.
        /// </summary>
        private static float FindFloat(DataRow dr, int index)
        {
            float mValue = -1;
            if (dr[index] != null)
            {
                mValue = float.Parse(dr[index].ToString().Trim());
            }
            return mValue;
        }

        /// <summary>
        /// Same pattern as FindFloat: -1 for a null cell, int.Parse on the trimmed text otherwise.
        /// </summary>
        private static int FindInt(DataRow dr, int index)
        {
            int iValue = -1;
            if (dr[index] != null)
            {
                 iValue = int.Parse(dr[index].ToString().Trim());
            }
            return iValue;
        }

        /// <summary>
        /// DateTime.MinValue stands for a null cell; otherwise the trimmed text goes through
        /// DateTime.Parse.
        /// </summary>
        private static DateTime FindDate(DataRow dr, int index)
        {
            DateTime dValue = DateTime.MinValue;
            if (dr[index] != null)
            {
                dValue = DateTime.Parse(dr[index].ToString().Trim());
            }
            return dValue;
        }

        /// <summary>
        /// A null cell gives an empty string rather than null, so callers can use the value without
        /// a null check.
        /// </summary>
        private static string FindString(DataRow dr, int index)
        {
            string sValue = "";
            if (dr[index] != null)
            {
                sValue = dr[index].ToString().Trim();
            }
            return sValue;
        }

        /// <summary>
        /// Maps a format id to a file extension; unlisted ids fall back to ".doc", the same result
        /// as id 459.
        /// </summary>
        private static string GetExtension(int formatId)
        {
            string extension = string.Empty;

            switch (formatId)
            {
                case 246:
                    extension = ".rtf";
                    break;
                case 459:
                    extension = ".doc";
                    break;
                case 1002:
                    extension = ".dot";
                    break;
                case 480:
                    extension = ".txt";
                    break;
                case 31766704:
                    extension = ".docx";
                    break;
                case 38106322:
                    extension = ".dotx";
                    break;
                default:
                    extension = ".doc";
                    break;
            }
            return extension;        
        }
    }
}

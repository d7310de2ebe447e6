/*
 * Routes every job-service operation through one generic helper that creates a fresh proxy for
 * each call and disposes it when the call ends. On any exception the helper writes it to every
 * attached logger and rethrows it. The void operations pass a lambda that returns true so they can
 * share that helper. Loggers sit in one static list shared by all callers, so AttachLogger must
 * run before the calls whose failures should be logged.
 */
using System;
using System.Collections.Generic;
using BeldaNex.Utilities.Logging;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Calls the job web service. A call that fails is written to the attached loggers and thrown
    /// on, so that the caller stops.
    /// </summary>
    internal static class ESignService
    {
        /// <summary>
        /// Shared by every call; loggers are only ever added here, never removed.
        /// </summary>
        private static List<ILogger> loggers = new List<ILogger>();

        public static void AttachLogger(ILogger logger)
        {
            // Null and an already attached logger are ignored, so attaching the same logger twice
            // does not write each error twice.
            if (logger != null && !loggers.Contains(logger))
                loggers.Add(logger);
        }

        public static ESignJobSvc.JobsList GetJobs(int userObjectId)
        {
            return Call(service => service.GetJobs(userObjectId));
        }

        /// <summary>
        /// Gives an empty array when the service sends no document.
        /// </summary>
        public static byte[] GetJob(int userObjectId, int xrefFileId)
        {
            return Call(service => service.GetJob(userObjectId, xrefFileId)) ?? new byte[0];
        }

        public static void UploadJob(int userObjectId, int jobId, string approval, byte[] bits)
        {
            Call(service => { service.UploadJob(userObjectId, jobId, approval, bits); return true; });
        }

        public static void RejectJob(int jobId, string comments)
        {
            Call(service => { service.RejectJob(jobId, comments); return true; });
        }

        public static void UploadJobEdits(int userObjectId, int jobId, byte[] bits)
        {
            Call(service => { service.UploadJobEdits(userObjectId, jobId, bits); return true; });
        }

        public static bool Authenticate(string userId, string password)
        {
            return Call(service => service.Authenticate(userId, password));
        }

        /// <summary>
        /// T is whatever the proxy method returns; the using block disposes the proxy whether the
        /// call returns or throws.
        /// </summary>
        private static T Call<T>(Func<ESignJobSvc.ESignJobService, T> call)
        {
            try
            {
                using (ESignJobSvc.ESignJobService service = new ESignJobSvc.ESignJobService())
                {
                    return call(service);
                }
            }
            catch (Exception e)
            {
                // With no loggers attached, the exception is simply rethrown.
                foreach (ILogger logger in loggers)
                    logger.Write(e, EntryType.Error);
                // A bare throw keeps the original stack trace, and the caller still receives the
                // exception after it has been logged.
                throw;
            }
        }
    }
}

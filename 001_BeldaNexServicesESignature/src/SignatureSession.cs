/*
 * Holds the process-wide user id from the first successful signing, which FormSign uses to prefill
 * its user id box. SetId and Reset write the id under a shared lock.
 */
namespace BeldaNex.Services.ESignature
{
    internal class SignatureSession
    {
        static string userId = "";
        static readonly object sync = new object();

        public static string UserId
        {
            get { return SignatureSession.userId; }
        }

        public static void SetId(string user_id)
        {
            lock (sync)
            {
                userId = user_id;
            }
        }

        public static void Reset()
        {
            lock (sync)
            {
                userId = "";
            }
        }
    }
}

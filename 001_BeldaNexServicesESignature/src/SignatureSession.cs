namespace BeldaNex.Services.ESignature
{
    internal class SignatureSession
    {
        static string userId = "";

        public static string UserId
        {
            get { return SignatureSession.userId; }
        }

        public static void SetId(string user_id)
        {
            lock (userId)
            {
                userId = user_id;
            }
        }

        public static void Reset()
        {
            lock (userId)
            {
                userId = "";
            }
        }
    }
}

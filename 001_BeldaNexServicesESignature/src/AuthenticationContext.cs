/*
 * Keeps the process-wide record of the user who last authenticated. Assigning Current with a real
 * user sets Exists and stamps AuthenticationTime with local time; assigning the Empty user clears
 * both, so the three values always change together. FormSign checks Exists and Current's user id
 * before allowing a signature, and DocumentCleanup signs with Current.
 */
using System;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    internal static class AuthenticationContext
    {
        private static string password = "";
        private static bool _exists = false;
        private static ESignUser _current = ESignUser.Empty;
        /// <summary>
        /// MinValue means no authentication; it is restored whenever the Empty user is assigned.
        /// </summary>
        private static DateTime _authenticationTime = DateTime.MinValue;

        public static ESignUser Current
        {
            set
            {
                // Empty is a new instance on each call, so it is recognised by its blank user id.
                if (value.UserId != ESignUser.Empty.UserId)
                {
                    _exists = true;
                    _authenticationTime = DateTime.Now;
                }
                else
                {
                    _exists = false;
                    _authenticationTime = DateTime.MinValue;
                }

                _current = value;
            }
            
            get
            {
                return _current;
            }
        }

        public static bool Exists
        {
            get
            {
                return _exists;
            }
        }

        public static DateTime AuthenticationTime
        {
            get
            {
                return _authenticationTime;
            }
        }
    }
}

/*
 * List of users with a lookup by object id that remembers the last match.
 */
using System;
using System.Collections.Generic;

namespace BeldaNex.Services.ESignature
{
    [Serializable]
    public class ESignUserList : List<ESignUser>
    {
        ESignUser cache = ESignUser.Empty;

        /// <summary>
        /// A repeat lookup of the cached id returns at once. An id found by scanning replaces the
        /// cache, and no match returns Empty without changing the cache.
        /// </summary>
        public ESignUser FindByObjectId(int user_object_id)
        {
            if (cache.ObjectId == user_object_id)
            {
                return cache;
            }

            foreach (ESignUser user in this)
            {
                if (user.ObjectId == user_object_id)
                {
                    cache = user;
                    return cache;
                }
            }

            return ESignUser.Empty;
        }
    }
}

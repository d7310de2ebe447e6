/*
 * Searches a list of WordDocument entries for one whose Fullname matches the given name, ignoring
 * case, and returns its index or -1.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace BeldaNex.Utilities.WordManagement
{
    public class WordDocumentList : List<WordDocument>
    {
        public int FindIndex(string fullname)
        {
            int pos = -1;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Fullname.ToLower() == fullname.ToLower())
                {
                    pos = i;
                    // Stopping at the first match makes duplicate names report the lowest index.
                    break;
                }
            }
            return pos;
        }

    }
}

/*
 * Looks up and fills bookmarks of document by matching names case-insensitively. FindBookmark
 * returns details of the first match, with GetContent read at its start; InsertBookmarkText
 * inserts before every match and formats only the inserted span.
 */
using System;
using Microsoft.Office.Interop.Word;
using BeldaNex.Utilities.Logging;

namespace BeldaNex.Utilities.WordManagement
{
    public partial class WordManager
    {
        #region Bookmark Methods
        /// <summary>
        /// Names are compared ignoring case; a missing bookmark gives BookmarkDetails.Empty.
        /// </summary>
        private BookmarkDetails FindBookmark(string bookmarkName)
        {
            foreach (Bookmark bk in document.Bookmarks)
            {
                if (bk.Name.ToLower() == bookmarkName.ToLower())
                {
                    Range range = bk.Range;
                    return new BookmarkDetails(range.Start, range.End, range.Text, GetContent(range.Start));
                }
            }
            return BookmarkDetails.Empty;
        }

        /// <summary>
        /// Every matching bookmark receives the text, formatted from the bookmark's start.
        /// </summary>
        private bool InsertBookmarkText(string text, string bookmarkName, RangeFormat format)
        {
            bool success = false;
            foreach (Bookmark bk in document.Bookmarks)
            {
                if (bk.Name.ToLower() == bookmarkName.ToLower())
                {
                    try
                    {
                        // Start is read before inserting, so the formatted span runs from start to
                        // start plus text length; for example, start 120 and 5 characters formats
                        // 120 to 125.
                        int start = bk.Range.Start;
                        bk.Range.InsertBefore(text);
                        FormatRange(start, start + text.Length, format);
                        success = true;
                    }
                    catch (Exception e)
                    {
                        // A failing bookmark sets success to false, but a later matching bookmark
                        // that succeeds sets it back to true, so the result reflects the last
                        // match.
                        success = false;
                        LogError(e, EntryType.Error);
                    }
                }
            }
            return success;
        }
        #endregion
    }
}

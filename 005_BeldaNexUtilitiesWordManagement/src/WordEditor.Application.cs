/*
 * Starts Word for the editor and subscribes to its document before-close and before-save events;
 * any failure is logged as fatal rather than thrown.
 */
using System;
using BeldaNex.Utilities.Logging;
using Word = Microsoft.Office.Interop.Word;

namespace BeldaNex.Utilities.WordManagement
{
    public partial class WordEditor
    {
        /// <summary>
        /// Starts Word and hooks its before-close and before-save events to this editor.
        /// </summary>
        private void InitializeApplication()
        {
            try
            {
                // If this constructor throws, application keeps whatever value it had and no
                // handler is attached.
                application = new Word.ApplicationClass();
                application.DocumentBeforeClose +=
                    new Word.ApplicationEvents4_DocumentBeforeCloseEventHandler(application_DocumentBeforeClose);
                application.DocumentBeforeSave +=
                    new Word.ApplicationEvents4_DocumentBeforeSaveEventHandler(application_DocumentBeforeSave);
            }
            catch (Exception e)
            {
                LogError(e, EntryType.Fatal);
            }
        }
    }
}

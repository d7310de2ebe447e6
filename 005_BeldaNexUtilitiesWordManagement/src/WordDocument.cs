/*
 * Wraps an open Word document with its path, reporting its protection state and treating two
 * wrappers as equal when they hold the same COM object or their documents share a full name.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace BeldaNex.Utilities.WordManagement
{
    public class WordDocument
    {
        public WordDocument(Document document, string filepath)
        {
            this.Instance = document;
            this.Filepath = filepath;
        }

        public Document Instance;
        public string Filepath;

        /// <summary>
        /// Word reports -1 when no protection is set, so any other protection type counts as
        /// protected.
        /// </summary>
        public bool IsProtected { get { return Convert.ToBoolean((int)Instance.ProtectionType != -1); } }
        public string Fullname { get { return Instance.FullName; } }

        /// <summary>
        /// Hashes on the full name so that it agrees with Equals, which also compares full names.
        /// </summary>
        public override int GetHashCode()
        {
            return Fullname.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            WordDocument doc = obj as WordDocument;

            if (doc == null)
                return false;
            else if (object.ReferenceEquals(doc.Instance, Instance))
                return true;
            else
                return IsEqualTo(doc, this);
        }

        private bool IsEqualTo(WordDocument doc1, WordDocument doc2)
        {
            return Convert.ToBoolean(doc1.Instance.FullName == doc2.Instance.FullName);
        }
    }
}

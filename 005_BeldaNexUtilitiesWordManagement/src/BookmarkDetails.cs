using System;

namespace BeldaNex.Utilities.WordManagement
{
    /// <summary>
    /// Defines a class BookmarkDetails that holds positional
    /// and textual information about specific areas of a word
    /// document 
    /// </summary>
    public class BookmarkDetails
    {
        /// <summary>
        /// Defines beginning of bookmark in termse of its characters
        /// </summary>
        public int Start = -1;
        /// <summary>
        /// Defines end of bookmark in terms of its characters.
        /// </summary>
        public int End = -1;
        private string bookmarkToEnd = "";
        private string thisText = "";

        /// <summary>
        /// Constructor that defines entire class using 
        /// four parameters.
        /// </summary>
        /// <param name="posStart">Starting position of bookmark in numbers of characters</param>
        /// <param name="posEnd">Ending position of bookmark in numbers of characters</param>
        /// <param name="content">The actual text in the bookmark</param>
        /// <param name="bookmarkToEnd">The actual text in the bookmark to the end of the document</param>
        public BookmarkDetails(int posStart, int posEnd, string content, string bookmarkToEnd)
        {
            this.bookmarkToEnd = bookmarkToEnd;
            Text = content;
            Start = posStart;
            End = posEnd;

        }
        /// <summary>
        /// Constructor that defines entire class using 
        /// three parameters.
        /// </summary>
        /// <param name="posStart">Starting position of bookmark in numbers of characters</param>
        /// <param name="posEnd">Ending position of bookmark in numbers of characters</param>
        /// <param name="content">The actual text in the bookmark</param>
        public BookmarkDetails(int posStart, int posEnd, string content)
            : this(posStart, posEnd, content, "")
        {
            
        }
        /// <summary>
        /// Default consctructor
        /// </summary>
        public BookmarkDetails()
        {
        }
        /// <summary>
        /// Property to get or set text in the bookmark.
        /// </summary>
        public string Text
        {
            get { return thisText; }
            set
            {
                // Null and empty both store the empty string, so Text never returns null and two
                // unset texts compare equal.
                if (String.IsNullOrEmpty(value))
                    thisText = "";
                else
                    thisText = value;
            }
        }
        /// <summary>
        /// Validates the existence of the bookmark in the document
        /// in which it is searched.
        /// </summary>
        public bool Exists
        {
            get
            {
                bool retVal = false;
                // if both start and end remains unchanged bookmark cannot exist
                if ((Start != -1) || (End != -1))
                {
                    retVal = true;
                }

                return retVal;
            }
        }
        /// <summary>
        /// Property to retreive the length of the character of the bookmark found in the document.
        /// </summary>
        public int InitialLength
        {
            get
            {
                int retVal = 0;
                // A range where End does not exceed Start reports a length of 0.
                if (Start >= 0 && (End > Start))
                {
                    // For example Start 10 and End 25 give a length of 15 characters.
                    retVal = End - Start;
                }
                return retVal;
            }
        }
        /// <summary>
        /// Method to get the content of the bookmark
        /// </summary>
        /// <param name="length">Length of the actual text that needs to be returned. If this 
        /// parameter exceeds the number of leangth of the bookmark to document, the text would
        /// return the text up to the end of the document.</param>
        /// <returns>string of the required length</returns>
        public string GetContent(int length)
        {
            string content;
            // With no text to the end of the document, nothing is returned whatever length is
            // asked for.
            if (bookmarkToEnd == "")

                return String.Empty;
            
            content = "";
            // A length of 5 against 20 remaining characters returns the first 5; a length of 30
            // returns all 20. A negative length makes Substring throw.
            if (length <= bookmarkToEnd.Length)
            {
                content = bookmarkToEnd.Substring(0, length);
            }
            else
            {
                content = bookmarkToEnd;
            }
            return content;
        }
        /// <summary>
        /// Property to retrieve a empty bookmark object.
        /// </summary>
        public static BookmarkDetails Empty
        {
            get
            {
                // A new instance is built on each call, so callers can change the result without
                // affecting other callers.
                return new BookmarkDetails();
            }
        }
        /// <summary>
        /// Compares two objects and returns an object of type BookMarkDetails
        /// </summary>
        /// <param name="obj">Object to be cmpared with type BookMarkDetails</param>
        /// <returns>bool indicating whether both comparators are same</returns>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }

            BookmarkDetails other = obj as BookmarkDetails;
            if (other == null)
            {
                return false;
            }

            // Equality uses Start, End and Text only; the text to the end of the document is
            // ignored. GetHashCode is not overridden, so these objects should not serve as
            // dictionary keys by value.
            return (IsEqualTo(other, this));

        }
        private bool IsEqualTo(BookmarkDetails obj1, BookmarkDetails obj2)
        {
            bool retVal = false;
            if (obj1.Start == obj2.Start &&
                obj1.End == obj2.End &&
                obj1.Text == obj2.Text)
            {
                retVal = true;
            }
            return retVal;
        }
    }
}

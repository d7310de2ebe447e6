// Stand-in for Microsoft Word's interop assembly (namespaces Microsoft.Office.Interop.Word and
// Microsoft.Office.Core). Word is a host program that no registry serves, so this plain stand-in
// holds only the types and members WordManagement calls and does their work on real files:
// a document is the file's UTF-8 text; a bookmark is written in it as [[bookmark:NAME]] at its
// place and protection as [[protected:PASSWORD]] at its start. Content is the text plus Word's
// final paragraph mark. A document opened with Visible true shows in a window the user can
// edit; closing that window is the user closing the document in Word.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoAutomationSecurity
    {
        msoAutomationSecurityLow = 1,
        msoAutomationSecurityByUI = 2,
        msoAutomationSecurityForceDisable = 3
    }

    public class CommandBarControl
    {
        public string Caption = "";
        public bool Enabled = true;
    }

    public class CommandBarPopup : CommandBarControl
    {
        public List<CommandBarControl> Controls = new List<CommandBarControl>();
    }

    public class CommandBar
    {
        public string Name = "";
        public List<CommandBarControl> Controls = new List<CommandBarControl>();
    }

    public class CommandBars : List<CommandBar>
    {
        public CommandBar this[object Index]
        {
            get { return Find(delegate(CommandBar bar) { return bar.Name == (string)Index; }); }
        }
    }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3
    }

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public interface _Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        MsoAutomationSecurity AutomationSecurity { get; set; }
        CommandBars CommandBars { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
    }

    public interface Application : _Application, ApplicationEvents4_Event { }

    public class ApplicationClass : Application
    {
        private Documents documents;
        private CommandBars commandBars = new CommandBars();
        private Document active = null;

        public ApplicationClass()
        {
            documents = new Documents(this);
            CommandBar menuBar = new CommandBar();
            menuBar.Name = "Menu bar";
            commandBars.Add(menuBar);
        }

        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public Documents Documents { get { return documents; } }
        public MsoAutomationSecurity AutomationSecurity { get; set; }
        public CommandBars CommandBars { get { return commandBars; } }

        /// <summary>
        /// The document activated last while it is open, else the one opened last, else null.
        /// </summary>
        public Document ActiveDocument
        {
            get
            {
                if (active != null && documents.Contains(active))
                    return active;
                // With no document open this gives null, whereas Word's ActiveDocument throws a
                // COMException then.
                return documents.Count > 0 ? documents[documents.Count - 1] : null;
            }
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (Document doc in documents.ToArray())
                doc.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }

        internal void Activate(Document doc)
        {
            active = doc;
        }

        internal bool OnDocumentBeforeClose(Document doc)
        {
            bool cancel = false;
            if (DocumentBeforeClose != null)
                DocumentBeforeClose(doc, ref cancel);
            return cancel;
        }

        internal bool OnDocumentBeforeSave(Document doc)
        {
            bool saveAsUI = false;
            bool cancel = false;
            if (DocumentBeforeSave != null)
                DocumentBeforeSave(doc, ref saveAsUI, ref cancel);
            return cancel;
        }
    }

    public class Documents : List<Document>
    {
        private ApplicationClass application;

        internal Documents(ApplicationClass application)
        {
            this.application = application;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName, ReadOnly and Visible are read; password, format, encoding and the
            // other arguments change nothing here, unlike in Word.
            DocumentClass doc = new DocumentClass(application, (string)FileName, true.Equals(ReadOnly));
            Add(doc);
            if (true.Equals(Visible))
                doc.ShowWindow();
            return doc;
        }
    }

    public interface _Document
    {
        string FullName { get; }
        WdProtectionType ProtectionType { get; }
        Range Content { get; }
        Bookmarks Bookmarks { get; }
        Range Range(ref object Start, ref object End);
        void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock);
        void Unprotect(ref object Password);
        void Activate();
        void Save();
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Document : _Document { }

    public class DocumentClass : Document
    {
        private static readonly Regex protectedMark = new Regex(@"^\[\[protected:(.*?)\]\]");
        private static readonly Regex bookmarkMark = new Regex(@"\[\[bookmark:(.*?)\]\]");

        private ApplicationClass application;
        private string fullName;
        private bool readOnly;
        private string text;
        private string password = null;
        private WdProtectionType protection = WdProtectionType.wdNoProtection;
        private Bookmarks bookmarks = new Bookmarks();
        private Form window = null;
        private TextBox box = null;
        private bool updating = false;

        internal DocumentClass(ApplicationClass application, string filepath, bool readOnly)
        {
            this.application = application;
            this.readOnly = readOnly;
            fullName = Path.GetFullPath(filepath);

            string content = File.ReadAllText(fullName, System.Text.Encoding.UTF8);
            Match mark = protectedMark.Match(content);
            if (mark.Success)
            {
                password = mark.Groups[1].Value;
                protection = WdProtectionType.wdAllowOnlyReading;
                content = content.Substring(mark.Length);
            }
            StringBuilder plain = new StringBuilder();
            int last = 0;
            foreach (Match m in bookmarkMark.Matches(content))
            {
                plain.Append(content, last, m.Index - last);
                bookmarks.Add(new Bookmark(this, m.Groups[1].Value, plain.Length));
                last = m.Index + m.Length;
            }
            text = plain.Append(content.Substring(last)).ToString();
        }

        public string FullName { get { return fullName; } }
        public Bookmarks Bookmarks { get { return bookmarks; } }
        public Range Content { get { return new Range(this, 0, text.Length + 1); } }

        public WdProtectionType ProtectionType
        {
            get { return password == null ? WdProtectionType.wdNoProtection : protection; }
        }

        public Range Range(ref object Start, ref object End)
        {
            return new Range(this, Start is int ? (int)Start : 0, End is int ? (int)End : text.Length + 1);
        }

        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            if (password != null)
                throw new COMException("The document is already protected.");
            protection = Type;
            password = Password as string ?? "";
            ShowProtection();
        }

        public void Unprotect(ref object Password)
        {
            if (password != null && password != (Password as string ?? ""))
                throw new COMException("The password is incorrect. Word cannot unprotect the document.");
            password = null;
            ShowProtection();
        }

        public void Activate()
        {
            application.Activate(this);
            if (window != null)
                window.Activate();
        }

        /// <summary>
        /// Raises DocumentBeforeSave, then writes the text back with its bookmark and protection
        /// marks.
        /// </summary>
        public void Save()
        {
            if (application.OnDocumentBeforeSave(this))
                return;
            if (readOnly)
                throw new COMException("This document is read-only and cannot be saved under its name.");

            StringBuilder content = new StringBuilder(text);
            List<Bookmark> marks = new List<Bookmark>(bookmarks);
            marks.Sort(delegate(Bookmark a, Bookmark b) { return b.Start.CompareTo(a.Start); });
            foreach (Bookmark bk in marks)
                content.Insert(bk.Start, "[[bookmark:" + bk.Name + "]]");
            if (password != null)
                content.Insert(0, "[[protected:" + password + "]]");
            File.WriteAllText(fullName, content.ToString());
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only a boolean true saves; a WdSaveOptions value or a missing argument closes
            // without saving, where Word saves, discards or prompts as that option says.
            if (true.Equals(SaveChanges))
                Save();
            // Closing through this method raises no DocumentBeforeClose here; only the user
            // closing the window does, whereas Word raises it before any document closes.
            application.Documents.Remove(this);
            box = null;
            if (window != null)
            {
                Form closing = window;
                window = null;
                closing.Close();
            }
        }

        internal string Read(int start, int end)
        {
            string all = text + "\r";
            start = Math.Max(0, Math.Min(start, all.Length));
            end = Math.Max(start, Math.Min(end, all.Length));
            return all.Substring(start, end - start);
        }

        /// <summary>
        /// Bookmarks after the insertion point move with it; one that starts or ends there grows
        /// to hold the new text.
        /// </summary>
        internal void Insert(int position, string value)
        {
            // Any protection type, revisions and comments included, blocks every insertion here,
            // whereas Word still takes edits under revisions-only protection and tracks them.
            if (password != null)
                throw new COMException("This method or property is not available because the document is locked for editing.");
            position = Math.Max(0, Math.Min(position, text.Length));
            text = text.Insert(position, value);
            foreach (Bookmark bk in bookmarks)
            {
                if (bk.Start > position)
                    bk.Start += value.Length;
                if (bk.End >= position)
                    bk.End += value.Length;
            }
            if (box != null)
            {
                updating = true;
                box.Text = text;
                updating = false;
            }
        }

        internal void ShowWindow()
        {
            window = new Form();
            window.Text = Path.GetFileName(fullName) + " - Word";
            window.Size = new System.Drawing.Size(640, 480);
            box = new TextBox();
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.Dock = DockStyle.Fill;
            box.Text = text;
            box.TextChanged += new EventHandler(BoxChanged);
            window.Controls.Add(box);
            Form shown = window;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("Close", null, delegate { shown.Close(); }));
            window.Controls.Add(menu);
            window.FormClosing += new FormClosingEventHandler(WindowClosing);
            ShowProtection();
            window.Show();
        }

        private void ShowProtection()
        {
            if (box != null)
                box.ReadOnly = password != null;
        }

        /// <summary>
        /// The user's edit replaces the changed middle of the text; bookmarks inside it go to its
        /// start, bookmarks after it move with it.
        /// </summary>
        private void BoxChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            string edited = box.Text;
            int head = 0;
            while (head < text.Length && head < edited.Length && text[head] == edited[head])
                head++;
            int tail = 0;
            while (tail < text.Length - head && tail < edited.Length - head
                && text[text.Length - 1 - tail] == edited[edited.Length - 1 - tail])
                tail++;
            int oldEnd = text.Length - tail;
            int delta = edited.Length - text.Length;
            foreach (Bookmark bk in bookmarks)
            {
                bk.Start = bk.Start <= head ? bk.Start : (bk.Start >= oldEnd ? bk.Start + delta : head);
                bk.End = bk.End <= head ? bk.End : (bk.End >= oldEnd ? bk.End + delta : head);
            }
            text = edited;
        }

        /// <summary>
        /// The user closing the window closes the document unless a DocumentBeforeClose handler
        /// cancels; a handler may close it itself.
        /// </summary>
        private void WindowClosing(object sender, FormClosingEventArgs e)
        {
            if (window == null)
                return;
            window = null;
            if (application.OnDocumentBeforeClose(this))
            {
                window = (Form)sender;
                e.Cancel = true;
            }
            else if (application.Documents.Contains(this))
            {
                object noSave = false;
                Close(ref noSave, ref noSave, ref noSave);
            }
        }
    }

    public class Bookmarks : List<Bookmark> { }

    public class Bookmark
    {
        private DocumentClass document;
        private string name;
        internal int Start;
        internal int End;

        internal Bookmark(DocumentClass document, string name, int position)
        {
            this.document = document;
            this.name = name;
            Start = position;
            End = position;
        }

        public string Name { get { return name; } }
        public Range Range { get { return new Range(document, Start, End); } }
    }

    public class Range
    {
        private DocumentClass document;
        /// <summary>
        /// Each Range gets a fresh Font, so setting Bold, Name or Size on it changes nothing in the
        /// document, whereas Word's Range.Font formats the range's text.
        /// </summary>
        private Font font = new Font();

        internal Range(DocumentClass document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; set; }
        public int End { get; set; }
        public string Text { get { return document.Read(Start, End); } }
        public Font Font { get { return font; } }

        public void InsertBefore(string Text)
        {
            document.Insert(Start, Text);
            End += Text.Length;
        }

        /// <summary>
        /// Text after the whole content goes before the final paragraph mark, as in Word.
        /// </summary>
        public void InsertAfter(string Text)
        {
            document.Insert(End, Text);
            End += Text.Length;
        }
    }

    public interface _Font
    {
        int Bold { get; set; }
        int Italic { get; set; }
        string Name { get; set; }
        float Size { get; set; }
    }

    public class Font : _Font
    {
        public int Bold { get; set; }
        public int Italic { get; set; }
        public string Name { get; set; }
        public float Size { get; set; }
    }
}

// Stand-in for ActiproSoftware SyntaxEditor (the code editor control), not Actipro code: a
// RichTextBox with the document, view, selection, key and IntelliPrompt members the code calls.
// Offsets count a line break as one character; Text gives "\r\n" line breaks, or the text as it was
// set while it is unchanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public struct EditPosition
    {
        public EditPosition(int line, int character) { Line = line; Character = character; }
        public int Line { get; set; }
        public int Character { get; set; }
    }

    public class TextRange
    {
        public TextRange(int startOffset, int endOffset) { StartOffset = startOffset; EndOffset = endOffset; }
        public int StartOffset { get; }
        public int EndOffset { get; }
        public int Length { get { return EndOffset - StartOffset; } }
    }

    public enum DocumentModificationType { NoChange, Indent }
    public enum OutliningMode { None, Automatic }

    public class DocumentModificationEventArgs : EventArgs { }
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

    public class KeyTypingEventArgs : CancelEventArgs
    {
        public KeyTypingEventArgs(char keyChar, Keys keyData) { KeyChar = keyChar; KeyData = keyData; }
        public char KeyChar { get; }
        public Keys KeyData { get; }
    }
    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

    public class KeyTypedEventArgs : EventArgs
    {
        public KeyTypedEventArgs(char keyChar) { KeyChar = keyChar; }
        public char KeyChar { get; }
        public Keys KeyData { get; set; }
        public bool Cancel { get; set; }
    }
    public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);

    public class FindReplaceOptions
    {
        public string FindText { get; set; } = "";
        public string ReplaceText { get; set; } = "";
        public bool MatchCase { get; set; }
    }

    public class CodeSnippetFolder
    {
        public CodeSnippetFolder(string name, string path) { Name = name; Path = path; }
        public string Name { get; }
        public string Path { get; }
    }

    /// <summary>The semantic parser of the real product runs in the background; here parsing happens when a list is asked for.</summary>
    public static class SemanticParserService
    {
        public static void Start() { }
    }

    public class Outlining { public OutliningMode Mode { get; set; } }

    public class DocumentLine
    {
        readonly Document doc; readonly int index;
        internal DocumentLine(Document doc, int index) { this.doc = doc; this.index = index; }
        public string Text
        {
            get { return doc.Raw.Split('\n')[index]; }
            set
            {
                string[] lines = doc.Raw.Split('\n');
                lines[index] = (value ?? "").Replace("\r", "").Replace("\n", "");
                doc.SetRaw(string.Join("\n", lines), true);
            }
        }
    }

    public class DocumentLineCollection : IEnumerable<DocumentLine>
    {
        readonly Document doc;
        internal DocumentLineCollection(Document doc) { this.doc = doc; }
        public int Count { get { return doc.Raw.Split('\n').Length; } }
        public DocumentLine this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                return new DocumentLine(doc, index);
            }
        }
        public IEnumerator<DocumentLine> GetEnumerator() { for (int i = 0; i < Count; i++) yield return new DocumentLine(doc, i); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The text being edited; held here until a SyntaxEditor shows it.</summary>
    public class Document
    {
        string raw = "", setText = "", setRaw = "";
        internal SyntaxEditor Owner;
        public Document() { Lines = new DocumentLineCollection(this); Language = new Addons.CSharp.CSharpSyntaxLanguage(); }
        public string Filename { get; set; }
        public bool LineModificationMarkingEnabled { get; set; }
        public Outlining Outlining { get; } = new Outlining();
        public DocumentLineCollection Lines { get; }
        /// <summary>What the language looks names up in (a DotNetProjectResolver).</summary>
        public object LanguageData { get; set; }
        public SyntaxLanguage Language { get; set; }

        public string Text
        {
            get { string t = Raw; return t == setRaw ? setText : t.Replace("\n", "\r\n"); }
            set
            {
                setText = value ?? "";
                setRaw = setText.Replace("\r\n", "\n").Replace('\r', '\n');
                SetRaw(setRaw, false);
            }
        }

        /// <summary>The text with "\n" line breaks, the form offsets count in.</summary>
        internal string Raw { get { return Owner != null ? Owner.Box.Text : raw; } }

        internal void SetRaw(string text, bool keepCaret)
        {
            if (Owner == null) { raw = text; return; }
            int caret = Owner.Box.SelectionStart;
            Owner.Box.Text = text;
            Owner.Box.SelectionStart = keepCaret ? Math.Min(caret, text.Length) : 0;
        }

        internal EditPosition OffsetToPosition(int offset)
        {
            string t = Raw;
            offset = Math.Max(0, Math.Min(offset, t.Length));
            int line = 0, start = 0;
            for (int i = 0; i < offset; i++)
                if (t[i] == '\n') { line++; start = i + 1; }
            return new EditPosition(line, offset - start);
        }

        internal int PositionToOffset(EditPosition p)
        {
            string[] lines = Raw.Split('\n');
            int line = Math.Max(0, Math.Min(p.Line, lines.Length - 1)), offset = 0;
            for (int i = 0; i < line; i++) offset += lines[i].Length + 1;
            return offset + Math.Max(0, Math.Min(p.Character, lines[line].Length));
        }
    }

    public class Selection
    {
        readonly SyntaxEditor editor;
        internal Selection(SyntaxEditor editor) { this.editor = editor; }
        RichTextBox Box { get { return editor.Box; } }
        /// <summary>Setting it moves the caret there.</summary>
        public int StartOffset
        {
            get { return Box.SelectionStart; }
            set { Box.SelectionStart = Math.Max(0, Math.Min(value, Box.TextLength)); Box.SelectionLength = 0; }
        }
        public int EndOffset { get { return Box.SelectionStart + Box.SelectionLength; } }
        public EditPosition StartEditPosition
        {
            get { return editor.Document.OffsetToPosition(StartOffset); }
            set { StartOffset = editor.Document.PositionToOffset(value); }
        }
        public EditPosition EndEditPosition { get { return editor.Document.OffsetToPosition(EndOffset); } }
        public EditPosition StartPosition { get { return StartEditPosition; } set { StartEditPosition = value; } }
        public EditPosition EndPosition { get { return EndEditPosition; } }
    }

    public class EditorView
    {
        readonly SyntaxEditor editor;
        internal EditorView(SyntaxEditor editor) { this.editor = editor; Selection = new Selection(editor); }
        public Selection Selection { get; }
        public SyntaxLanguage Language { get { return editor.Document.Language; } }
        public SyntaxLanguage GetCurrentLanguageForContext() { return Language; }

        /// <summary>Puts startText before and endText after the selection; the caret ends after startText.</summary>
        public void InsertSurroundingText(DocumentModificationType type, string startText, string endText, bool selectText = false)
        {
            RichTextBox box = editor.Box;
            int start = box.SelectionStart, length = box.SelectionLength;
            string t = box.Text.Insert(start + length, endText ?? "").Insert(start, startText ?? "");
            box.Text = t;
            box.SelectionStart = start + (startText ?? "").Length;
            box.SelectionLength = selectText ? length : 0;
        }

        public void CommentLines() { EditLines(l => "//" + l); }

        public void UncommentLines()
        {
            EditLines(l =>
            {
                int i = l.Length - l.TrimStart().Length;
                return l.Substring(i).StartsWith("//") ? l.Remove(i, 2) : l;
            });
        }

        void EditLines(Func<string, string> edit)
        {
            int first = Selection.StartEditPosition.Line, last = Selection.EndEditPosition.Line;
            string[] lines = editor.Document.Raw.Split('\n');
            for (int i = first; i <= last; i++) lines[i] = edit(lines[i]);
            editor.Document.SetRaw(string.Join("\n", lines), true);
        }
    }

    public class SmartTagSettings
    {
        public bool ClearOnDocumentModification { get; set; }
        public bool MultipleSmartTagsEnabled { get; set; }
    }

    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor) { MemberList = new IntelliPromptMemberList(editor); }
        public IntelliPromptMemberList MemberList { get; }
        public bool DropShadowEnabled { get; set; }
        public SmartTagSettings SmartTag { get; } = new SmartTagSettings();
    }

    /// <summary>The code editor: a RichTextBox that raises the key and document events of the real control.</summary>
    public class SyntaxEditor : UserControl
    {
        internal readonly RichTextBox Box;
        Document document;
        Keys lastKeyData;
        bool settingText;

        public SyntaxEditor()
        {
            Box = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true, WordWrap = false, DetectUrls = false, Font = new Font(FontFamily.GenericMonospace, 10f) };
            Controls.Add(Box);
            SelectedView = new EditorView(this);
            IntelliPrompt = new IntelliPrompt(this);
            Document = new Document();
            Box.KeyDown += (s, e) => { lastKeyData = e.KeyData; if (IntelliPrompt.MemberList.HandleKey(e.KeyData)) { e.Handled = true; e.SuppressKeyPress = true; } };
            Box.KeyPress += OnBoxKeyPress;
            Box.TextChanged += (s, e) => { if (!settingText) DocumentTextChanged?.Invoke(this, new DocumentModificationEventArgs()); };
            Box.MouseMove += (s, e) => OnMouseMove(e);
            Box.MouseDown += (s, e) => OnMouseDown(e);
        }

        public Document Document
        {
            get { return document; }
            set
            {
                string text = value.Text;
                if (document != null) document.Owner = null;
                document = value;
                value.Owner = this;
                value.Text = text;
            }
        }

        public EditorView SelectedView { get; }
        public EditorView ActiveView { get { return SelectedView; } }
        public Selection Selection { get { return SelectedView.Selection; } }
        public IntelliPrompt IntelliPrompt { get; }
        public bool BracketHighlightingVisible { get; set; }
        public bool LineNumberMarginVisible { get; set; }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return document == null ? "" : document.Text; }
            set
            {
                settingText = true;
                try { document.Text = value; } finally { settingText = false; }
                DocumentTextChanged?.Invoke(this, new DocumentModificationEventArgs());
            }
        }

        public event KeyTypingEventHandler KeyTyping;
        public event KeyTypedEventHandler KeyTyped;
        public event DocumentModificationEventHandler DocumentTextChanged;
        public event EventHandler IntelliPromptMemberListShown;
        public event EventHandler IntelliPromptMemberListSelectedItemChanged;
        public event CancelEventHandler IntelliPromptMemberListClosing;

        internal void RaiseMemberListShown() { IntelliPromptMemberListShown?.Invoke(this, EventArgs.Empty); }
        internal void RaiseSelectedItemChanged() { IntelliPromptMemberListSelectedItemChanged?.Invoke(this, EventArgs.Empty); }
        internal bool RaiseMemberListClosing()
        {
            var e = new CancelEventArgs();
            IntelliPromptMemberListClosing?.Invoke(this, e);
            return !e.Cancel;
        }

        void OnBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            Keys data = e.KeyChar == '\b' ? Keys.Back : e.KeyChar == '\r' ? Keys.Return : lastKeyData;
            var typing = new KeyTypingEventArgs(e.KeyChar, data);
            KeyTyping?.Invoke(this, typing);
            if (typing.Cancel) { e.Handled = true; return; }
            // KeyTyped follows once the box has put the character in.
            BeginInvoke(new Action(() => KeyTyped?.Invoke(this, new KeyTypedEventArgs(e.KeyChar) { KeyData = data })));
        }
    }
}

/*
 * Provides a C# code editor control built on SyntaxEditor, with typing helpers layered over its
 * IntelliPrompt. Key events drive the behaviour: KeyTyping remembers the character a backspace
 * will remove, and KeyTyped auto-closes brackets and quotes, re-spaces operators when ';' is
 * typed, and opens the member list. The member-list Shown handler then re-ranks and filters the
 * list by case-sensitive and case-insensitive matching, plus pinyin matching for Chinese names. A
 * static project resolver is shared by every instance, created lazily on the first key event and
 * refilled by LoadProjectContent. LoadFile and SaveFile move the editor text to and from FilePath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using NPinyin;

namespace CodeEditing
{
    internal partial class CodeEditorPanel : UserControl
    {
        /// <summary>
        /// Runs ShowParameterInfo after a short delay once a member-list choice has inserted its
        /// surrounding text.
        /// </summary>
        private TimerHelpers.DelayedInvoker delayedInvoker;
        Thread thTagetCode;
        static bool showShuXing = false;
        /// <summary>
        /// Shared by all instances; LoadProjectContent parses every source file and code string
        /// with this language object.
        /// </summary>
        public static CSharpSyntaxLanguage CSharpLanguage = new CSharpSyntaxLanguage();
        /// <summary>
        /// Paired with closeBrackets by position: the character at index i here is closed by the
        /// character at index i there.
        /// </summary>
        static string openBrackets = Resources2.StringTable.GetString2(17058);
        static string closeBrackets = Resources2.StringTable.GetString2(17074);
        /// <summary>
        /// Character that sat just before the caret when Backspace was pressed, captured in
        /// KeyTyping before the deletion happens.
        /// </summary>
        string lastCh = "";
        /// <summary>
        /// Text covered by the member list's completion range when it was last shown; it is the
        /// filter key passed to GetListDts.
        /// </summary>
        string autoTipKey = "";
        /// <summary>
        /// Typed text for which the last member list found no match; while the word before the
        /// caret still starts with it, KeyTyped stops reopening the list.
        /// </summary>
        string fanxingcanshu = "";
        /// <summary>
        /// Left-hand token captured on a space after an assignment; when set, the next member list
        /// shows only this one entry.
        /// </summary>
        string csKey = "";
        /// <summary>
        /// Set only by KeyTyped just before it opens the list, so the Shown handler post-processes
        /// lists this class opened and ignores others.
        /// </summary>
        bool memberListRequested = false;
        /// <summary>
        /// Static and created once for the process; every instance points its document's
        /// LanguageData at this same resolver.
        /// </summary>
        static DotNetProjectResolver projectResolver = null;
        static CodeSnippetFolder folder = null;
        /// <summary>
        /// Per-instance guard so InitializeSemanticServices attaches the resolver to this editor
        /// only once, although it runs on every key event.
        /// </summary>
        bool servicesInitialized = false;
        Control lastControl = null;
        int tickTimes = 0;
        public string FilePath = "";
        private System.ComponentModel.IContainer components = null;
        public ActiproSoftware.SyntaxEditor.SyntaxEditor Editor;

        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void KeybdEvent(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Raised on every text change with the number of '\n' characters in the document, which is
        /// the line count minus one.
        /// </summary>
        public event LineChangedHandler LineChanged;
        public event ActionHandler Closing;
        public delegate void LineChangedHandler(int line, CodeEditorPanel editor);
        public delegate void ActionHandler();

        /// <summary>
        /// Text of the caret's line up to the caret; empty if the caret column is past the line end
        /// or any lookup throws.
        /// </summary>
        private string text0
        {
            get
            {
                string text = "";
                try
                {
                    text = Editor.Document.Lines[Editor.SelectedView.Selection.StartEditPosition.Line].Text;

                    if (Editor.SelectedView.Selection.StartEditPosition.Character
                        <= text.Length)
                    {
                        text = text.Substring(0, Editor.SelectedView.Selection.StartEditPosition.Character);
                    }
                    else
                    {
                        text = "";
                    }
                }
                catch (Exception)
                {
                    text = "";
                }

                return text;
            }
        }

        /// <summary>
        /// Text of the caret's line from the caret to the line end; empty when the column is out of
        /// range, because Substring throws and the catch returns "".
        /// </summary>
        private string text1
        {
            get
            {
                string text = "";
                try
                {
                    text = Editor.Document.Lines[Editor.SelectedView.Selection.StartEditPosition.Line].Text;
                    int curChar = Editor.SelectedView.Selection.StartEditPosition.Character;
                    text = text.Substring(curChar, text.Length - curChar);
                }
                catch (Exception)
                {
                    text = "";
                }
                return text;
            }
        }

        /// <summary>
        /// Last character before the caret, or "" at the start of a line.
        /// </summary>
        private string text2
        {
            get
            {
                string str0 = text0;
                if (str0.Length == 0)
                {
                    return "";
                }
                else
                {
                    return str0[str0.Length - 1].ToString();
                }
            }
        }

        /// <summary>
        /// First character after the caret, or "" at the end of a line.
        /// </summary>
        private string text3
        {
            get
            {
                string str0 = text1;
                if (str0.Length == 0)
                {
                    return "";
                }
                else
                {
                    return str0[0].ToString();
                }
            }
        }

        /// <summary>
        /// Second character before the caret, or "" when fewer than two precede it.
        /// </summary>
        private string text4
        {
            get
            {
                string str0 = text0;
                if (str0.Length >= 2)
                {
                    return str0[str0.Length - 2].ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Second character after the caret, or "" when fewer than two follow it.
        /// </summary>
        private string text5
        {
            get
            {
                string str0 = text1;
                if (str0.Length >= 2)
                {
                    return str0[1].ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Unlike text0 and text1, this has no try/catch, so a bad line index surfaces as an
        /// exception.
        /// </summary>
        private string text6
        {
            get
            {
                ActiproSoftware.SyntaxEditor.Document doc = Editor.Document;
                int curLine = Editor.SelectedView.Selection.StartEditPosition.Line;
                return doc.Lines[curLine].Text;
            }
        }

        private int text7
        {
            get
            {
                return Editor.SelectedView.Selection.StartEditPosition.Character;
            }
        }

        /// <summary>
        /// Returns the leading whitespace of the caret line: the trimmed content is removed from
        /// the full line and only the indentation is left.
        /// </summary>
        private string CodeTextThreeWord
        {
            get
            {
                string curCodeLine = text6;
                string strWord = curCodeLine.TrimStart();
                return curCodeLine.Replace(strWord, "");
            }
        }

        private bool IsOpenBracket(string a)
        {
            foreach (char item in openBrackets)
            {
                if (item.ToString() == a)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns "" for a character that is not an opening bracket, so callers can compare the
        /// result to text3 without a separate IsOpenBracket check.
        /// </summary>
        private string GetCloseBracket(string a)
        {
            for (int i = 0; i < openBrackets.Length; i++)
            {
                if (openBrackets[i].ToString() == a)
                {
                    return closeBrackets[i].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Fires before the key is applied, which is why Backspace reads the character before the
        /// caret here: after the deletion it is gone.
        /// </summary>
        private void Editor_KeyTyping(object sender, ActiproSoftware.SyntaxEditor.KeyTypingEventArgs e)
        {
            // Lazy start-up of the shared resolver; it returns at once after the first call on
            // this instance.
            InitializeSemanticServices();
            if (e.KeyData == Keys.Back)
            {
                lastCh = text2;
            }
            // For keys in this string-table set, the member list selection is dropped so that key
            // does not commit the highlighted item.
            if (Resources2.StringTable.GetString2(16572).IndexOf(e.KeyChar) != -1)
            {
                Editor.IntelliPrompt.MemberList.SelectedItem = (IntelliPromptMemberListItem)null;
            }
        }

        /// <summary>
        /// True when any double quote appears at or before j and any appears after j. Quotes are
        /// not paired, so text between two separate literals also counts as quoted.
        /// </summary>
        private bool IsInQuotes(string yuju, int j)
        {
            bool before = false;
            for (int i = j; i >= 0; i--)
            {
                if (yuju[i] == '"')
                {
                    before = true;
                    break;
                }
            }
            bool after = false;
            for (int i = j + 1; i < yuju.Length; i++)
            {
                if (yuju[i] == '"')
                {
                    after = true;
                    break;
                }
            }
            return before && after;
        }

        /// <summary>
        /// 彻底整理代码行
        /// </summary>
        private string TidyCodeLine(string str0)
        {
            List<string> codeOperators = new List<string>();
            codeOperators.Add(Resources2.StringTable.GetString2(16622));
            codeOperators.Add(Resources2.StringTable.GetString2(4484));
            codeOperators.Add(Resources2.StringTable.GetString2(15880));
            codeOperators.Add(Resources2.StringTable.GetString2(4526));
            codeOperators.Add(Resources2.StringTable.GetString2(16134));
            codeOperators.Add(Resources2.StringTable.GetString2(16628));
            codeOperators.Add(Resources2.StringTable.GetString2(16636));
            codeOperators.Add(Resources2.StringTable.GetString2(16644));
            codeOperators.Add(Resources2.StringTable.GetString2(16652));
            codeOperators.Add(Resources2.StringTable.GetString2(16660));
            codeOperators.Add(Resources2.StringTable.GetString2(16666));
            codeOperators.Add(Resources2.StringTable.GetString2(16672));
            codeOperators.Add(Resources2.StringTable.GetString2(16680));
            codeOperators.Add(Resources2.StringTable.GetString2(16688));
            codeOperators.Add(Resources2.StringTable.GetString2(16696));
            codeOperators.Add(Resources2.StringTable.GetString2(16660));
            codeOperators.Add(Resources2.StringTable.GetString2(16702));
            codeOperators.Add(Resources2.StringTable.GetString2(16710));
            codeOperators.Add(Resources2.StringTable.GetString2(16718));
            codeOperators.Add(Resources2.StringTable.GetString2(16726));
            codeOperators.Add(Resources2.StringTable.GetString2(16734));
            codeOperators.Add(Resources2.StringTable.GetString2(1906));
            // The first operator in list order that matches at a position wins, so this sort
            // decides whether a long operator is taken before a shorter operator that is its
            // prefix.
            CoreSYS.LinqExp.SortSky<string>(codeOperators, (x, y) => x.Length < y.Length);

            string space = Resources2.StringTable.GetString2(1242);
            string firstKey = Resources2.StringTable.GetString2(16644);
            string secondKey = Resources2.StringTable.GetString2(16652);
            StringBuilder st0 = new StringBuilder();
            // Newlines are copied but never start or end an operator match; the first and last
            // characters are never matched as operator starts.
            for (int i = 0; i < str0.Length; i++)
            {
                if (IsInQuotes(str0, i))
                {
                    st0.Append(str0[i].ToString());
                    continue;
                }

                bool appendChar = true;
                if (str0[i] != '\n')
                {
                    for (int k = 0; k < codeOperators.Count && i != 0 && i != str0.Length - 1; k++)
                    {
                        string item = codeOperators[k];
                        if (i + item.Length > str0.Length || str0.Substring(i, item.Length) != item)
                        {
                            continue;
                        }
                        // Uses i - item.Length as the start of the text before the operator. For
                        // an operator at the very start (i < item.Length), no leading space is
                        // added.
                        if (item != firstKey && item != secondKey && i - item.Length >= 0
                            && str0.Substring(i - item.Length, item.Length) != item
                            && str0[i - 1] != ' ')
                        {
                            st0.Append(space);
                        }
                        // Skips over the rest of the matched operator; the loop's own i++ moves
                        // past its final character, and the after-operator check below then sees i
                        // at that last character.
                        i = i + (item.Length - 1);
                        st0.Append(item);
                        appendChar = false;
                        break;
                    }
                }
                if (appendChar)
                {
                    st0.Append(str0[i].ToString());
                }
                if (str0[i] == '\n')
                {
                    continue;
                }

                for (int k = 0; k < codeOperators.Count; k++)
                {
                    string item = codeOperators[k];
                    // start is where an operator would begin if it ended at the current i. For a
                    // two-character operator ending at i = 5, it would start at 4 and be compared
                    // against str0.Substring(4, 2).
                    int start = i - item.Length + 1;
                    if (start < 0 || i >= str0.Length - 1
                        || start + item.Length > str0.Length
                        || str0.Substring(start, item.Length) != item)
                    {
                        continue;
                    }
                    int next = start + item.Length;
                    if (next + item.Length <= str0.Length
                        && str0.Substring(next, item.Length) != item
                        && str0[i + 1] != ' ')
                    {
                        st0.Append(space);
                    }
                    break;
                }
            }

            return st0.ToString();
        }

        /// <summary>
        /// 整理当前代码行
        /// </summary>
        private void TidyCurrentLine()
        {
            // Only the part before the caret is tidied, so text after the caret keeps its spacing
            // and the caret can be put back in front of it.
            string code = text0;
            string tail = text1;
            code = TidyCodeLine(code);
            // The rewritten line ends with the unchanged tail. Moving the selection start back by
            // the tail's length places the caret between the tidied code and that tail.
            Editor.Document.Lines[Editor.SelectedView.Selection.StartEditPosition.Line].Text = code + tail;
            if (tail != "")
            {
                Selection selection = Editor.SelectedView.Selection;
                selection.StartOffset = selection.StartOffset - tail.Length;
            }
        }

        /// <summary>
        /// Runs after a key has changed the document. In order it handles Return between braces,
        /// bracket auto-closing, and ';' tidying. Then it filters out words that start with a digit
        /// or extend a failed completion, captures csKey on a space after an assignment, and
        /// finally opens the member list.
        /// </summary>
        private void Editor_KeyTyped(object sender, KeyTypedEventArgs e)
        {
            if (e.KeyData == Keys.Back && IsOpenBracket(lastCh) && GetCloseBracket(lastCh) == text3)
            {
                Editor.KeyTyped -= new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(Editor_KeyTyped);
                Editor.KeyTyped += new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(Editor_KeyTyped);
            }

            // When Return is pressed with the caret just before '}' and the line above ends with
            // '{', the caret is moved to the column of the last '{' on that line above.
            if (e.KeyData == Keys.Return)
            {
                ActiproSoftware.SyntaxEditor.Document doc = Editor.Document;
                string ctext = doc.Lines[Editor.SelectedView.Selection.StartEditPosition.Line].Text;
                int curChar = Editor.SelectedView.Selection.StartEditPosition.Character;
                int curLine = Editor.SelectedView.Selection.StartEditPosition.Line;
                if (ctext.Length != 0 && curChar < ctext.Length && ctext[curChar] == '}' && curLine - 1 >= 0)
                {
                    string lastLine = doc.Lines[curLine - 1].Text.Trim();
                    if (lastLine.Length >= 1 && lastLine[lastLine.Length - 1] == '{')
                    {
                        string lastLineText = doc.Lines[curLine - 1].Text;
                        int i = lastLineText.Length - 1;
                        for (; i >= 0; i--)
                        {
                            if (lastLineText[i] == '{')
                            {
                                break;
                            }
                        }
                        Editor.SelectedView.Selection.StartEditPosition = new EditPosition(curLine - 1, i);
                    }
                }
            }

            // Auto-closing for ( { " ' [. For example, typing '(' after "Foo" inserts ')' after
            // the caret, giving "Foo()" with the caret between the two.
            if (e.KeyChar == '(' || e.KeyChar == '{' || e.KeyChar == '"' || e.KeyChar == '\'' || e.KeyChar == '[')
            {
                string code = Editor.Document.Lines[Editor.SelectedView.Selection.StartEditPosition.Line].Text;
                if (Editor.SelectedView.Selection.StartEditPosition.Character <= code.Length)
                {
                    code = code.Substring(0, Editor.SelectedView.Selection.StartEditPosition.Character);
                }
                // Drops the character just typed, so code ends with whatever preceded it. Nothing
                // is inserted at the line start, or when the same character was typed twice in a
                // row.
                code = code.Substring(0, code.Length - 1);
                if (code.Length <= 0 || code[code.Length - 1] == e.KeyChar)
                {
                    return;
                }

                char curKey = e.KeyChar;
                if (e.KeyChar == '(')
                {
                    curKey = ')';
                }
                if (e.KeyChar == '{')
                {
                    curKey = '}';
                }
                if (e.KeyChar == '"')
                {
                    curKey = '\"';
                }
                if (e.KeyChar == '\'')
                {
                    curKey = '\'';
                }
                if (e.KeyChar == '[')
                {
                    curKey = ']';
                }
                // Skips the insert when the closing character already sits right after the caret.
                if (text3 != curKey.ToString())
                {
                    Editor.SelectedView.InsertSurroundingText(DocumentModificationType.NoChange, "", curKey.ToString(), true);
                }
                return;
            }

            // '\0' and characters in this string-table set end processing here without opening the
            // member list.
            if (e.KeyChar == '\0' || Resources2.StringTable.GetString2(16750).IndexOf(e.KeyChar) != -1)
            {
                return;
            }
            if (e.KeyChar == ';')
            {
                TidyCurrentLine();
                return;
            }

            string word = GetWordBeforeCaret();
            // A word starting with a digit is taken as a number literal, so no member list is
            // opened.
            if (word != "" && CoreSYS.BoxSelector.isNum(word[0]))
            {
                return;
            }
            // Once a list found nothing for fanxingcanshu, continued typing of a word with that
            // prefix does not reopen the list. The value is cleared when a later list finds
            // matches.
            if (fanxingcanshu != "" && word.Length >= fanxingcanshu.Length
                && word.Substring(0, fanxingcanshu.Length) == fanxingcanshu)
            {
                return;
            }

            if (e.KeyChar == ' ')
            {
                // On a space, text such as "List<int> a = kw " is split on '='. When the right
                // side is the string-table keyword, csKey becomes the first token on the left,
                // here "List<int>". With exactly one ';' before the '=', the statement after it is
                // used.
                string[] parts = text0.TrimEnd().Split('=');
                if (parts.Length != 2)
                {
                    return;
                }
                if (parts[1].Trim() != Resources2.StringTable.GetString2(16784))
                {
                    return;
                }
                string[] statements = parts[0].Split(';');
                string s = statements[0];
                if (statements.Length == 2)
                {
                    s = statements[1];
                }
                s = s.TrimStart().Split(new char[] { ' ' })[0];
                csKey = s;
                csKey = csKey.Trim();
            }

            InitializeSemanticServices();
            // Member lists are requested through the language at the caret's context, so languages
            // without member-list support end the handler here.
            SyntaxLanguage language = Editor.SelectedView.GetCurrentLanguageForContext();
            if (!language.IntelliPromptMemberListSupported)
            {
                return;
            }
            memberListRequested = true;
            language.ShowIntelliPromptMemberList(Editor);
        }

        /// <summary>
        /// Post-processes the member list opened by KeyTyped: it either replaces the list with the
        /// single csKey entry or ranks and filters it by what has been typed.
        /// </summary>
        private void Editor_IntelliPromptMemberListShown(object sender, System.EventArgs e)
        {
            if (!memberListRequested)
            {
                return;
            }
            memberListRequested = false;

            if (csKey != "")
            {
                Editor.IntelliPrompt.MemberList.Clear();
                // The single entry uses image index 15, which the Closing handler treats as one of
                // the item kinds that get surrounding text and parameter info.
                IntelliPromptMemberListItem keyTip = new IntelliPromptMemberListItem(csKey, 15, 15);
                keyTip.Tag = 1;
                keyTip.AutoCompletePreText = csKey;
                Editor.IntelliPrompt.MemberList.Add(keyTip);
                Editor.IntelliPrompt.MemberList.SelectedItem = keyTip;
                csKey = "";
                return;
            }

            IntelliPromptMemberList aer0 = Editor.IntelliPrompt.MemberList;
            aer0.SelectedItem = (IntelliPromptMemberListItem)null;
            // The items are copied before the list is cleared, because they are re-added from this
            // copy after filtering.
            List<IntelliPromptMemberListItem> datList = new List<IntelliPromptMemberListItem>();
            foreach (IntelliPromptMemberListItem item in aer0)
            {
                datList.Add(item);
            }
            aer0.UpdateDescriptionTip();
            // The Line value is added to the completion range's start offset before autoTipKey is
            // cut from the full editor text.
            autoTipKey = Editor.Text.Substring(
                            aer0.CompleteRange.StartOffset
                            + Editor.SelectedView.Selection.StartEditPosition.Line,
                            aer0.CompleteRange.Length);
            if (aer0.Count == 0)
            {
                return;
            }

            foreach (var item in datList)
            {
                if (item.Text[item.Text.Length - 1] == '>')
                {
                    if (item.ImageIndex == 26)
                    {
                        item.AutoCompletePreText = item.Text.Substring(0, item.Text.Length - 1);
                        item.AutoCompletePostText = ">";
                    }
                }
            }

            List<IntelliPromptMemberListItem> sc = GetListDts(datList, autoTipKey);
            aer0.SelectedItem = null;
            aer0.Clear();
            aer0.Sorted = false;
            if (sc.Count > 0)
            {
                aer0.AddRange(sc.ToArray());
                aer0.SelectedItem = sc[0];
                fanxingcanshu = "";
            }
            else
            {
                IntelliPromptMemberListItem newTip = new IntelliPromptMemberListItem(autoTipKey, 0);
                aer0.Add(newTip);
                aer0.SelectedItem = newTip;
                fanxingcanshu = autoTipKey;
            }
        }

        /// <summary>
        /// Scores each item with GetPinyinScore and stores the score in its Tag. With a non-empty
        /// key, only items scoring above 20 are kept; with an empty key, every item is kept. The
        /// kept list is then sorted by Tag.
        /// </summary>
        private List<IntelliPromptMemberListItem> GetListDts(List<IntelliPromptMemberListItem> items, string a)
        {

            List<IntelliPromptMemberListItem> lis0 = new List<IntelliPromptMemberListItem>();
            foreach (IntelliPromptMemberListItem item in items)
            {
                IntelliPromptMemberListItem aer0 = item;
                // Items whose text ends in '>' with image index 26 complete as the text without
                // '>', then '>', so the caret lands before the closing '>'.
                if (aer0.Text[aer0.Text.Length - 1] == '>')
                {
                    if (aer0.ImageIndex == 26)
                    {
                        aer0.AutoCompletePreText = aer0.Text.Substring(0, aer0.Text.Length - 1);
                        aer0.AutoCompletePostText = ">";
                    }
                }

                // These three member names get their own fixed pre- and post-completion text in
                // place of the plain member name.
                if (aer0.Text == "Append")
                {
                    aer0.AutoCompletePreText = "<![CDATA[";
                    aer0.AutoCompletePostText = "]]>";
                }
                if (aer0.Text == "AppendFormat")
                {
                    aer0.AutoCompletePreText = "<![CDATA[ {0}";
                    aer0.AutoCompletePostText = "]]>";
                }
                if (aer0.Text == "AppendLine")
                {
                    aer0.AutoCompletePreText = "<![CDATA[\n";
                    aer0.AutoCompletePostText = "]]>";
                }
                int k = GetPinyinScore(item, a);
                item.Tag = k;
                if (k > 20 && a != "")
                {
                    lis0.Add(item);
                }
                else
                {
                    if (a == "")
                    {
                        lis0.Add(item);
                    }
                }
            }

            CoreSYS.LinqExp.SortSky<IntelliPromptMemberListItem>(lis0, (a_, b_) => ((int)a_.Tag) < ((int)b_.Tag));
            return lis0;
        }

        /// <summary>
        /// Walks back from the caret until a delimiter: ASCII operators and punctuation, the space,
        /// full-width colon and brackets, or the ideographic space. For "x = foo.Bar" it returns
        /// "Bar".
        /// </summary>
        private string GetWordBeforeCaret()
        {
            string code = text0;
            string itemName = "";
            string dks = "+=-><(){}!.%/*|&,^ ;：:" + "【】[]　";
            for (int i = code.Length - 1; i >= 0; --i)
            {
                if (dks.IndexOf(code[i]) != -1)
                {
                    break;
                }
                else
                {
                    itemName = code[i] + itemName;
                }
            }
            return itemName;

        }

        /// <summary>
        /// Tries each prefix of ctext from length 2 upward. A prefix found in itemName scores its
        /// length once if the case matches and once more if it matches ignoring case; the best
        /// prefix score is doubled. A prefix bonus of 100 (or 50 ignoring case) minus the extra
        /// length is then tripled. For "ToString" and "tos": 3*2 + (50-5)*3 = 141.
        /// </summary>
        private int GetMatchScore(string itemName, string ctext)
        {
            int rr0 = 0;
            // A one-character ctext never enters this loop, so it scores by bonus alone; "T"
            // against "Text" gives (100-3)*3 = 291.
            for (int str0len = 2; str0len <= ctext.Length; str0len++)
            {
                int rr10 = 0;
                string shu = ctext.Substring(0, str0len);
                if (itemName.Contains(shu))
                {
                    rr10 = rr10 + shu.Length;
                }
                if (itemName.ToUpper().Contains(shu.ToUpper()))
                {
                    rr10 = rr10 + shu.Length;
                }
                if (rr10 > rr0)
                {
                    rr0 = rr10;
                }
            }
            rr0 = rr0 * 2;

            int bonus = 0;
            if (itemName.Length >= ctext.Length)
            {
                if (itemName.Substring(0, ctext.Length) == ctext)
                {
                    bonus = 100 - (itemName.Length - ctext.Length);
                }
                else if (itemName.Substring(0, ctext.Length).ToUpper() == ctext.ToUpper())
                {
                    bonus = 50 - (itemName.Length - ctext.Length);
                }
            }
            return rr0 + bonus * 3;
        }

        /// <summary>
        /// 获取Ctex的拼音匹配
        /// </summary>
        private int GetPinyinScore(IntelliPromptMemberListItem item, string ctext)
        {
            if (ctext == "")
            {
                if (ContainsChinese(item.Text))
                {
                    return 100;
                }
                return 50;
            }

            int pp = 0;
            int str0len = GetMatchScore(item.Text, ctext);
            if (pp < str0len)
            {
                pp = str0len;
            }
            if (ContainsChinese(item.Text))
            {
                string str1 = Pinyin.GetInitials(item.Text).ToUpper();
                str0len = GetMatchScore(str1, ctext.ToUpper());
                if (pp < str0len)
                {
                    pp = str0len;
                }
                str1 = Pinyin.GetPinyin(item.Text).ToUpper();
                str0len = GetMatchScore(str1, ctext.ToUpper());
                if (pp < str0len)
                {
                    pp = str0len;
                }
            }
            // Small boosts for items with image index 51 or 11, applied only when something
            // already matched so an unmatched item stays at 0.
            if (item.ImageIndex == 51 && pp != 0)
            {
                pp = pp + 1;
            }
            if (item.ImageIndex == 11 && pp != 0)
            {
                pp = pp + 10;
            }
            return pp;
        }

        /// <summary>
        /// 19968 to 40959 is U+4E00 to U+9FFF, the CJK Unified Ideographs block.
        /// </summary>
        private static bool IsChineseChar(char a)
        {
            int codePoint = (int)a;

            if (codePoint >= 19968 && codePoint <= 40959)
            {
                return true;

            }
            return false;
        }

        private static bool ContainsChinese(string a)
        {
            string str0 = a;
            int i;
            for (i = 0; i < str0.Length; i++)
            {
                if (IsChineseChar(str0[i]) == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When the list closes on an item with image index 15, 12 or 60, surrounding text is
        /// inserted at the caret. The closing text differs depending on whether non-blank text
        /// follows the caret. Parameter info is then scheduled 100 ms later.
        /// </summary>
        private void Editor_IntelliPromptMemberListClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (e.Cancel) { return; }
            IntelliPromptMemberListItem mli = Editor.IntelliPrompt.MemberList.SelectedItem;
            if (mli == null || (mli.ImageIndex != 15 && mli.ImageIndex != 12 && mli.ImageIndex != 60))
            {
                return;
            }
            if (text1.Trim() != "")
            {
                Editor.SelectedView.InsertSurroundingText(DocumentModificationType.NoChange, Resources2.StringTable.GetString2(2626), Resources2.StringTable.GetString2(16932), true);
            }
            else
            {
                Editor.SelectedView.InsertSurroundingText(DocumentModificationType.NoChange, Resources2.StringTable.GetString2(2626), Resources2.StringTable.GetString2(16924), true);
            }
            delayedInvoker.Schedule(100, new TimerHelpers.DelayedInvoker.ActionHandler(ShowParameterInfo));
        }

        /// <summary>
        /// Within the process, only the first call starts the semantic parser service and builds
        /// the static resolver with mscorlib and all loaded assemblies as references. Each instance
        /// adds its own snippet folder to that shared resolver and points its document at it.
        /// </summary>
        public void InitializeSemanticServices()
        {
            if (servicesInitialized)
            {
                return;
            }
            servicesInitialized = true;
            if (projectResolver == null)
            {
                SemanticParserService.Start();
                projectResolver = new DotNetProjectResolver();
                projectResolver.CachePath = CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(16938);
                projectResolver.AddExternalReferenceForMSCorLib();
                projectResolver.AddAllAssembliesInAppDomainAsExternalReferences();
            }
            folder = new CodeSnippetFolder("ParamatersHead", CoreSYS.OSEnvironment.RunPath_Dir() + "\\Source\\Bin\\ParamtersHead\\");
            projectResolver.CodeSnippetFolders.Add(folder);
            Editor.Document.LanguageData = projectResolver;
        }

        /// <summary>
        /// 加载项目
        /// </summary>
        public static void LoadProjectContent(List<string> customerClass, List<string> appCode)
        {
            projectResolver.SourceProjectContent.Clear();
            if (customerClass != null)
            {
                foreach (var item in customerClass)
                {
                    projectResolver.SourceProjectContent.LoadForFile(CSharpLanguage, item);
                }
            }

            if (appCode != null)
            {
                foreach (var item in appCode)
                {
                    // Each code string is loaded under a fresh GUID name, so identical strings do
                    // not share one entry.
                    projectResolver.SourceProjectContent.LoadForCode(CSharpLanguage, Guid.NewGuid().ToString(), item);
                }
            }
        }

        /// <summary>
        /// Counts '\n' over the whole text on every change, but only when a LineChanged handler is
        /// attached.
        /// </summary>
        private void Editor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (LineChanged == null)
            {
                return;
            }
            string str0 = Editor.Text;
            int newlines = 0;
            for (int i = 0; i < str0.Length; i++)
            {
                if (str0[i] == '\n')
                {
                    newlines++;
                }
            }
            LineChanged(newlines, this);
        }

        private void RaiseClosing(object sender, EventArgs e)
        {
            if (Closing != null)
            {
                Closing();
            }
        }

        public CodeEditorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public bool LoadFile(string filename)
        {
            if (!System.IO.File.Exists(filename))
            {
                return false;
            }
            FilePath = filename;
            CoreSYS.TextFileOp tfo = new CoreSYS.TextFileOp(filename, false);
            Editor.Text = (string)tfo.ReadAll();
            tfo.Close();
            return true;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        public bool SaveFile()
        {
            CoreSYS.TextFileOp tfo0 = new CoreSYS.TextFileOp(FilePath, true);
            tfo0.Write(Editor.Text, false);
            tfo0.Close();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {

                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ActiproSoftware.SyntaxEditor.Document csDocument = new ActiproSoftware.SyntaxEditor.Document();
            this.Editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.SuspendLayout();
            Editor.AllowDrop = true;
            Editor.BracketHighlightingVisible = true;
            ((System.Windows.Forms.Control)Editor).Dock = System.Windows.Forms.DockStyle.Fill;
            csDocument.Filename = "Demo.cs";
            csDocument.LineModificationMarkingEnabled = true;
            csDocument.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
            Editor.Document = csDocument;
            Editor.IntelliPrompt.DropShadowEnabled = true;
            Editor.IntelliPrompt.SmartTag.ClearOnDocumentModification = true;
            Editor.IntelliPrompt.SmartTag.MultipleSmartTagsEnabled = false;
            Editor.LineNumberMarginVisible = true;
            Editor.Location = new System.Drawing.Point(0, 0);
            Editor.Name = Resources2.StringTable.GetString2(17022);
            Editor.Size = new System.Drawing.Size(740, 406);
            Editor.TabIndex = 14;
            Editor.KeyTyping += new ActiproSoftware.SyntaxEditor.KeyTypingEventHandler(Editor_KeyTyping);
            Editor.KeyTyped += new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(Editor_KeyTyped);
            Editor.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(Editor_DocumentTextChanged);
            Editor.IntelliPromptMemberListShown += new System.EventHandler(Editor_IntelliPromptMemberListShown);
            Editor.IntelliPromptMemberListClosing += new System.ComponentModel.CancelEventHandler(Editor_IntelliPromptMemberListClosing);
            delayedInvoker = new TimerHelpers.DelayedInvoker();
            // 
            // SourceCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Editor);
            this.Name = "SourceCodeForm";
            this.Size = new System.Drawing.Size(740, 406);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Called by delayedInvoker after a member-list choice. It moves the caret one character
        /// forward, into the text just inserted, and then asks the language at the caret for
        /// parameter info.
        /// </summary>
        private void ShowParameterInfo()
        {
            var selection = Editor.SelectedView.Selection;
            int dd = selection.StartOffset;
            selection.StartOffset = dd + 1;
            Editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptParameterInfo(Editor);
        }
    }
}

/*
 * Drives typing assistance for a SyntaxEditor-based script editor: it pairs brackets and quotes,
 * removes a pair's closer on backspace, rebuilds brace blocks on Enter, and opens an IntelliPrompt
 * member list that it then filters and ranks. editor_KeyTyped sets isShowCodeList and sometimes
 * newHelp before it shows the list. editor_IntelliPromptMemberListSelectedItemChanged uses that
 * flag once to rebuild the list, and it records nokey when nothing matches so later keystrokes
 * stop reopening the list. When a member is accepted, the closing handler may append "()" and,
 * after a delay, feed a synthetic key back into editor_KeyTyped.
 */
using ActiproSoftware.SyntaxEditor;
using CoreSYS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        /// <summary>
        /// The regions run in order and several return early, so a bracket key never reaches the
        /// member-list code at the end.
        /// </summary>
        void editor_KeyTyped(object sender, KeyTypedEventArgs e)
        {
            #region 删除配对字符
            // This applies when backspace has just removed the opening half of a pair and the
            // matching closer from pd_1取2 is the character right of the caret.
            if (e.KeyData == Keys.Back && pd是否是配对字符1(back刚刚删除的字符))
            {
                string s2 = pd_1取2(back刚刚删除的字符);
                if (s2 == gb光标右边字符1)
                {
                    // The handler is detached while the keys are queued and reattached immediately
                    // afterwards.
                    editor.KeyTyped -= editor_KeyTyped;
                    // The number of keys sent depends on whether a second character follows the
                    // closer.
                    if (gb光标右边字符2 == "")
                    {
                        SendKeys.Send("");
                        SendKeys.Send("");
                        SendKeys.Send("");
                        SendKeys.Send("");
                    }
                    else
                    {
                        SendKeys.Send("");
                        SendKeys.Send("");
                    }
                    editor.KeyTyped += editor_KeyTyped;
                }
            }
            #endregion

            #region 回车时自动完成上一行的符，如：！{}
            // On Enter, this applies when the caret sits just before '}' and the line above,
            // trimmed, ends with '{', as in "if (a) {" followed by "}".
            if (e.KeyData == Keys.Return)
            {
                EditPosition position = editor.SelectedView.Selection.StartEditPosition;
                string lineText = editor.Document.Lines[position.Line].Text;
                int character = position.Character;
                int iline = position.Line;
                // The guards require a non-empty line, a caret inside it, '}' at the caret and a
                // line above.
                if (lineText.Length != 0 && character < lineText.Length && lineText[character] == '}' && iline - 1 >= 0)
                {
                    string prevLine = editor.Document.Lines[iline - 1].Text.Trim();
                    if (prevLine.Length >= 1 && prevLine[prevLine.Length - 1] == '{')
                    {
                        string prevText = editor.Document.Lines[iline - 1].Text;
                        // The trimmed line above ends with '{', so this backward scan always stops
                        // on its last '{', and i3 never reaches -1.
                        int i3 = prevText.Length - 1;
                        for (; i3 >= 0; i3--)
                        {
                            if (prevText[i3] == '{')
                                break;
                        }
                        editor.SelectedView.Selection.StartEditPosition = new EditPosition(iline - 1, i3);
                        string head = prevLine.Trim();
                        head = head.Replace("", "");
                        head = head.Replace("", "");
                        // The extra key is sent only when the head text is non-empty after the
                        // replacements.
                        if (head != "")
                            SendKeys.Send("");
                        SendKeys.Send("");
                        SendKeys.Send("");
                    }
                }
            }
            #endregion

            #region 生成闭合符
            if (e.KeyChar == '(' || e.KeyChar == '{' || e.KeyChar == '"' || e.KeyChar == '\'' || e.KeyChar == '[')
            {
                string wenZiXL = editor.Document.Lines[editor.SelectedView.Selection.StartEditPosition.Line].Text;
                // The line is cut at the caret and then its last character, the one just typed, is
                // dropped. For "f(" with the caret at 2, wenZiXL becomes "f".
                if (editor.SelectedView.Selection.StartEditPosition.Character <= wenZiXL.Length)
                    wenZiXL = wenZiXL.Substring(0, editor.SelectedView.Selection.StartEditPosition.Character);
                wenZiXL = wenZiXL.Substring(0, wenZiXL.Length - 1);
                // No closer is added when the typed character starts the line or repeats the
                // character before it, as in "((".
                if (wenZiXL.Length <= 0 || wenZiXL[wenZiXL.Length - 1] == e.KeyChar)
                    return;
                char c = e.KeyChar;
                switch (e.KeyChar)
                {
                    case '(':
                        c = ')';
                        break;
                    case '{':
                        c = '}';
                        break;
                    case '[':
                        c = ']';
                        break;
                }
                // Quotes keep their own character as the closer, and the closer is not added if it
                // is already right of the caret.
                if (gb光标右边字符1 != c.ToString())
                    editor.SelectedView.InsertSurroundingText(DocumentModificationType.Indent, "", c.ToString(), true);
                return;
            }
            #endregion

            label2.Text = "";
            string str_dui = "";
            // A KeyChar of 0 ends the handler here.
            if (e.KeyChar == 0 || str_dui.IndexOf(e.KeyChar) != -1)
                return;
            // Typing ';' formats the current line instead of prompting.
            if (e.KeyChar == ';')
            {
                FormatCurLine();
                return;
            }
            string curKey = GetCurKey();
            // A word starting with a digit is treated as a number, so no list opens.
            if (curKey != "" && CoreSYS.YZ.isNum(curKey[0]))
                return;
            // nokey is the word that last produced no matches. While the current word still starts
            // with it, for example "foob" after "foo", the list stays closed.
            if (nokey != "" && curKey.Length >= nokey.Length && curKey.Substring(0, nokey.Length) == nokey)
                return;
            // A space after "Type name =" with nothing after '=' stores the type as newHelp. For
            // "int i; Foo f =", the split on ';' gives " Foo f ", so newHelp becomes "Foo". A line
            // with two '=' returns.
            if (e.KeyChar == ' ')
            {
                string[] s = gb光标左边文本.TrimEnd().Split('=');
                if (s.Length != 2 || s[1].Trim() != "")
                    return;
                string[] d = s[0].Split(';');
                string type = d[0];
                if (d.Length == 2)
                    type = d[1];
                type = type.Trim().Split(' ')[0];
                newHelp = type;
                newHelp = newHelp.Trim();
            }
            init();
            SyntaxLanguage syntaxLanguage = editor.SelectedView.Language;
            if (syntaxLanguage != null)
            {
                // This flag lets the next selection-changed event rebuild the list exactly once.
                isShowCodeList = true;
                syntaxLanguage.ShowIntelliPromptMemberList(editor);
            }
        }

        /// <summary>
        /// Accepting an item with image index 15, 12 or 60 appends "()" when only whitespace is
        /// right of the caret. After 100 ms it re-enters editor_KeyTyped with KeyData Left, so the
        /// backspace and Enter regions are skipped.
        /// </summary>
        void editor_IntelliPromptMemberListClosing(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
                return;
            IntelliPromptMemberListItem item = editor.IntelliPrompt.MemberList.SelectedItem;
            if (item == null || (item.ImageIndex != 15 && item.ImageIndex != 12 && item.ImageIndex != 60))
                return;
            if (gb光标右边文本.Trim() == "")
                editor.SelectedView.InsertSurroundingText(DocumentModificationType.Indent, "", "()", true);
            else
                editor.SelectedView.InsertSurroundingText(DocumentModificationType.Indent, "", "", true);
            FireAfter(() =>
            {
                editor_KeyTyped(null, new KeyTypedEventArgs('^') { KeyData = Keys.Left });
            }, 100);
        }

        private void editor_IntelliPromptMemberListSelectedItemChanged(object sender, EventArgs e)
        {
            if (!isShowCodeList)
                return;
            isShowCodeList = false;
            // A pending newHelp replaces the whole list with that single type name. Its image
            // index is 15, so accepting it also goes through the "()" branch of the closing
            // handler.
            if (newHelp != "")
            {
                editor.IntelliPrompt.MemberList.Clear();
                IntelliPromptMemberListItem ss = new IntelliPromptMemberListItem(newHelp, 15, 15);
                ss.Tag = 1;
                ss.AutoCompletePreText = newHelp;
                editor.IntelliPrompt.MemberList.Add(ss);
                editor.IntelliPrompt.MemberList.SelectedItem = ss;
                newHelp = "";
                return;
            }
            #region help内容
            IntelliPromptMemberList l = editor.IntelliPrompt.MemberList;
            l.SelectedItem = null;
            // The items are copied first because the list is cleared before GetHelpCode2's results
            // are added.
            var list = new List<IntelliPromptMemberListItem>();
            foreach (IntelliPromptMemberListItem item in l)
                list.Add(item);

            editor.IntelliPrompt.MemberList.UpdateDescriptionTip();

            // The typed word is read from the completion range, with the caret's line number added
            // to the start offset.
            key = editor.Text.Substring(l.CompleteRange.StartOffset + editor.SelectedView.Selection.StartEditPosition.Line, l.CompleteRange.Length);
            label2.Text = key;
            if (l.Count == 0)
                return;

            foreach (IntelliPromptMemberListItem x in list)
            {
                // For image-26 items ending in '>', the '>' becomes post text, so the caret is
                // placed before it.
                if (x.Text[x.Text.Length - 1] != '>')
                    continue;
                if (x.ImageIndex != 26)
                    continue;
                x.AutoCompletePreText = x.Text.Substring(0, x.Text.Length - 1);
                x.AutoCompletePostText = ">";
            }
            #endregion

            #region 增加类型成员
            List<IntelliPromptMemberListItem> memberListItems = GetHelpCode2(list, key);
            l.SelectedItem = null;
            l.Clear();
            l.Sorted = false;
            if (memberListItems.Count != 0)
            {
                l.AddRange(memberListItems.ToArray());
                l.SelectedItem = memberListItems[0];
                nokey = "";
                return;
            }
            #endregion
            // With no ranked matches, the typed word is offered as the only item, remembered in
            // nokey, and Shift+End is sent.
            var addkey = new IntelliPromptMemberListItem(key, 0);
            l.Add(addkey);
            l.SelectedItem = addkey;
            nokey = key;
            SendKeys.Send("+{End}");
        }

        /// <summary>
        /// Each item gets the same post-text fixes, and its 取代码提示评估 score is stored in Tag. With a
        /// non-empty key only scores above 20 are kept; with an empty key every item is kept. The
        /// result is sorted by SortSky using IsTagLess.
        /// </summary>
        private List<IntelliPromptMemberListItem> GetHelpCode2(List<IntelliPromptMemberListItem> ms, string key)
        {
            var mgxx = new List<IntelliPromptMemberListItem>();
            foreach (IntelliPromptMemberListItem m in ms)
            {
                IntelliPromptMemberListItem x = m;

                if (x.Text.Last() == '>' && x.ImageIndex == 26)
                {
                    x.AutoCompletePreText = x.Text.Substring(0, x.Text.Length - 1);
                    x.AutoCompletePostText = ">";
                }
                // These underscore-only names get "_" as post text, split off from the rest.
                if (x.Text == "__")
                {
                    x.AutoCompletePreText = "_";
                    x.AutoCompletePostText = "_";
                }
                if (x.Text == "____")
                {
                    x.AutoCompletePreText = "__";
                    x.AutoCompletePostText = "_";
                }
                if (x.Text == "_____")
                {
                    x.AutoCompletePreText = "___";
                    x.AutoCompletePostText = "_";
                }
                int intpd = 取代码提示评估(m, key);
                m.Tag = intpd;
                if ((key != ""))
                {
                    if (intpd > 20)
                        mgxx.Add(m);
                }
                else
                    if (key == "")//显示所有
                    mgxx.Add(m);
            }
            CoreSYS.LinqExp.SortSky(mgxx, IsTagLess);
            return mgxx;
        }

        /// <summary>
        /// This walks left from the caret, collecting characters until it meets a space,
        /// punctuation or a line break. "a.foo" yields "foo", and "x = " yields "".
        /// </summary>
        private string GetCurKey()
        {
            string lineText = gb光标左边文本;
            string t = "";
            string sq = " ~`!@#$%^&*()-+={}|[]\\:\";'<>?,./'\r\n'";
            for (int i = lineText.Length - 1; i >= 0; i--)
            {
                if (sq.IndexOf(lineText[i]) != -1)
                    break;
                t = lineText[i] + t;
            }
            return t;
        }
    }
}

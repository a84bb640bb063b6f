/*
 * Inserts spaces around a fixed set of keywords and the "<" sign in script text, then rewrites the
 * editor's current line with the result. FormatCurLine passes the text left of the cursor through
 * FormatCode and puts the text right of the cursor back after it unchanged. FormatCode walks the
 * original string one character at a time: characters for which is是否有引号 returns true are copied
 * untouched, and elsewhere a space goes before and after each keyword match unless a space or the
 * same keyword is already next to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CoreSYS;
using ActiproSoftware.SyntaxEditor;

namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        private string FormatCode(string code)
        {
            // This space-free copy only decides which keyword list applies. The scan below works
            // on the original code, so existing spaces and line breaks are kept.
            var text = code.Replace(" ", "");
            text = text.Trim();
            List<string> allWords = new List<string>();
            allWords.Add("<");
            allWords.Add("KEYWORD_1366");
            allWords.Add("KEYWORD_1264");
            allWords.Add("KEYWORD_12986");
            allWords.Add("KEYWORD_12992");
            allWords.Add("KEYWORD_12998");
            allWords.Add("KEYWORD_13006");
            allWords.Add("KEYWORD_13014");
            allWords.Add("KEYWORD_13022");
            allWords.Add("KEYWORD_998");
            allWords.Add("KEYWORD_13030");
            allWords.Add("KEYWORD_13036");
            allWords.Add("KEYWORD_13044");
            allWords.Add("KEYWORD_13052");
            allWords.Add("KEYWORD_13060");
            allWords.Add("KEYWORD_13066");
            allWords.Add("KEYWORD_13074");
            allWords.Add("KEYWORD_13082");
            allWords.Add("KEYWORD_13090");
            allWords.Add("KEYWORD_13098");
            allWords.Add("KEYWORD_2194");
            var keyWords = allWords;
            // If a '<' comes before the first '>', the second list is used. It leaves out
            // KEYWORD_998 and KEYWORD_13030, so those two are not spaced in that case.
            if (text.Contains("<"))
            {
                var firstLi = text.IndexOf('<');
                var firstRi = text.IndexOf('>');
                if (!(firstLi == -1 || firstRi == -1 || firstLi >= firstRi))
                {
                    List<string> topics = new List<string>();
                    topics.Add("<");
                    topics.Add("KEYWORD_1366");
                    topics.Add("KEYWORD_1264");
                    topics.Add("KEYWORD_12986");
                    topics.Add("KEYWORD_12992");
                    topics.Add("KEYWORD_12998");
                    topics.Add("KEYWORD_13006");
                    topics.Add("KEYWORD_13014");
                    topics.Add("KEYWORD_13022");
                    topics.Add("KEYWORD_13036");
                    topics.Add("KEYWORD_13044");
                    topics.Add("KEYWORD_13052");
                    topics.Add("KEYWORD_13060");
                    topics.Add("KEYWORD_13066");
                    topics.Add("KEYWORD_13074");
                    topics.Add("KEYWORD_13082");
                    topics.Add("KEYWORD_13090");
                    topics.Add("KEYWORD_13098");
                    topics.Add("KEYWORD_2194");
                    keyWords = topics;
                }
            }
            // The list is reordered with IsShorter before the scan, and at any position the first
            // keyword in this order that matches wins.
            keyWords.SortSky(IsShorter);
            var result = new StringBuilder();
            for (int i = 0; i < code.Length; i++)
            {
                if (is是否有引号(code, i))
                {
                    result.Append(code[i].ToString());
                    continue;
                }
                bool isIndent = true;
                if (code[i] != '\n')
                {
                    for (int j = 0; j < keyWords.Count; j++)
                    {
                        // Keywords are never matched at the first or last character, so a keyword
                        // there is copied as plain characters.
                        if (i == 0 || i == code.Length - 1) break;
                        var keyWord = keyWords[j];
                        if (i + keyWord.Length > code.Length) continue;
                        var preWord = code.Substring(i, keyWord.Length);
                        if (preWord != keyWord) continue;
                        // A space goes in front only when the previous character is not a space
                        // and the text just before is not the same keyword, so "<<" stays
                        // together. KEYWORD_13014 and KEYWORD_13022 never get a leading space.
                        // Example: in "a<b", at i=1 the "<" matches and "a" is neither "<" nor a
                        // space, so the output becomes "a <".
                        if (keyWord != "KEYWORD_13014" && keyWord != "KEYWORD_13022" && i - keyWord.Length >= 0)
                        {
                            var lastWord = code.Substring(i - keyWord.Length, keyWord.Length);
                            if (lastWord != keyWord && code[i - 1] != ' ')
                                result.Append(" ");
                        }
                        // Moves i onto the keyword's last character, so the trailing check below
                        // sees the keyword ending at i.
                        i += keyWord.Length - 1;
                        result.Append(keyWord);
                        isIndent = false;
                        break;
                    }
                }
                if (isIndent)
                {
                    result.Append(code[i].ToString());
                }
                if (code[i] == '\n') continue;
                // Trailing check: if a keyword ends at i and more text follows, a space is
                // appended unless the next character is a space or the same keyword follows.
                // Continuing "a<b", at i=1 the next character "b" passes both tests, giving "a <
                // b".
                for (int j = 0; j < keyWords.Count; j++)
                {
                    var keyWord = keyWords[j];
                    var start = i - keyWord.Length + 1;
                    if (i + 1 < keyWord.Length || i >= code.Length - 1 || start < 0) continue;
                    var curWord = code.Substring(start, keyWord.Length);
                    if (curWord != keyWord) continue;
                    if (keyWord != "KEYWORD_13014" && keyWord != "KEYWORD_13022")
                    {
                        var next = start + keyWord.Length;
                        if (next + keyWord.Length <= code.Length
                            && code.Substring(next, keyWord.Length) != keyWord
                            && code[i + 1] != ' ')
                            result.Append(" ");
                    }
                    else
                    {
                        // For KEYWORD_13014 and KEYWORD_13022 only the single next character is
                        // looked at before the trailing space is added.
                        var next = start + 1;
                        if (next + 1 <= code.Length
                            && code.Substring(next, 1) != "KEYWORD_13116"
                            && code[i + 1] != ' ')
                            result.Append(" ");
                    }
                    break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 格式化当前行
        /// 1. 单词间添加空格
        /// 2. 对于左尖括号<,后边不要添加空格,避免后续搜索代码段时的误判
        /// </summary>
        private void FormatCurLine()
        {
            // Only the text left of the cursor is formatted, so text already typed to the right is
            // not respaced.
            var left = gb光标左边文本;
            var right = gb光标右边文本;
            var newText = FormatCode(left);
            editor.Document.Lines[editor.ActiveView.Selection.EndPosition.Line].Text = newText + right;
            // When text remains right of the cursor, the selection start is set right.Length
            // characters before the selection end offset.
            if (right != "")
            {
                editor.ActiveView.Selection.StartOffset = editor.ActiveView.Selection.EndOffset - right.Length;
            }
        }
    }
}

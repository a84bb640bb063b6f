/*
 * Wraps one FileStream for a text file at dir\fileName. A reader and a writer are made lazily over
 * that same stream, and each call seeks the stream before it reads or writes. Read records the
 * last line (upStr) and how many bytes its line break takes (upBreak). AddText in Up mode uses
 * these two values to overwrite that last line in place. NewFS recreates the file empty, and Close
 * ends the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace CoreSYS
{
    public partial class TextFileOp
    {
        public string fileNameOnKZM;
        
        public string fileName;
        /// <summary>
        /// 不需要以\结束哦
        /// </summary>
        public string dir;

        /// <summary>
        /// dir must not end in a backslash: dir "C:\\data" with fileName "a.txt" gives
        /// "C:\\data\\a.txt".
        /// </summary>
        public string allPath { get { return string.Format("{0}\\{1}", dir, fileName); } }
        /// <summary>
        /// 传入文件路径
        /// </summary>
        /// <param name="path"></param>
        public static List<string> ReadText(string path)
        {
            // Reads all lines from a path and closes the stream before returning them.
            TextFileOp ft = new TextFileOp(path, false);
            List<string> s = ft.Read();
            ft.Close();
            return s;
        }
        FileStream fs;

        /// <summary>
        /// 重新以写读进行FS进行初始化
        /// </summary>
        /// <returns>返回True，表示成功无报错。无错误表示通过</returns>
        public bool NewFS()
        {
            // The old reader and writer wrap the closed stream, so they are dropped and rebuilt on
            // next use. Clearing upStr makes the next Up-mode AddText append instead of stepping
            // back.
            fs.Close();
            sr = null;
            sw = null;
            upStr = "";
            fs = new FileStream(allPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            return true;
        }

        StreamReader sr;
        StreamWriter sw;
        public List<string> Read()
        {
            List<string> strs = new List<string>();
            if (sr == null)
            {
                sr = new StreamReader(fs);
            }
            // Reading starts at the file head no matter where an earlier write left the position.
            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            while (!sr.EndOfStream)
            {
                strs.Add(sr.ReadLine());
            }
            // An empty file leaves upStr and upBreak as they were.
            if (strs.Count >= 1)
            {
                upStr = strs[strs.Count - 1];
                upBreak = TailBreakLength();
            }
            return strs;
        }
        /// <summary>
        /// 从文件头读取整个文件里描述的文本文件，行间以换行符分割
        /// </summary>
        /// <returns></returns>
        public string ReadForText()
        {
            string s="";
            if (sr == null)
            {
                sr = new StreamReader(fs);
            }
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            s = sr.ReadToEnd();
            return s;
        }

        public S ReadAll<S>()
        {
            if (sr == null)
            {
                sr = new StreamReader(fs);
            }
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            // The text is cast through object, so S must be string at run time or an
            // InvalidCastException is thrown.
            return (S)(object)sr.ReadToEnd();
        }


        /// <summary>
        /// upStr is the last line known at the end of the file; upBreak defaults to 2, the byte
        /// length of "\r\n".
        /// </summary>
        string upStr = "";
        int upBreak = 2;

        /// <summary>
        /// Returns 2 for a file ending in "\r\n", 1 for "\n" alone, 0 otherwise or when empty; it
        /// leaves the stream at the end.
        /// </summary>
        private int TailBreakLength()
        {
            long len = fs.Length;
            int n = 0;
            if (len >= 1)
            {
                fs.Seek(-1, SeekOrigin.End);
                if (fs.ReadByte() == '\n') n = 1;
            }
            if (n == 1 && len >= 2)
            {
                fs.Seek(-2, SeekOrigin.End);
                if (fs.ReadByte() == '\r') n = 2;
            }
            return n;
        }

        public bool AddText(List<string> strs, bool Up = false)
        {
            // A null or empty list writes nothing and returns false.
            if (strs == null || strs.Count == 0)
                return false;

            if (sw == null)
            {
                sw = new StreamWriter(fs);
            }

            string f = strs[0];
            string tr = "";
            // In Up mode, pads the first line with spaces to the byte length of upStr, so it
            // covers all of the old line's bytes: upStr "hello" and "hi" give "hi   ".
            for (int i = sw.Encoding.GetByteCount(f); i < sw.Encoding.GetByteCount(upStr) && Up == true; i++)
            {
                tr += " ";
            }
            f += tr;
            int offset = 0;
            if (Up == true && upStr != "")
            {
                // Up mode steps back over the last line plus its line break,
                // counted in bytes of the writer's encoding; upStr "abc" with "\r\n" gives offset -5.
                offset = -(sw.Encoding.GetByteCount(upStr) + upBreak);
            }
            // With offset 0 the text is appended at the end.
            sw.BaseStream.Seek(offset, SeekOrigin.End);
            sw.WriteLine(f);
            for (int i = 1; i < strs.Count; i++)
            {
                sw.WriteLine(strs[i]);
            }
            // Every line just written ends with the writer's NewLine, so its byte length becomes
            // the new upBreak.
            upBreak = sw.Encoding.GetByteCount(sw.NewLine);
            if (strs.Count > 1)
                upStr = strs[strs.Count - 1];
            else
                upStr = f;
            // Flushing puts the text into the shared stream, so a later read sees it.
            sw.Flush();
            return true;
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool Write(ref string str)
        {
            if (str == null)
                return false;
            if (sw == null)
            {
                sw = new StreamWriter(fs);
            }
            // This overwrites from offset 0 after emptying the file, so no older bytes stay.
            sw.BaseStream.Seek(0, SeekOrigin.Begin);
            sw.BaseStream.SetLength(0);
            sw.Write(str);
            sw.Flush();
            return true;
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool Write<S>(S str)
        {
            if (str == null)
                return false;
            if (sw == null)
            {
                sw = new StreamWriter(fs);
            }
            sw.BaseStream.Seek(0, SeekOrigin.Begin);
            sw.BaseStream.SetLength(0);
            // The value is cast through object to string, so any S other than string throws
            // InvalidCastException.
            sw.Write((string)(object)str);
            sw.Flush();
            return true;
        }

        public void Close()
        {
            // Every write already flushes, so closing only the stream keeps all written text.
            fs.Close();
        }
    }
}

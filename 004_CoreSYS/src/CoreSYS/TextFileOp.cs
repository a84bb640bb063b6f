/*
 * Wraps one file stream opened for shared read and write, with a reader and writer that are
 * created on first use and then reused, so their encoding is fixed by the first call that builds
 * them. lastData holds the last line seen by a line read or line write, and the Up mode of AddText
 * depends on it to overwrite that line in place. NewFS truncates the file and resets this shared
 * state.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
namespace CoreSYS {
    public class TextFileOp {
        public string fileNameOnKZM;
        public string allPath
        {
            get
            {
                return string.Format(@"{0}\{1}",dir,fileName);
            }
        }
        /// <summary>
        /// Opens, reads all lines with the default reader and closes; since the constructor uses
        /// OpenOrCreate, a missing file is created empty and an empty list is returned.
        /// </summary>
        public static List<string> ReadText(string path) {
            TextFileOp txt = new TextFileOp(path);
            List<string> str = txt.Read();
            txt.Close();
            return str;
        }
        public string fileName;
        public string dir;
        /// <summary>
        /// The containing directory is created first so the stream can be opened when the folder
        /// does not exist yet; isCls true opens with FileMode.Create, truncating any existing
        /// content, while false keeps it.
        /// </summary>
        public TextFileOp(string path,bool isCls = false)
        {
            fileName = OSEnvironment.GetDirName(path);
            dir = OSEnvironment.GetDir(path) + @"\";
            fileNameOnKZM = OSEnvironment.GetDirNameNoKZM(path);
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(path));
            if (isCls)
            {
                fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            } else
            {
                fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            }
        }
        /// <summary>
        /// Last line read by Read or ReadASCII, or last line written by the list AddText; an empty
        /// value turns off both the padding and the rewind of Up.
        /// </summary>
        string lastData = "";
        FileStream fs;
        StreamReader read;
        StreamWriter write;
        /// <summary>
        /// Replaces the stream with a fresh truncated one at allPath and drops the old reader and
        /// writer so the next call builds them on the new stream.
        /// </summary>
        public bool NewFS()
        {
            fs.Close();
            read = null;
            write = null;
            lastData = "";
            fs = new FileStream(allPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            return true;
        }
        public List<string> ReadASCII()
        {
            List<string> str = new List<string>();
            // Because the reader is kept once created, a reader first built by Read is reused here
            // with its default encoding rather than ASCII.
            if (read == null)
            {
                read = new StreamReader(fs, Encoding.ASCII);
            }

            // Rewinds so each call returns the file from its start, not from where the previous
            // read stopped.
            read.BaseStream.Seek(0, SeekOrigin.Begin);
            while (!read.EndOfStream)
            {
                str.Add(read.ReadLine());
            }
            // Only a non-empty file updates lastData; an empty one leaves the previous value.
            if (str.Count >= 1)
            {
                lastData = str[str.Count - 1];
            }
            return str;
        }

        public List<string> Read()
        {
            List<string> str = new List<string>();
            if (read == null)
            {
                read = new StreamReader(fs);
            }

            read.BaseStream.Seek(0, SeekOrigin.Begin);
            while (!read.EndOfStream)
            {
                str.Add(read.ReadLine());
            }
            if (str.Count>= 1)
            {
                lastData = str[str.Count-1];
            }
            return str;
        }

        public string ReadForText()
        {
            if (read == null)
            {
                read = new StreamReader(fs);
            }
            read.BaseStream.Seek(0, SeekOrigin.Begin);
            return read.ReadToEnd();
        }
        /// <summary>
        /// Same whole-file read as ReadForText, returned through the explicit conversion to S.
        /// </summary>
        public S ReadAll()
        {
            if (read == null)
            {
                read = new StreamReader(fs);
            }
            read.BaseStream.Seek(0, SeekOrigin.Begin);
            return (S)read.ReadToEnd();
        }

        public bool AddText(List<string> strs,bool Up = false,bool GB2312 = false)
        {
            if (strs == null || strs.Count == 0)
            {
                return false;
            }
            if (write == null)
            {
                if (GB2312)
                {
                    write = new StreamWriter(fs, Encoding.GetEncoding("GBK"));
                }
                else
                {
                    write = new StreamWriter(fs);
                }
            }
            // With Up, the first line is padded with spaces until its encoded byte count reaches
            // that of lastData, so the overwrite covers every old byte; with lastData "abcde" and
            // "ab", three spaces are added.
            string str = strs[0];
            string s1 = "";
            for (int i = write.Encoding.GetByteCount(str); i < write.Encoding.GetByteCount(lastData) && Up;i++ ) {
                s1 += " ";
            }
            str  += s1;
            int w =0;
            if (Up && lastData != "") {
                // Seeks back over the last line's encoded bytes plus two bytes for CRLF, so it
                // assumes a trailing newline; "abcde" gives an offset of -7.
                w =0 -(write.Encoding.GetByteCount(lastData)+2);
            }
            // With w at 0 the lines are appended after the current end of the file.
            write.BaseStream.Seek(w, SeekOrigin.End);
            write.WriteLine(str);
            for (int i = 1 ; i < strs.Count;i++) {
                write.WriteLine(strs[i]);
            }
            // lastData becomes the final line written, so a following Up call rewrites that line;
            // for a single line it is the padded string.
            if (strs.Count>1)
            {
                lastData = strs[strs.Count-1]; 
            } else
            {
                lastData = str;
            }
            write.Flush();

            return true;
        }
        /// <summary>
        /// Appends raw text with no newline and leaves lastData unchanged, so a later Up call still
        /// targets the line recorded before.
        /// </summary>
        public bool AddText(string strs, bool Up = false, bool GB2312 = false)
        {
            if (strs == null)
            {
                return false;
            }
            if (write == null)
            {
                if (GB2312)
                {
                    write = new StreamWriter(fs, Encoding.GetEncoding("GBK"));
                }
                else
                {
                    write = new StreamWriter(fs);
                }
            }
            write.BaseStream.Seek(0, SeekOrigin.End);
            write.Write(strs);
            write.Flush();
            return true;
        }

        public bool Write(ref string str,bool GB2312 = false)
        {
            if (str == null)
            {
                return false;
            }
            if (write == null)
            {
                if (GB2312)
                {
                    write = new StreamWriter(fs, Encoding.GetEncoding(@"GBK"));
                }
                else
                {
                    write = new StreamWriter(fs);
                }
            }
            // Writes from offset 0 after truncating, so no tail of the old content remains.
            write.BaseStream.Seek(0, SeekOrigin.Begin);
            write.BaseStream.SetLength(0);
            write.Write(str);
            write.Flush();
            return true;
        }


        /// <summary>
        /// Whole-file replace like the string overload, taking S and converting it with an explicit
        /// cast to string.
        /// </summary>
        public bool Write(S str, bool GB2312 = false)
        {
            if (str == null)
            {
                return false;
            }
            if (write == null)
            {
                if (GB2312)
                {
                    write = new StreamWriter(fs, Encoding.GetEncoding(@"GBK"));
                }
                else
                {
                    write = new StreamWriter(fs);
                }
            }
            write.BaseStream.Seek(0, SeekOrigin.Begin);
            write.BaseStream.SetLength(0);
            write.Write((string)str);
            write.Flush();
            return true;
        }

        // 摘要: 
        //     关闭当前的流对象并释放与之相关的任何系统资源。
        public void Close()
        {
            // Only the stream is closed; the reader and writer are not disposed, and every write
            // method has already flushed its text.
            fs.Close();
        }
    }
}

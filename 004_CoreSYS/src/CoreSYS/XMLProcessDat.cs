/*
 * Turns a block of space-aligned text lines into ProcessDat records, one per line that splits into
 * exactly seven fields, all tagged with the same file value. GetMsg then joins the parsed names
 * into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CoreSYS
{
    public class ProcessDat
    {
        public string name;
        public int id;
        public string type;
        public string file;
    }
    public class ProcessOp
    {
        public List<ProcessDat> Processes;
        public ProcessOp(string msg, string file)
        {
            Processes = new List<ProcessDat>();
            List<string> list = msg.Replace("\r", "").Split('\n').ToList();
            // Starting at index 5 means the first five lines are never parsed, even if they hold
            // data.
            for (int i = 5; i < list.Count; i++)
            {
                string info = list[i];
                if (info.Trim() != "")
                {
                    int k = 0;
                    // Each pass roughly halves every run of spaces (8 become 4, then 2, then 1),
                    // so 32 passes leave single spaces between columns; tabs are not touched.
                    while (k < 32)
                    {
                        info = info.Replace("  "," ");
                        k++;
                    }
                    string[] sp = info.Split(' ');
                    // A leading or trailing space leaves an empty field at that end, so such a
                    // line no longer has seven fields and is dropped, like any other field count.
                    if (sp.Length == 7)
                    {
                        ProcessDat pd = new ProcessDat();
                        pd.name = sp[0];
                        // If field 2 is not an integer, TryParse leaves id at 0; fields 1, 3, 5
                        // and 6 are not kept.
                        int.TryParse(sp[2], out pd.id);
                      
                        pd.type = sp[4];
                        pd.file = file;
                        Processes.Add(pd);
                    }
                }
            }
        }
        /// <summary>
        /// No processes gives ""; names "a" and "b" give "a,b".
        /// </summary>
        public string GetMsg()
        {
            string msg = "";
            for (int i =  0;i < Processes.Count;i++)
            {
                msg += Processes[i].name;
                if (i != Processes.Count - 1) msg += ",";
            }
           
            return msg;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Ookii.Dialogs;
using System.Security.Cryptography;
using System.Management;
using System.Web;
namespace CoreSYS
{
    public class Product
    {
        public String path;
        public String name;
        public String FileVer;
        public String ProVer;
        public String copy;
        public String lang;
        public String ProText;
        public String ProVer_Short { 
get {
                // ProVer must be set before this is read; a null value throws here.
                List<string> fileVerParts = ProVer.Split('.').ToList();
                while (fileVerParts.Count > 2)
                {
                    if (fileVerParts[fileVerParts.Count - 1] == "0")
                    {
                        fileVerParts.RemoveAt(fileVerParts.Count - 1);
                    }
                    else
                    {
                        break;
                    }
                }
                return ListCounter.ListToText(fileVerParts, ".", "");
            }
        }
        public String GetTitleText { 
get
            {
                // A set ProText replaces the composed title.
                if (ProText != null)
                    return ProText;
                else
                    return String.Format("{0}, version {1}, {2}", name, ProVer, copy);
            }
        }
        public String TitleText { 
get
            {
                return String.Format("{0} v{1}", name, ProVer);
            }
        }

        /// <summary>
        /// Leaves every field null, so ProVer must be assigned before ProVer_Short is read.
        /// </summary>
        public Product() { }

        public Product(string filename)
        {
            // Any failure reading the version info is swallowed, so every field stays null.
            try
            {
                FileVersionInfo o = FileVersionInfo.GetVersionInfo(filename);
                if (o != null)
                {
                    path = o.FileName;
                    name = o.ProductName;
                    FileVer = o.FileVersion;
                    ProVer = o.ProductVersion;
                    copy = o.LegalCopyright;
                    lang = o.Language;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

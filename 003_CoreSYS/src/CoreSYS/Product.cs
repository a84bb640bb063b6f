/*
 * Holds product metadata read from a file's version resource and builds display strings from it,
 * using localized format strings looked up by number. The constructor that takes a file name fills
 * the fields. If reading the version info throws, the exception is swallowed and the fields stay
 * null.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace CoreSYS
{
    public class Product
    {
        public string path;
        public string name;
        public string FileVer;
        public string ProVer;
        public string copy;
        public string lang;

        public string GetTitleText
        {
            get { return string.Format(PartStrings.CoreSysStrings.Get(2300), name, ProVer, copy); }
        }

        public string TitleText
        {
            get { return string.Format(PartStrings.CoreSysStrings.Get(2338), name, ProVer); }
        }

        public string HomeText
        {
            get
            {
                var spl = ProVer.Split('.').ToList();
                return string.Format(PartStrings.CoreSysStrings.Get(2338), name, spl[0] + PartStrings.CoreSysStrings.Get(2356) + spl[1]);
            }
        }

        public Product()
        {

        }
        public Product(string filename)
        {
            try
            {
                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(filename);
                if (fileInfo is FileVersionInfo)
                {
                    path = fileInfo.FileName;
                    name = fileInfo.ProductName;
                    FileVer = fileInfo.FileVersion;
                    copy = fileInfo.LegalCopyright;
                    ProVer = fileInfo.ProductVersion;
                    lang = fileInfo.Language;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}

// Stand-in for the Visual Basic runtime (Microsoft.VisualBasic.dll), not Microsoft code: Debian's Mono
// does not ship it. Only what the plug-in calls: FileIO.FileSystem's delete to the recycle bin (here
// the freedesktop.org trash in ~/.local/share/Trash) and CompilerServices.Conversions.ToString.
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.VisualBasic.FileIO
{
    public enum UIOption { OnlyErrorDialogs = 2, AllDialogs = 3 }

    public enum RecycleOption { DeletePermanently = 2, SendToRecycleBin = 3 }

    public static class FileSystem
    {
        /// <summary>
        /// showUI is ignored and no dialog is ever shown, where the Visual Basic runtime shows
        /// error dialogs, and progress as well with AllDialogs.
        /// </summary>
        public static void DeleteFile(string file, UIOption showUI, RecycleOption recycle)
        {
            if (!File.Exists(file)) throw new FileNotFoundException(file);
            if (recycle == RecycleOption.DeletePermanently) File.Delete(file);
            else Trash(file, false);
        }

        public static void DeleteDirectory(string directory, UIOption showUI, RecycleOption recycle)
        {
            if (!Directory.Exists(directory)) throw new DirectoryNotFoundException(directory);
            if (recycle == RecycleOption.DeletePermanently) Directory.Delete(directory, true);
            else Trash(directory, true);
        }

        /// <summary>Moves the file or folder into the trash's files/ and writes its .trashinfo beside, in info/.</summary>
        static void Trash(string path, bool folder)
        {
            string full = Path.GetFullPath(path).TrimEnd('/');
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".local", "share");
            string files = Path.Combine(data, "Trash", "files"), info = Path.Combine(data, "Trash", "info");
            Directory.CreateDirectory(files);
            Directory.CreateDirectory(info);
            string name = Path.GetFileName(full), target = name;
            for (int n = 2; File.Exists(Path.Combine(files, target)) || Directory.Exists(Path.Combine(files, target)) || File.Exists(Path.Combine(info, target + ".trashinfo")); n++)
                target = name + "." + n;
            File.WriteAllText(Path.Combine(info, target + ".trashinfo"), "[Trash Info]\nPath=" + Uri.EscapeUriString(full) +
                "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "\n");
            string to = Path.Combine(files, target);
            try
            {
                if (folder) Directory.Move(full, to); else File.Move(full, to);
            }
            catch (IOException)
            {
                // another file system: copied, then deleted
                if (!folder) { File.Copy(full, to); File.Delete(full); return; }
                Copy(full, to);
                Directory.Delete(full, true);
            }
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    public static class Conversions
    {
        public static string ToString(int value) { return value.ToString(CultureInfo.CurrentCulture); }

        public static string ToString(object value) { return value == null ? null : Convert.ToString(value, CultureInfo.CurrentCulture); }
    }
}

// Stand-in for Windows Explorer (explorer.exe), not Microsoft code: the plug-in starts it as
// "explorer.exe /select,"FILE"" to show a file in its folder (or with a folder to open). It prints
// the folder it would show and the folder's entries, the selected one marked with '>'.
using System;
using System.IO;
using System.Linq;

static class Explorer
{
    static int Main(string[] args)
    {
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        string arg = string.Join(" ", args).Trim();
        string selected = null;
        if (arg.StartsWith("/select,", StringComparison.OrdinalIgnoreCase))
            arg = selected = arg.Substring(8).Trim('"');
        string folder = selected != null ? Path.GetDirectoryName(selected) : arg.Trim('"');
        // A Windows path (backslashes) names the same file.
        string name = selected?.Split('\\', '/').Last();
        if (!Directory.Exists(folder)) { Console.WriteLine("[explorer] no folder " + folder); return 1; }
        Console.WriteLine("[explorer] " + folder);
        foreach (string e in Directory.GetFileSystemEntries(folder).OrderBy(e => e, StringComparer.Ordinal))
            Console.WriteLine((Path.GetFileName(e) == name ? "  > " : "    ") + Path.GetFileName(e));
        return 0;
    }
}

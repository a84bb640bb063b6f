using System;
using System.Diagnostics;
using System.IO;

namespace LanriNex.Tests
{
    /// <summary>Runs the host program (AcadHost.exe, the AutoCAD stand-in) on a script, as a user would with --script.</summary>
    static class HostRun
    {
        public static string Script(params string[] lines) { return Starts(lines)[0]; }

        /// <summary>Runs the host once on each script, one start after the other, from the shipped settings: what a run saves
        /// beside the plug-in (engineConfig.xml) is read at the next start of the same call and removed after the last.</summary>
        public static string[] Starts(params string[][] scripts)
        {
            var settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "engineConfig.xml");
            File.Delete(settings);
            try { return Array.ConvertAll(scripts, Run); }
            finally { File.Delete(settings); }
        }

        static string Run(string[] lines)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var file = Path.Combine(Path.GetTempPath(), "lanrinex-" + Guid.NewGuid().ToString("N") + ".scr");
            File.WriteAllLines(file, lines);
            try
            {
                bool mono = Type.GetType("Mono.Runtime") != null;
                var exe = Path.Combine(dir, "AcadHost.exe");
                var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "--script \"" + file + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = dir,
                    StandardOutputEncoding = System.Text.Encoding.UTF8,
                    StandardErrorEncoding = System.Text.Encoding.UTF8,
                };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var p = Process.Start(psi))
                {
                    var err = p.StandardError.ReadToEndAsync();
                    var output = p.StandardOutput.ReadToEndAsync();
                    if (!p.WaitForExit(180000))
                    {
                        p.Kill();
                        p.WaitForExit(10000);
                        throw new TimeoutException("AcadHost did not end: " + (output.Wait(5000) ? output.Result : ""));
                    }
                    // a program the host started may still hold its output open
                    return (output.Wait(30000) ? output.Result : "") + (err.Wait(1000) ? err.Result : "");
                }
            }
            finally { File.Delete(file); }
        }
    }
}

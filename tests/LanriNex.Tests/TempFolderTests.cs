using System;
using System.IO;

namespace LanriNex.Tests
{
    /// <summary>A test class whose tests each get a folder of their own under the temp folder, deleted after the test.</summary>
    public abstract class TempFolderTests : IDisposable
    {
        protected readonly string dir;

        protected TempFolderTests(string name)
        {
            dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }
    }
}

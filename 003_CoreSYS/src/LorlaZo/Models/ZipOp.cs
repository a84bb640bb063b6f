/*
 * Builds and reads ZIP archives with SharpZipLib. Each string-returning method returns an empty
 * string on success and a message on failure: a validation text, or the message of a caught
 * exception. The directory helpers check their input, derive a default archive path and pass the
 * directory's top-level files to ZipFiles or ZipFilesPas. Those write each file in 4096-byte
 * chunks at compression level 9. ZipByte and UnZipByte work on single in-memory entries. ZipByte
 * goes through a temporary file written by Zip and read back by FileContent. UnZipFile extracts to
 * a folder and uses IsUnderDir to keep every write inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using CoreSYS;

namespace LorlaZo.Models
{
    public static class ZipOp
    {
        /// <summary>
        /// Only the files directly in dirPath are archived, because Directory.GetFiles is called
        /// without a search option, so subfolders are left out. Whether dirPath exists is checked
        /// before any archive is created.
        /// </summary>
        public static string ZipDir(string dirPath, string outZipFile)
        {
            if (dirPath == string.Empty)
            {
                return "目录为空！";
            }

            if (!Directory.Exists(dirPath))
            {
                return "目录不存在！";
            }

            // With no output path, the archive sits next to the folder. "C:\a\" is trimmed to
            // "C:\a" so the result is "C:\a.zip" and not "C:\a\.zip" inside the folder.
            if (outZipFile == string.Empty)
            {
                if (dirPath.EndsWith(@"\"))
                {
                    dirPath = dirPath.Substring(0, dirPath.Length - 1);
                }

                outZipFile = dirPath + ".zip";
            }

            var files = Directory.GetFiles(dirPath);
            return ZipFiles(outZipFile, files);
        }

        /// <summary>
        /// Works like ZipDir but encrypts with the password. It passes an empty parFile, so entries
        /// are named by file name alone.
        /// </summary>
        public static string ZipDirPas(string password, string codeDir, string outZipFile)
        {
            if (codeDir == string.Empty)
            {
                return "目录为空！";
            }

            if (!Directory.Exists(codeDir))
            {
                return "目录不存在！";
            }

            if (outZipFile == string.Empty)
            {
                if (codeDir.EndsWith(@"\"))
                {
                    codeDir = codeDir.Substring(0, codeDir.Length - 1);
                }

                outZipFile = codeDir + ".zip";
            }

            var files = Directory.GetFiles(codeDir);
            return ZipFilesPas(password, outZipFile, "", files);
        }

        /// <summary>
        /// 把数据流转为byte[]
        /// </summary>
        private static byte[] StreamToBytes(Stream stream)
        {
            byte[] bytes;
            bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);
            return bytes;
        }

        private static Stream BytesToStream(byte[] bytes)
        {
            return new MemoryStream(bytes);
        }

        public static string BytesToString(byte[] data)
        {
            return System.Text.Encoding.Unicode.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Casts the argument to string and encodes it as UTF-16 little-endian, the encoding
        /// BytesToString decodes.
        /// </summary>
        public static byte[] StringToBytes(S s)
        {
            return System.Text.Encoding.Unicode.GetBytes((string)s);
        }

        /// <summary>
        /// Writes one entry to ZipedFile, named by the file-name part of filename, with the given
        /// bytes as its content. Closing zipStream and then fs writes the archive's end records to
        /// disk.
        /// </summary>
        private static void Zip(byte[] ByteToZip, string filename, string ZipedFile)
        {
            FileStream fs = new FileStream(ZipedFile, FileMode.OpenOrCreate, FileAccess.Write);
            ZipOutputStream zipStream = new ZipOutputStream(fs);
            ZipEntry ent = new ZipEntry(Path.GetFileName(filename));
            zipStream.PutNextEntry(ent);
            zipStream.SetLevel(9);
            try
            {
                zipStream.Write(ByteToZip, 0, ByteToZip.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            zipStream.Close();
            fs.Close();
        }

        /// <summary>
        /// Loads a whole file into memory. If the read throws, it returns null instead, and the
        /// finally block closes the stream on both paths.
        /// </summary>
        private static byte[] FileContent(string fileName)
        {
            FileStream pFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                var pReadByte = new byte[pFileStream.Length];
                pFileStream.Read(pReadByte, 0, (int)pFileStream.Length);
                return pReadByte;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (pFileStream != null)
                {
                    pFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Compresses a byte array into the bytes of a one-entry archive. The entry name defaults
        /// to "1.txt".
        /// </summary>
        public static byte[] ZipByte(byte[] bytes, string filename = "1.txt")
        {
            var tempZipDir = CoreSYS.OSEnvironment.RunPath_Dir() + @"zipTempFlies\";
            // A GUID file name lets concurrent calls use the same temporary folder without
            // overwriting each other's archives.
            var tempZipFile = tempZipDir + Guid.NewGuid().ToString() + ".zip";
            CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(tempZipFile));

            Zip(bytes, filename, tempZipFile);
            // The temporary archive is read back and then deleted, so only the in-memory copy
            // remains. If the read failed, the result is null.
            var ret = FileContent(tempZipFile);
            File.Delete(tempZipFile);
            return ret;
        }

        /// <summary>
        /// Returns the content of the first entry only, sized from the entry's reported length. An
        /// archive with no entries gives null.
        /// </summary>
        public static byte[] UnZipByte(byte[] bytes)
        {
            Stream sm = BytesToStream(bytes);
            ZipInputStream zipStream = new ZipInputStream(sm);

            try
            {
                while (zipStream.GetNextEntry() != null)
                {
                    byte[] buffer = new byte[zipStream.Length];
                    zipStream.Read(buffer, 0, buffer.Length);
                    return buffer;
                }
            }
            finally
            {
                if (zipStream != null)
                {
                    zipStream.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Overwrites outZipFile. Paths that do not exist are skipped silently, and each entry
        /// takes only the file's name, not its folder.
        /// </summary>
        public static string ZipFiles(string outZipFile, params string[] codeFiles)
        {
            if (codeFiles.Length == 0)
            {
                return "源文件列表为空！";
            }

            try
            {
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }

                var files = codeFiles;
                // The using block disposes the output stream even when reading a source file
                // throws. The exception's message then becomes the return value.
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outZipFile)))
                {
                    zipStream.SetLevel(9);
                    byte[] buffer = new byte[4096]; //缓冲区

                    foreach (string file in files)
                    {
                        if (File.Exists(file))
                        {
                            ZipEntry entry = new ZipEntry(Path.GetFileName(file)); //文件结点
                            entry.DateTime = DateTime.Now;
                            zipStream.PutNextEntry(entry);

                            using (FileStream stream = File.OpenRead(file))
                            {
                                int sourceBytes;

                                // Reads until Read returns 0, so files of any size go through the
                                // same 4096-byte buffer.
                                do
                                {
                                    sourceBytes = stream.Read(buffer, 0, buffer.Length);
                                    zipStream.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                    }

                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Encrypted version of ZipFiles. When parFile is given, each entry keeps its path relative
        /// to parFile.
        /// </summary>
        public static string ZipFilesPas(string password, string outZipFile, string parFile, params string[] codeFiles)
        {
            if (codeFiles.Length == 0)
            {
                return "源文件列表为空！";
            }

            try
            {
                var files = codeFiles;
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }

                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outZipFile)))
                {
                    zipStream.Password = password;
                    zipStream.SetLevel(9);
                    byte[] buffer = new byte[4096]; //缓冲区

                    foreach (string file in files)
                    {
                        if (File.Exists(file))
                        {
                            ZipEntry entry;
                            if (parFile == "")
                            {
                                entry = new ZipEntry(Path.GetFileName(file)); //文件结点
                            }
                            else
                            {
                                // Drops the parent folder and one separator. For parFile "C:\src"
                                // and file "C:\src\sub\a.cs", the entry is "sub\a.cs". Each file
                                // must start with parFile and a separator for the cut to line up.
                                entry = new ZipEntry(file.Substring(parFile.Length + 1,
                                    file.Length - parFile.Length - 1)); //文件结点
                            }

                            entry.DateTime = DateTime.Now;
                            zipStream.PutNextEntry(entry);

                            using (FileStream stream = File.OpenRead(file))
                            {
                                int sourceBytes;

                                do
                                {
                                    sourceBytes = stream.Read(buffer, 0, buffer.Length);
                                    zipStream.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                    }

                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes a list of file groups and puts them all in one encrypted archive. A total of zero
        /// files across every group is rejected before the output is touched.
        /// </summary>
        public static string ZipFilesPas(string password, string outZipFile, List<List<string>> files)
        {
            int counts = 0;
            foreach (var onedir in files)
            {
                counts += onedir.Count;
            }

            if (counts == 0)
            {
                return "源文件列表为空！";
            }

            try
            {
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }

                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outZipFile)))
                {
                    zipStream.Password = password;
                    zipStream.SetLevel(9);
                    byte[] buffer = new byte[4096]; //缓冲区
                    int index = 0;

                    foreach (var passfile in files)
                    {
                        // index is the 1-based group number and index2 the 1-based position within
                        // the group. Both count files that are missing too, so numbers follow list
                        // positions.
                        index += 1;
                        int index2 = 0;
                        foreach (string file in passfile)
                        {
                            index2 += 1;
                            if (File.Exists(file))
                            {
                                ZipEntry entry;

                                // The name prefix tells apart entries whose GetDirName parts are
                                // the same. For example, the third file of the second group starts
                                // with "2_3_".
                                entry = new ZipEntry(index.ToString() + "_" + index2 + "_" +
                                                     OSEnvironment.GetDirName(file)); //文件结点

                                entry.DateTime = DateTime.Now;
                                zipStream.PutNextEntry(entry);

                                using (FileStream stream = File.OpenRead(file))
                                {
                                    int sourceBytes;

                                    do
                                    {
                                        sourceBytes = stream.Read(buffer, 0, buffer.Length);
                                        zipStream.Write(buffer, 0, sourceBytes);
                                    } while (sourceBytes > 0);
                                }
                            }
                        }
                    }

                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Extracts every entry of zipFile into unZipDir, using the password for encrypted entries.
        /// </summary>
        public static string UnZipFile(string zipFile, string unZipDir, string password = "")
        {
            if (zipFile == string.Empty)
            {
                return "压缩文件不能为空！";
            }

            if (!File.Exists(zipFile))
            {
                return "压缩文件不存在！";
            }

            //解压文件夹为空时默认与压缩文件同一级目录下，跟压缩文件同名的文件夹
            if (unZipDir == string.Empty)
            {
                // "D:\x\a.zip" gives the default folder "D:\x\a".
                unZipDir = zipFile.Replace(Path.GetFileName(zipFile), Path.GetFileNameWithoutExtension(zipFile));
            }

            // The trailing backslash lets entry names be appended with plain concatenation. It
            // also makes baseFull end in a separator, which IsUnderDir's prefix test relies on.
            if (!unZipDir.EndsWith(@"\"))
            {
                unZipDir += @"\";
            }

            if (!Directory.Exists(unZipDir))
            {
                Directory.CreateDirectory(unZipDir);
            }

            try
            {
                string baseFull = Path.GetFullPath(unZipDir);

                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFile)))
                {
                    s.Password = password;

                    ZipEntry theEntry;

                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);

                        // Entries that have a folder part get that folder created under unZipDir,
                        // but only if it resolves inside baseFull. Otherwise the whole entry is
                        // skipped.
                        if (directoryName.Length > 0)
                        {
                            if (!IsUnderDir(baseFull, unZipDir + directoryName))
                            {
                                continue;
                            }

                            Directory.CreateDirectory(unZipDir + directoryName);
                        }

                        if (!directoryName.EndsWith(@"\"))
                        {
                            directoryName += @"\";
                        }

                        if (fileName != String.Empty)
                        {
                            // Files are written flat in unZipDir. Names containing "/" lose the
                            // slashes and get a GUID prefix, so "sub/a.txt" becomes
                            // "<guid>suba.txt" and cannot clash with a top-level "suba.txt".
                            var pathfil = theEntry.Name;
                            pathfil = pathfil.Replace(@"/", "");
                            if (pathfil != theEntry.Name)
                            {
                                pathfil = Guid.NewGuid().ToString() + pathfil;
                            }

                            // The final target path is checked again, because a name without "/"
                            // can still contain "..\" or a rooted path.
                            if (!IsUnderDir(baseFull, unZipDir + pathfil))
                            {
                                continue;
                            }

                            using (FileStream streamWriter = File.Create(unZipDir + pathfil))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];

                                // Copies the current entry in 2048-byte blocks until Read returns
                                // 0, which marks the end of that entry and not of the archive.
                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves path and adds a trailing separator before the prefix test. Because baseFull
        /// also ends in a separator, "D:\x\a\" itself passes while a sibling "D:\x\ab\" does not.
        /// The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsUnderDir(string baseFull, string path)
        {
            var full = Path.GetFullPath(path);
            if (!full.EndsWith(@"\"))
            {
                full += @"\";
            }

            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
    }
}

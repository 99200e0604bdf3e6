/*
 * Extracts every file entry of the zip archive named by args[0] into the directory args[1] with
 * SharpZipLib. It recreates subfolders and overwrites existing files. Entries whose resolved path
 * lands outside that directory are skipped.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Upgrade
{
    public class UnZipClass
    {
        public  void UnZip(string[] args)
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
            ZipEntry theEntry;
            string baseDir = Path.GetFullPath(args[1]);
            // The trailing separator stops the prefix check from accepting a sibling such as
            // C:\AppX when the base is C:\App.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string fileName = Path.GetFileName(theEntry.Name);
                // Directory entries have an empty file name and are skipped; folders are created
                // from the file paths instead.
                if (fileName != String.Empty)
                {
                    // Plain concatenation, so args[1] must already end with a separator.
                    string targetPath = Path.GetFullPath(args[1] + theEntry.Name);
                    if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    if (File.Exists(targetPath))
                        File.SetAttributes(targetPath, FileAttributes.Normal);
                    FileStream streamWriter = File.Create(targetPath);
                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        // Read returns 0 at the end of the current entry, not the whole archive.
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
                    streamWriter.Close();
                }
            }
            s.Close();
        }
    }
}

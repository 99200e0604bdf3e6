/*
 * These tests drive the Upgrade program against a temporary install folder. The first builds an
 * Upgrade subfolder holding two zip archives, runs Upgrade.exe, and checks that only the newer
 * archive was unpacked over the install folder, that an entry climbing out with ".." was not
 * written, that the Upgrade folder is gone, and that the service and exactly one client are
 * running again. It then repeats the run with an empty Upgrade folder. The other tests check how
 * CopyDirectory treats a trailing backslash and that stopService returns false for a name it does
 * not know.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Upgrade;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, so these tests cannot disturb each
    /// other's service list or client processes.
    /// </summary>
    [Collection("Process environment")]
    public class UpgradeTests
    {
        /// <summary>
        /// Writes the text as UTF-8 into one new entry; the caller's using block disposes the
        /// stream, which finishes the archive.
        /// </summary>
        private static void AddEntry(ZipOutputStream archive, string name, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            archive.PutNextEntry(new ZipEntry(name));
            archive.Write(data, 0, data.Length);
        }

        [Fact]
        public void UpgradeUnpacksTheArchiveOverTheInstallFolderAndRestartsServiceAndClient()
        {
            string install = Path.Combine(StandIns.NewFolder(), "Calreza");
            string upgrade = Path.Combine(install, "Upgrade");
            Directory.CreateDirectory(upgrade);
            File.WriteAllText(Path.Combine(install, "Client.dll"), "old");
            // Mono lists a folder in the file system's order (by name hash, or by creation, either
            // way round): take two versions listed newer first, made in turn in either order.
            int major = 0;
            // Each pass clears the folder and raises major, so the names are new each time. For
            // example, major 1 writes .2 then .1; if the listing then gives .1 first, index 1
            // holds .2 and the loop goes on with major 2.
            do
            {
                foreach (string file in Directory.GetFiles(upgrade))
                    File.Delete(file);
                major++;
                foreach (string minor in major % 2 == 1 ? new[] { ".2", ".1" } : new[] { ".1", ".2" })
                    File.WriteAllText(Path.Combine(upgrade, "Calreza_" + major + minor + ".zip"), "");
            }
            while (Path.GetFileName(Directory.GetFiles(upgrade)[1]) != "Calreza_" + major + ".1.zip");
            // The empty placeholders are overwritten with real archives. Because .1 holds "older",
            // reading "new" later shows the .2 archive was chosen rather than whichever file was
            // listed first.
            using (ZipOutputStream archive = new ZipOutputStream(File.Create(Path.Combine(upgrade, "Calreza_" + major + ".1.zip"))))
            {
                AddEntry(archive, "Client.dll", "older");
            }
            using (ZipOutputStream archive = new ZipOutputStream(File.Create(Path.Combine(upgrade, "Calreza_" + major + ".2.zip"))))
            {
                AddEntry(archive, "Client.dll", "new");
                AddEntry(archive, "Plugins/Phone/Phone.dll", "phone");
                // The asserts below check that this entry is not written outside the install
                // folder.
                AddEntry(archive, "../Outside.dll", "outside");
            }
            string services = StandIns.Services("CalrezaPhoneService|Calreza phone service|Running");
            StandIns.EndAll("CalrezaClient");
            Process client = StandIns.StartWaiting(install, "CalrezaClient.exe");
            try
            {
                StandIns.Run("Upgrade.exe", install);
                // The waiting client must end within five seconds, which shows the upgrade stopped
                // it.
                Assert.True(client.WaitForExit(5000));
                Assert.Equal("new", File.ReadAllText(Path.Combine(install, "Client.dll")));
                Assert.Equal("phone", File.ReadAllText(Path.Combine(install, "Plugins", "Phone", "Phone.dll")));
                Assert.False(File.Exists(Path.Combine(install, "..", "Outside.dll")));
                Assert.False(Directory.Exists(Path.Combine(install, "Upgrade")));
                Assert.Equal("Running", StandIns.ServiceStatus(services));
                // Exactly one client from the install folder must be running, so the restart did
                // not start a second one.
                Assert.Single(StandIns.Running("CalrezaClient", install));

                // An empty Upgrade folder has nothing to unpack: service and client start again.
                Directory.CreateDirectory(upgrade);
                StandIns.Run("Upgrade.exe", install);
                Assert.Equal("Running", StandIns.ServiceStatus(services));
                Assert.Single(StandIns.Running("CalrezaClient", install));
            }
            finally
            {
                // Runs even when an assert fails, so no client is left running for later tests.
                StandIns.EndAll("CalrezaClient");
            }
        }

        [Fact]
        public void CopyDirectoryPutsTheFolderUnderATargetWithBackslashAndItsContentIntoOneWithout()
        {
            string root = StandIns.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "src", "sub"));
            File.WriteAllText(Path.Combine(root, "src", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "src", "sub", "b.txt"), "b");

            // With a trailing backslash, the src folder itself goes under the target. Without one,
            // as on the next line, only its contents go into the target.
            new UpgradeMethod().CopyDirectory(Path.Combine(root, "src"), root + @"\with\");
            new UpgradeMethod().CopyDirectory(root + @"\src", root + @"\without");
            Assert.Equal("b", File.ReadAllText(Path.Combine(root, "with", "src", "sub", "b.txt")));
            Assert.Equal("a", File.ReadAllText(Path.Combine(root, "with", "src", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(root, "without", "sub", "b.txt")));
            Assert.Equal("a", File.ReadAllText(Path.Combine(root, "without", "a.txt")));
        }

        [Fact]
        public void StopServiceIsFalseForAnUnknownName()
        {
            StandIns.Services("CalrezaPhoneService|CalrezaPhoneService|Running");
            Assert.False(new UpgradeMethod().stopService("NoSuchService"));
        }
    }
}

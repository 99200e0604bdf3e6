/*
 * Tests ConnectCoreQ's IDevice adapters against a datastore folder that the constructor builds and
 * points ConManDatastore.StoreVariable at. Every test connects through ConnectPhone, then drives
 * system info, installs, file transfer, the isolated store, packets and remote agents through the
 * interfaces. Each checks the outcome by reading or editing the files under the device's folder
 * directly. Dispose removes the folder, so each test starts from the constructor's layout.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Connect.Interface;
using ConnectCoreQ;
using Microsoft.SmartDevice.ConnectivityQ;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ConnectCoreQ's IDevice adapters over MicrosoftSmartDeviceConnectivity, on the phone
    /// stand-in: a datastore folder whose platform "Phone" has the emulator "A" and the phone "B".
    /// </summary>
    public class ConnectCoreQTests : IDisposable
    {
        /// <summary>
        /// The product ID every install uses; Installed builds the install path from its string
        /// form.
        /// </summary>
        static readonly Guid Product = new Guid("0a1b2c3d-0000-4000-8000-000000000001");
        /// <summary>
        /// The remote agent's ID; TheRemoteAgentEchoesAPacketWrittenToItsStream creates a package
        /// folder of this name for it.
        /// </summary>
        const string Agent = "0a1b2c3d-0000-4000-8000-0000000000a9";
        /// <summary>
        /// The service ID that the packet streams are opened on.
        /// </summary>
        const string Service = "0a1b2c3d-0000-4000-8000-0000000000b7";
        /// <summary>
        /// A new, uniquely named folder for each test instance, so installs and sent files of one
        /// test are not seen by another.
        /// </summary>
        readonly string store = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder of device B, where installed applications and sent files appear.
        /// </summary>
        readonly string phone;

        public ConnectCoreQTests()
        {
            Directory.CreateDirectory(Path.Combine(store, "Phone", "A"));
            File.WriteAllText(Path.Combine(store, "Phone", "A", "device.txt"), "Emulator=true\n");
            phone = Path.Combine(store, "Phone", "B");
            Directory.CreateDirectory(phone);
            // Key=value lines that GetSystemInfo reads. InstructionSet is written as the decimal
            // text of the hex value, and the info test expects ProcessorArchitecture and
            // InstructionSet back as the names "Arm" and "Armv4i".
            File.WriteAllText(Path.Combine(phone, "device.txt"), "Emulator=false\nOSMajor=7\nOSMinor=10\nBuildNo=8773\n"
                + "ProcessorArchitecture=5\nInstructionSet=" + 0x5020000 + "\nTotalPhys=536870912\nBatteryLifePercent=80\n"
                + "CurrentTime=2013-05-01 10:20:30\n");
            // Set after the folder is filled and before any test body creates a DatastoreManager.
            Environment.SetEnvironmentVariable(ConManDatastore.StoreVariable, store);
        }

        public void Dispose()
        {
            // The recursive delete also removes installs, received files and agent packages the
            // test added.
            Directory.Delete(store, true);
        }

        /// <summary>
        /// As ConnectToWP7.CreatDevice: the platform's first device that is not an emulator,
        /// connected, in a DeviceObject.
        /// </summary>
        private static IDevice ConnectPhone()
        {
            // Only the platform named "Phone" is searched, with the current UI culture's LCID
            // passed to the manager.
            foreach (Platform platform in new DatastoreManager(CultureInfo.CurrentUICulture.LCID).GetPlatforms().Where(p => p.Name == "Phone"))
            {
                // The filter passes the emulator A over, so the first device reached is B.
                foreach (Device device in platform.GetDevices().Where(d => !d.IsEmulator()))
                {
                    device.Connect();
                    // Returns on the first match, connected. Null comes back only if no platform
                    // holds a device that is not an emulator.
                    return new DeviceObject(device, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the text to a new uniquely named file in the store's root, as a source file for
        /// sends and updates.
        /// </summary>
        private string Desktop(string text)
        {
            string file = Path.Combine(store, Guid.NewGuid() + ".txt");
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Builds a xap, a zip with the single entry App.dll holding "v1". UpdateInstalledFiles
        /// relies on App.dll being among the files it installed.
        /// </summary>
        private string Xap()
        {
            string xap = Path.Combine(store, Guid.NewGuid() + ".xap");
            // The writer is disposed before the archive, so the entry's content is flushed before
            // the zip is closed.
            using (ZipArchive zip = new ZipArchive(File.Create(xap), ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("App.dll").Open()))
            {
                writer.Write("v1");
            }
            return xap;
        }

        /// <summary>
        /// The path under the phone's Applications/Install folder for Product, joined with the
        /// given relative name.
        /// </summary>
        private string Installed(string name)
        {
            return Path.Combine(phone, "Applications", "Install", Product.ToString(), name);
        }

        private IRemoteApplication Install(IDevice device)
        {
            // A new instance GUID for each install, so a reinstall gets a different InstanceID.
            return device.InstallApplication(Product, Guid.NewGuid(), "Apps.Normal", Desktop("icon"), Xap());
        }

        [Fact]
        public void ConnectPassesTheEmulatorOverAndConnectsThePhone()
        {
            Collection<Device> devices = new DatastoreManager(0).GetPlatforms().Single(p => p.Name == "Phone").GetDevices();
            // The datastore lists A, the emulator, before B.
            Assert.Equal(new[] { true, false }, devices.Select(d => d.IsEmulator()));
            IDevice device = ConnectPhone();
            Assert.True(device.IsConnected());
            device.Activate();
            device.Disconnect();
            Assert.False(device.IsConnected());
        }

        [Fact]
        public void SystemInfoGivesTheValuesOfTheDevicesFile()
        {
            ISystemInfo info = ConnectPhone().GetSystemInfo();
            Assert.Equal(new object[] { 7, 10, 8773, "Arm", "Armv4i", 536870912, (byte)80 },
                new object[] { info.OSMajor, info.OSMinor, info.OSBuildNo, info.ProcessorArchitecture, info.InstructionSet, info.TotalPhys, info.BatteryLifePercent });
            Assert.Equal(new DateTime(2013, 5, 1, 10, 20, 30), info.CurrentTime);
        }

        [Fact]
        public void AnApplicationInstallsUpdatesItsInstalledFilesAndUninstalls()
        {
            IDevice device = ConnectPhone();
            IRemoteApplication app = Install(device);
            Assert.True(device.IsApplicationInstalled(Product));
            Assert.Equal(app.InstanceID, device.GetApplication(Product).InstanceID);
            // Only a file the xap installed is replaced.
            Assert.Equal(1, app.UpdateInstalledFiles(new[] { Desktop("v4"), Desktop("new") }, new[] { "App.dll", "New.dll" }));
            // "Install" appears twice: once for the applications' install folder and once for the
            // folder inside the product's folder that holds the xap's files.
            Assert.Equal("v4", File.ReadAllText(Installed(@"Install/App.dll")));
            Assert.False(File.Exists(Installed(@"Install/New.dll")));
            string source = Desktop("v4");
            File.SetLastWriteTime(source, new DateTime(2012, 3, 4, 5, 6, 7));
            // UpdateInstalledFilesInfo carries the source file's last write time over to the
            // installed file of the same name.
            app.UpdateInstalledFilesInfo(new[] { source }, new[] { "App.dll" });
            Assert.Equal(new DateTime(2012, 3, 4, 5, 6, 7), File.GetLastWriteTime(Installed(@"Install/App.dll")));
            app.Uninstall();
            Assert.False(device.IsApplicationInstalled(Product));
        }

        [Fact]
        public void TheFileDeployerSendsAFileAndReceivesItBack()
        {
            IFileDeployer deployer = ConnectPhone().GetFileDeployer();
            deployer.SendFile(Desktop("hello"), @"\hello.txt");
            Assert.Equal("hello", File.ReadAllText(Path.Combine(phone, "hello.txt")));
            string back = Path.Combine(store, "back.txt");
            deployer.ReceiveFile(@"\hello.txt", back);
            Assert.Equal("hello", File.ReadAllText(back));
        }

        [Fact]
        public void TheIsolatedStoreIsRefusedToAnAppNotInstalledAndToOneNotForDebug()
        {
            IDevice device = ConnectPhone();
            IRemoteApplication app = Install(device);
            app.Uninstall();
            // The uninstalled application object still exists, but its isolated store is refused.
            Assert.Throws<AppNotInstalledException>(() => app.GetIsolatedStore());
            app = Install(device);
            Assert.NotNull(app.GetIsolatedStore());
            // The phone's record of an application that was not deployed for debugging.
            string record = Installed("app.txt");
            // Changing Type=3 to Type=1 in the installed record is enough for the same app object
            // to be refused the store.
            File.WriteAllText(record, File.ReadAllText(record).Replace("Type=3", "Type=1"));
            Assert.Throws<SecureStoreException>(() => app.GetIsolatedStore());
        }

        [Fact]
        public void APacketRefusesAValueOfAnotherTypeAndAReadPastItsEnd()
        {
            IPacket packet = new PacketObject(new Packet());
            // The packet holds one byte.
            packet.WriteByte(7);
            // Reading it as Int32 throws without consuming it, so the ReadByte after it still gets
            // 7.
            Assert.Throws<InvalidCastException>(() => packet.ReadInt32());
            Assert.Equal(7, packet.ReadByte());
            Assert.Throws<EndOfStreamException>(() => packet.ReadByte());
        }

        [Fact]
        public void TheRemoteAgentEchoesAPacketWrittenToItsStream()
        {
            // The agent's package folder with agent.exe must exist before GetRemoteAgent and
            // Start.
            Directory.CreateDirectory(Path.Combine(store, "Phone", "Packages", Agent));
            File.WriteAllText(Path.Combine(store, "Phone", "Packages", Agent, "agent.exe"), "agent");
            IRemoteAgent agent = ConnectPhone().GetRemoteAgent(Agent);
            // Start must come before CreatePacketStream; AStreamNeedsAStartedAgent shows the
            // stream refused otherwise.
            agent.Start("-port 1");
            IDevicePacketStream stream = agent.CreatePacketStream(Service);
            IPacket packet = stream.CreatePacket();
            packet.WriteByte(7);
            packet.WriteInt32(-123456);
            packet.WriteBool(true);
            packet.WriteChar('字');
            packet.WriteString("héllo");
            packet.WriteBytes(new byte[] { 1, 2, 3 });
            // The written packet comes back on the same stream, so IsPacketAvailable is true right
            // after Write.
            stream.Write(packet);
            Assert.True(stream.IsPacketAvailable());
            packet = stream.Read();
            // Values read back in the order they were written, and the packet ends right after the
            // last one.
            Assert.Equal(7, packet.ReadByte());
            Assert.Equal(-123456, packet.ReadInt32());
            Assert.True(packet.ReadBool());
            Assert.Equal('字', packet.ReadChar());
            Assert.Equal("héllo", packet.ReadString());
            Assert.Equal(new byte[] { 1, 2, 3 }, packet.ReadBytes());
            Assert.True(packet.IsEndOfPacket());
        }

        [Fact]
        public void DeviceErrorsComeBackAsTheLibrarysExceptions()
        {
            IDevice device = ConnectPhone();
            // Nothing is installed yet, so GetApplication throws the library's
            // AppNotInstalledException.
            Assert.Throws<AppNotInstalledException>(() => device.GetApplication(Product));
            device.Disconnect();
            // After Disconnect, a device call fails as SmartDeviceException, and the test expects
            // this HRESULT in ErrorCode.
            Assert.Equal(unchecked((int)0x80070015), Assert.Throws<SmartDeviceException>(() => device.GetSystemInfo()).ErrorCode);
        }

        [Fact]
        public void AStreamNeedsAStartedAgent()
        {
            IRemoteAgent agent = ConnectPhone().GetRemoteAgent(Agent);
            // GetRemoteAgent without Start: stream creation throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => agent.CreatePacketStream(Service));
        }
    }
}

/*
 * Tests of the BLLCommon helpers against the registry, the process list, the WMI data and the
 * service manager. Each test first sets up the state its helpers read, calls them and checks the
 * answers. The state is process-wide, so any change to the operating system version is undone
 * before the test ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using BLLCommon;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so no two tests change the shared
    /// registry, environment variables or processes at once.
    /// </summary>
    [Collection("Process environment")]
    public class BLLCommonTests
    {
        /// <summary>
        /// On a 64-bit system the keys go under Wow6432Node, the registry view that a 32-bit
        /// process sees.
        /// </summary>
        private static readonly string Software = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\";

        /// <summary>
        /// A null name only creates the key, for checks that need the key and no value.
        /// </summary>
        private static void SetKey(string path, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Software + path))
            {
                if (name != null)
                    key.SetValue(name, value);
            }
        }

        [Fact]
        public void EnvironmentChecksFollowTheRegistryKeysTheyRead()
        {
            // Passing false means a missing tree throws nothing; clearing it leaves no keys from
            // earlier tests, so every check must answer false.
            Registry.LocalMachine.DeleteSubKeyTree(Software + "Microsoft", false);
            Assert.False(EnvironmentalMonitor.CheckNetFramwork4() || EnvironmentalMonitor.CheckNetFramwork45() || EnvironmentalMonitor.CheckWp8Sdk()
                || EnvironmentalMonitor.CheckWp8SdkImage() || EnvironmentalMonitor.CheckWp7Sdk() || EnvironmentalMonitor.CheckFullSdk());

            SetKey(@"Microsoft\NET Framework Setup\NDP\v4.0.30319\Full", "InstallPath", typeof(BLLCommonTests).Assembly.Location);
            SetKey(@"Microsoft\NET Framework Setup\NDP\v4\Full", "Version", "4.8.03752");
            // The key is made without a value, so this check is expected to pass on the key alone.
            SetKey(@"Microsoft\Microsoft SDKs\Windows Phone\v8.0\Base Assemblies\Microsoft.Phone", null, null);
            SetKey(@"Microsoft\Microsoft SDKs\Windows Phone\v7.1", "SDK Package File", "sdk.msi");
            SetKey(@"Microsoft\Microsoft SDKs\Windows\v8.0", "ProductVersion", "8.0.50727");
            Assert.True(EnvironmentalMonitor.CheckNetFramwork4());
            Assert.True(EnvironmentalMonitor.CheckNetFramwork45());
            Assert.True(EnvironmentalMonitor.CheckWp8Sdk());
            Assert.True(EnvironmentalMonitor.CheckWp8SdkImage());
            Assert.True(EnvironmentalMonitor.CheckWp7Sdk());
            Assert.True(EnvironmentalMonitor.CheckFullSdk());

            // Mono keeps the OS version in Environment.os: set it to Vista, 6.0.
            FieldInfo os = typeof(Environment).GetField("os", BindingFlags.Static | BindingFlags.NonPublic);
            // The real value is saved so that the finally block can put it back; other tests would
            // otherwise see Vista.
            object real = os.GetValue(null);
            os.SetValue(null, new OperatingSystem(PlatformID.Win32NT, new Version(6, 0)));
            try
            {
                Assert.True(EnvironmentalMonitor.IsWindowsVista);
                Assert.False(EnvironmentalMonitor.IsWindows7);
            }
            finally
            {
                os.SetValue(null, real);
            }
        }

        [Fact]
        public void NetFrameworkChecksTakeTheClientProfileAndNeedAnInstalledPathOrVersion45()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Software + "Microsoft", false);
            // Only the Client profile keys are written, under a path that exists, and the version
            // has no 4.5 in it: version 4 is found and 4.5 is not.
            SetKey(@"Microsoft\NET Framework Setup\NDP\v4.0.30319\Client", "InstallPath", typeof(BLLCommonTests).Assembly.Location);
            SetKey(@"Microsoft\NET Framework Setup\NDP\v4\Client", "Version", "4.0.30319");
            Assert.True(EnvironmentalMonitor.CheckNetFramwork4());
            Assert.False(EnvironmentalMonitor.CheckNetFramwork45());

            // The same key now names a path that does not exist, and that alone makes the version
            // 4 check fail.
            SetKey(@"Microsoft\NET Framework Setup\NDP\v4.0.30319\Client", "InstallPath", "/no/such/file");
            Assert.False(EnvironmentalMonitor.CheckNetFramwork4());
        }

        [Fact]
        public void PhoneNameIsTheWUDFRdEntityOfThePhonesVendorAndProduct()
        {
            // Only the third instance has both the matching vendor and product IDs and the WUDFRd
            // service. The first matches the IDs but not the service, and the second matches the
            // service but not the IDs.
            StandIns.Wmi("[Win32_PnPEntity]\nPNPDeviceID=USB\\VID_045E&PID_04EC&MI_00\\1\nName=Composite\nService=usbccgp\n"
                + "[Win32_PnPEntity]\nPNPDeviceID=USB\\VID_0421&PID_0661\\2\nName=Other phone\nService=WUDFRd\n"
                + "[Win32_PnPEntity]\nPNPDeviceID=USB\\VID_045E&PID_04EC\\3\nName=Windows Phone\nService=WUDFRd\n");
            Assert.Equal("Windows Phone", GetPhoneInfo.GetWp7PhoneName());
        }

        [Fact]
        public void LinkProtocolIsRegisteredAndItsLinksDecoded()
        {
            // The key is deleted first, so the assertions below see what CreatHandleWeb writes and
            // not an older key.
            Registry.ClassesRoot.DeleteSubKeyTree("CalrezaDistributer", false);
            URLProtocol.CreatHandleWeb();
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("CalrezaDistributer"))
            {
                Assert.Equal("", key.GetValue("URL Protocol"));
                Assert.Equal("\"" + Path.Combine(StandIns.BaseDirectory, "calrezaClient.exe") + "\" \"%1\"", key.OpenSubKey(@"shell\open\command").GetValue(""));
            }

            // The share path has non-ASCII characters and is Base64 of its UTF-8 bytes. The link
            // around it has leading spaces and braces, which decoding must strip.
            string share = Convert.ToBase64String(Encoding.UTF8.GetBytes(@"C:\共享\apps"));
            Assert.Equal(@"C:\共享\apps", URLProtocol.DecodeWebUrl("  CalrezaDistributer:xapcndist{" + share + "}"));
            Assert.Null(URLProtocol.DecodeWebUrl("CalrezaDistributer:open"));
        }

        [Fact]
        public void ProcessHelpersEndZuneLauncherAndZuneAndFindNoClient()
        {
            string folder = StandIns.NewFolder();
            Process launcher = StandIns.StartWaiting(folder, "Zunelauncher");
            try
            {
                ProcessFunction.Kill_ZuneLauncher();
                Assert.True(launcher.WaitForExit(5000));

                // Any Zune process left from before is ended, so the next Kill_Zune has nothing to
                // end and must answer false.
                StandIns.EndAll("Zune");
                Assert.False(ProcessFunction.Kill_Zune());
                Process zune = StandIns.StartWaiting(folder, "Zune");
                Assert.True(ProcessFunction.Kill_Zune());
                Assert.True(zune.WaitForExit(5000));

                // No client process was started here, so none is expected to be found.
                Assert.Null(ProcessFunction.GetXapClient());
            }
            finally
            {
                StandIns.EndAll("Zunelauncher");
                StandIns.EndAll("Zune");
            }
        }

        [Fact]
        public void ServiceIsStoppedAndStartedInTheServiceManager()
        {
            string services = StandIns.Services("CalrezaPhoneService|Calreza phone service|Running");
            // Each call is asked once and waits for the state: a refused second call is traced.
            StringWriter traced = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(traced);
            Trace.Listeners.Add(listener);
            try
            {
                ServiceCommon.StopService("CalrezaPhoneService");
                Assert.Equal("Stopped", StandIns.ServiceStatus(services));
                ServiceCommon.StartService("CalrezaPhoneService");
                Assert.Equal("Running", StandIns.ServiceStatus(services));
            }
            finally
            {
                // The listener is removed even when an assertion fails, so later tests do not
                // write into it.
                Trace.Listeners.Remove(listener);
            }
            // The writer may hold buffered text until the flush, so it is flushed before reading;
            // empty means nothing was traced.
            listener.Flush();
            Assert.Equal("", traced.ToString());
        }
    }
}

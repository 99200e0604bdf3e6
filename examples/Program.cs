using System;
using System.Globalization;
using System.Threading;
using Connect.Interface;
using ConnectCoreQ;
using Microsoft.SmartDevice.ConnectivityQ;
using PortableDevice;
using PortableDeviceSync;
using Solbedex.Serialization.Objects;

namespace Example
{
    /// <summary>
    /// Uses the libraries as a caller would: the phone, a JSON text, a status code and a portable
    /// device's files.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // The phones of the datastore; the first that is not an emulator is connected.
            IDevice phone = null;
            foreach (Platform platform in new DatastoreManager(CultureInfo.CurrentUICulture.LCID).GetPlatforms())
            {
                foreach (Device device in platform.GetDevices())
                {
                    Console.WriteLine("{0}: {1}", platform.Name, device.IsEmulator() ? "emulator" : "phone");
                    if (phone == null && !device.IsEmulator())
                    {
                        device.Connect();
                        phone = new DeviceObject(device, false);
                    }
                }
            }
            if (phone != null)
            {
                ISystemInfo info = phone.GetSystemInfo();
                Console.WriteLine("OS {0}.{1}.{2}, {3}, memory {4}, battery {5}%", info.OSMajor, info.OSMinor, info.OSBuildNo,
                    info.ProcessorArchitecture, info.TotalPhys, info.BatteryLifePercent);
                foreach (IRemoteApplication application in phone.GetInstalledApplications())
                {
                    Console.WriteLine("installed: {0}", application.ProductID);
                }
                phone.Disconnect();
            }

            Json json = Json.Parse("{\"name\":\"Lumia\",\"apps\":[1,-2.5,true,null]}");
            Console.WriteLine(json.ToString());

            Console.WriteLine(ConnectStatusTranslator.Translate(ConnectStatusCodes.Ox00000002));

            // The portable device answers through the callback once the request has returned.
            Devices devices = new Devices();
            devices.Init();
            Console.WriteLine("portable devices: {0}", devices.DeviceCount);
            ManualResetEvent listed = new ManualResetEvent(false);
            devices.GetAllFiles(files =>
            {
                foreach (string file in files)
                {
                    Console.WriteLine("file: {0}", file);
                }
                listed.Set();
            });
            listed.WaitOne(10000);
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method that runs when the test assembly loads (C# module initializer, absent from net48).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Tests
{
    /// <summary>
    /// Tests that change the process's environment (registry, stand-in data files) or end processes
    /// by name run in this collection, alone.
    /// </summary>
    [CollectionDefinition("Process environment", DisableParallelization = true)]
    public class ProcessEnvironment
    {
    }

    /// <summary>
    /// The tests' own registry, stand-in data files, folders, stand-in client and program runs.
    /// </summary>
    internal static class StandIns
    {
        /// <summary>
        /// Mono reads MONO_REGISTRY_PATH once, at the first registry use, so it is set as the
        /// assembly loads: each test run gets a registry of its own, shared by its tests.
        /// </summary>
        [ModuleInitializer]
        internal static void OwnRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(NewFolder(), "registry"));
        }

        internal static string BaseDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "calreza-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes the service stand-in's file, a line per service: name, display name, status.
        /// </summary>
        internal static string Services(params string[] lines)
        {
            string file = Path.Combine(NewFolder(), "services.txt");
            File.WriteAllLines(file, Array.ConvertAll(lines, line => line.Replace('|', '\t')));
            Environment.SetEnvironmentVariable("SERVICES_DATA_FILE", file);
            return file;
        }

        internal static string ServiceStatus(string file)
        {
            return File.ReadAllText(file).Split('\t')[2].Trim();
        }

        /// <summary>
        /// Writes the WMI stand-in's data file.
        /// </summary>
        internal static void Wmi(string text)
        {
            string file = Path.Combine(NewFolder(), "wmi.txt");
            File.WriteAllText(file, text);
            Environment.SetEnvironmentVariable("WMI_DATA_FILE", file);
        }

        /// <summary>
        /// Copies the native stand-in client into the folder under this name and starts it.
        /// </summary>
        internal static Process StartWaiting(string folder, string fileName)
        {
            string program = Path.Combine(folder, fileName);
            File.Copy(Path.Combine(BaseDirectory, "CalrezaClient.exe"), program, true);
            return Process.Start(new ProcessStartInfo(program) { UseShellExecute = false });
        }

        /// <summary>
        /// Runs a program of the tests' folder under Mono, from this working folder, as the README says.
        /// </summary>
        internal static void Run(string program, string workingFolder)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(BaseDirectory, program) + "\"");
            start.WorkingDirectory = workingFolder;
            start.UseShellExecute = false;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process run = Process.Start(start))
            {
                if (!run.WaitForExit(60000))
                    run.Kill();
                run.WaitForExit();
                Assert.Equal(0, run.ExitCode);
            }
        }

        /// <summary>
        /// The processes of this name whose command line names this folder; once ended, a
        /// process can still be listed for a moment.
        /// </summary>
        internal static int[] Running(string name, string folder)
        {
            return Array.ConvertAll(Array.FindAll(Process.GetProcessesByName(name), p => CommandLine(p.Id).StartsWith(folder)), p => p.Id);
        }

        /// <summary>
        /// Ends the processes of this name and waits until none is listed.
        /// </summary>
        internal static void EndAll(string name)
        {
            for (int i = 0; i < 100 && Process.GetProcessesByName(name).Length > 0; i++)
            {
                foreach (Process process in Process.GetProcessesByName(name))
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                Thread.Sleep(100);
            }
        }

        private static string CommandLine(int id)
        {
            try
            {
                return File.ReadAllText("/proc/" + id + "/cmdline");
            }
            catch (IOException)
            {
                return string.Empty;
            }
        }
    }
}

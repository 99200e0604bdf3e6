/*
 * Runs RestartCalreza.exe under Mono from an install folder and checks, by process name and
 * command line, whether CalrezaClient was restarted. The tests belong to the "Process environment"
 * collection because they end CalrezaClient processes by name.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    [Collection("Process environment")]
    public class RestartCalrezaTests
    {
        [Fact]
        public void RunningClientIsEndedAndStartedAgainFromTheWorkingFolder()
        {
            string install = StandIns.NewFolder();
            // Ends clients left over from other runs, so any process found later was started by
            // this test.
            StandIns.EndAll("CalrezaClient");
            Process client = StandIns.StartWaiting(install, "CalrezaClient.exe");
            try
            {
                StandIns.Run("RestartCalreza.exe", install);
                Assert.True(client.WaitForExit(5000));
                // Only processes whose command line starts with the install folder count. An ended
                // process may still be listed for a moment, so the new one is told apart by its
                // ID.
                int[] started = StandIns.Running("CalrezaClient", install);
                Assert.Single(started);
                Assert.NotEqual(client.Id, started[0]);
            }
            finally
            {
                // Ends the restarted client even when an assert fails.
                StandIns.EndAll("CalrezaClient");
            }
        }

        [Fact]
        public void WithNoClientRunningNothingIsStarted()
        {
            string install = StandIns.NewFolder();
            StandIns.EndAll("CalrezaClient");
            // The client exists in the folder but is not running, so RestartCalreza must not start
            // it.
            File.Copy(Path.Combine(StandIns.BaseDirectory, "CalrezaClient.exe"), Path.Combine(install, "CalrezaClient.exe"));
            StandIns.Run("RestartCalreza.exe", install);
            Assert.Empty(Process.GetProcessesByName("CalrezaClient"));
        }
    }
}

/*
 * Checks the version-check code against a loopback HTTP listener that answers every request with
 * the current versions text. Each test sets that text, then starts this test assembly as a
 * separate process, through mono when running on Mono, passing a check method's name and the
 * listener URL. Main invokes that private static method by reflection and prints its result after
 * a marker, which InEntryProcess cuts out of standard output. The listener opens in the
 * constructor and closes in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Obrilia.Basics;
using Xunit;

namespace Obrilia.Tests
{
    /// <summary>
    /// The version check against a version list served by an HttpListener on 127.0.0.1.
    /// </summary>
    public class VersionCheckTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;
        /// <summary>
        /// Written by the test thread and read by the listener thread for each request.
        /// </summary>
        private string versions = "";

        private class Settings : IVersionCheckSettings
        {
            public DateTime LastSuccessfulCheck { get; set; }
            public string LastVersionString { get; set; }
            public string VersionCheckURL { get; set; }
            public string UserId { get; set; }
        }

        public VersionCheckTests()
        {
            // Binding port 0 makes the system pick a free loopback port, which is then released
            // for the HttpListener.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            url = "http://127.0.0.1:" + port + "/version";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Each request, whatever its path, gets the versions text as its UTF-8 body;
            // exceptions are swallowed so one failed request or the listener closing does not end
            // the thread with an error.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(versions);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing stops IsListening, which ends the serving loop.
            listener.Close();
        }

        /// <summary>
        /// The version check names the program by the entry assembly, which the test host does 
        /// not have: each check runs in a process that starts this assembly here.
        /// </summary>
        private static void Main(string[] args)
        {
            //  WebAccessHelper writes the address that answered: the result follows it.
            Console.Write("\nResult: " + typeof(VersionCheckTests).GetMethod(args[0],
                BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args[1] }));
        }

        private string InEntryProcess(string check)
        {
            // CodeBase is a file URI; LocalPath turns it into a path the process can start.
            string exe = new Uri(typeof(VersionCheckTests).Assembly.CodeBase).LocalPath;
            string arguments = check + " " + url;
            // Mono is detected by the Mono.Runtime type; there the assembly is passed, quoted, to
            // the mono runner.
            ProcessStartInfo start = Type.GetType("Mono.Runtime") == null ? new ProcessStartInfo(exe, arguments)
                : new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before waiting, so the child never blocks on a full
                // pipe.
                string result = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Adding 9 skips the newline and "Result: ", leaving only the check's result.
                return result.Substring(result.IndexOf("\nResult: ") + 9);
            }
        }

        private static string Compare(string url)
        {
            LatestVersion latest = new LatestVersion(url, "USER");
            return string.Join(" ", latest.CompareVersions("Bible Reading Plan Generator", 1, 2, 3, 3),
                latest.CompareVersions("Bible Reading Plan Generator", "1.2.3.4"),
                latest.CompareVersions("Bible Reading Plan Generator", 1, 3, 0, 0),
                latest.CompareVersions("Missing", 1, 0, 0, 0));
        }

        [Fact]
        public void ServedVersionIsComparedWithTheGivenOne()
        {
            // The other program's line comes first, so the lookup must go by name, not position.
            versions = "Other=9.9.9.9\r\nBible Reading Plan Generator=1.2.3.4\r\n";
            Assert.Equal("Greater Equal Less NotFound", InEntryProcess("Compare"));
        }

        private static string CheckSuppressAndCheck(string url)
        {
            Settings settings = new Settings { LastVersionString = "", VersionCheckURL = url, UserId = "" };
            ManageVersionCheck check = new ManageVersionCheck(settings);
            // The last-check time starts at DateTime.MinValue, so the first check runs.
            bool reported = check.CheckIfNecessary(TimeSpan.FromDays(7));
            string status = check.GetStatusMessage();
            check.SuppressFurtherChecks();
            // Resetting the time makes the second manager check again, so its answer shows the
            // effect of suppression alone.
            settings.LastSuccessfulCheck = DateTime.MinValue;
            bool reportedAgain = new ManageVersionCheck(settings).CheckIfNecessary(TimeSpan.FromDays(7));
            // Gives the first report flag, the second report flag, whether the last-check time was
            // updated, and the status message, separated by spaces.
            return reported + " " + reportedAgain + " " + (settings.LastSuccessfulCheck > DateTime.MinValue) + " " + status;
        }

        [Fact]
        public void SuppressedVersionIsNotReportedAgain()
        {
            // The child process's entry assembly is named ObriliaTests, so the served line uses
            // that name; the third True shows that the second check still succeeded even though it
            // reported nothing.
            versions = "ObriliaTests=2.0.0.0\r\n";
            Assert.StartsWith("True False True Most recent version of ObriliaTests is 2.0.0.0", InEntryProcess("CheckSuppressAndCheck"));
        }
    }
}

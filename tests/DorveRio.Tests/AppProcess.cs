// Test helper: runs the app as its start does (examples/DroidHost in a process of its own, HOME
// in a temp folder) against the ERP server's stand-in, which runs in this process on a free
// loopback port, and drives it through the screen's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorveRio.Tests
{
    public sealed class AppProcess : IDisposable
    {
        static readonly Lazy<int> s_ServerPort = new Lazy<int>(StartServer);
        static readonly string s_Root = FindRoot();

        // A device registered against the shared server stand-in, with the first download done
        // and user 1 logged in once; tests that start from it work on a copy.
        static readonly Lazy<string> s_Registered = new Lazy<string>(() =>
        {
            using (var app = new AppProcess())
            {
                app.RegisterAndLogin();
                return app.Home;
            }
        });
        readonly Process m_Process;
        readonly StringBuilder m_Output = new StringBuilder();
        int m_Mark;

        /// <summary>
        /// Starts the app on the device whose storage is home (a fresh one when null) and waits
        /// for its first screen.
        /// </summary>
        public AppProcess(string home = null)
        {
            Home = home ?? NewHome();
            var start = new ProcessStartInfo("dotnet", Path.Combine(s_Root, "examples", "DroidHost", "bin", "Debug", "net10.0", "DroidHost.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["HOME"] = Home;
            m_Process = Process.Start(start);
            new Thread(() => Pump(m_Process.StandardOutput)) { IsBackground = true }.Start();
            new Thread(() => Pump(m_Process.StandardError)) { IsBackground = true }.Start();
            Screen = Wait();
        }

        /// <summary>
        /// The ERP server stand-in's address, as a user types it into the connection settings.
        /// </summary>
        public static string ServerHost => "127.0.0.1:" + s_ServerPort.Value;

        public string Home { get; }

        /// <summary>
        /// What the screen printed for the last command.
        /// </summary>
        public string Screen { get; private set; }

        public static string NewHome()
        {
            var home = Path.Combine(Path.GetTempPath(), "dorverio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            return home;
        }

        /// <summary>
        /// A fresh device holding a copy of the registered one (see s_Registered).
        /// </summary>
        public static string CopyOfRegistered()
        {
            var home = NewHome();
            foreach (var file in Directory.GetFiles(s_Registered.Value, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(home, Path.GetRelativePath(s_Registered.Value, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return home;
        }

        /// <summary>
        /// The rows of a table in the realm file of the device whose storage is home.
        /// </summary>
        public static JsonElement[] Rows(string home, string table)
        {
            using (var realm = JsonDocument.Parse(File.ReadAllText(RealmFile(home))))
                return realm.RootElement.GetProperty("tables").EnumerateArray()
                    .Where(t => t.GetProperty("type").GetString().StartsWith("DorveRio.Do." + table + ","))
                    .SelectMany(t => t.GetProperty("rows").EnumerateArray()).Select(r => r.Clone()).ToArray();
        }

        /// <summary>
        /// Changes the realm file of a device that is not running, as the server would have
        /// filled it; tables is the file's list of tables.
        /// </summary>
        public static void ChangeRealm(string home, Action<JsonArray> change)
        {
            var realm = JsonNode.Parse(File.ReadAllText(RealmFile(home)));
            change(realm["tables"].AsArray());
            File.WriteAllText(RealmFile(home), realm.ToJsonString());
        }

        /// <summary>
        /// The realm file of the device whose storage is home.
        /// </summary>
        public static string RealmFile(string home) => Path.Combine(home, "Documents", "default.realm");

        /// <summary>
        /// Types one line and returns what the screen printed until it asked for the next.
        /// </summary>
        public string Send(string line)
        {
            m_Process.StandardInput.WriteLine(line);
            m_Process.StandardInput.Flush();
            return Screen = Wait();
        }

        /// <summary>
        /// Taps the numbered item of the current screen whose line holds text.
        /// </summary>
        public string Tap(string text) => Send("tap " + Number(text));

        public string Type(string text, string value) => Send("type " + Number(text) + " " + value);

        /// <summary>
        /// Types into the entry that follows the last line reading exactly "label: caption"
        /// (entries carry no caption of their own).
        /// </summary>
        public string TypeAfter(string caption, string value)
        {
            var line = Screen.Split('\n').Last(l => l.EndsWith("] label: " + caption));
            return Send("type " + (int.Parse(line.Substring(1, line.IndexOf(']') - 1)) + 1) + " " + value);
        }

        /// <summary>Types each value into the entry after its caption: caption, value, caption, value, ...</summary>
        public void Fill(params string[] captionValues)
        {
            for (int i = 0; i < captionValues.Length; i += 2)
                TypeAfter(captionValues[i], captionValues[i + 1]);
        }

        public int Number(string text)
        {
            var line = Screen.Split('\n').LastOrDefault(l => l.StartsWith("[") && l.Contains(text));
            Assert.True(line != null, "no item '" + text + "' on the screen:\n" + Screen);
            return int.Parse(Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        void Pump(StreamReader reader)
        {
            var buffer = new char[4096];
            int count;
            while ((count = reader.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (m_Output)
                {
                    m_Output.Append(buffer, 0, count);
                    Monitor.PulseAll(m_Output);
                }
            }
            lock (m_Output)
                Monitor.PulseAll(m_Output);
        }

        string Wait()
        {
            var deadline = DateTime.UtcNow.AddSeconds(120);
            lock (m_Output)
            {
                while (!m_Output.ToString(m_Mark, m_Output.Length - m_Mark).EndsWith("> ") && !m_Process.HasExited)
                {
                    Assert.True(DateTime.UtcNow < deadline, "the screen did not ask for the next command:\n" + m_Output.ToString(m_Mark, m_Output.Length - m_Mark));
                    Monitor.Wait(m_Output, 200);
                }
                var text = m_Output.ToString(m_Mark, m_Output.Length - m_Mark);
                m_Mark = m_Output.Length;
                return text;
            }
        }

        /// <summary>
        /// Sets up a fresh device by hand against the server stand-in and registers it, as a new
        /// user does: welcome page, setup assistant, settings, connection, register page. Ends on
        /// the sync page that registration opens.
        /// </summary>
        public string Register()
        {
            Tap("SetupAssistant_Start");
            Tap("ManualSettings");
            Tap("Next");
            Tap("PublicServerHostName");
            Type("entry", ServerHost);
            Tap("Ok");
            Tap("Next");
            return Tap("Page_RegisterAgainTitle");
        }

        /// <summary>
        /// Starts the demo from the welcome page and logs in with the preselected demo user; ends
        /// on the main screen.
        /// </summary>
        public string LoginDemo()
        {
            Tap("SetupAssistant_Demo");
            Tap("Next");
            return Tap("PIN_LOGIN");
        }

        /// <summary>
        /// Registers a fresh device (Register), runs the first full download (with articles) the
        /// sync page offers, confirms its messages and logs in as the server stand-in's user with
        /// that PIN (1234 = user 1); ends on the main screen.
        /// </summary>
        public string RegisterAndLogin(string pin = "1234")
        {
            Register();
            Tap("Mobile_SyncPage_Sync38");
            while (Screen.Contains("[Alert]") && !Screen.Contains("(LoginPage)"))
                Send("1");
            Assert.True(Screen.Contains("(LoginPage)"), "the first download did not open the login page:\n" + Screen);
            string name = null;
            using (var data = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))))
                foreach (var user in data.RootElement.GetProperty("users").EnumerateArray())
                    if (user.GetProperty("pin").GetString() == pin)
                        name = user.GetProperty("username").GetString();
            Assert.True(name != null, "no user with PIN " + pin + " in the server's data");
            Tap("Benutzername");
            Tap(name);
            Type("entry \"Pin\"", pin);
            if (Screen.Contains("(LoginPage)") && !Screen.Contains("[Alert]"))
                Tap("PIN_LOGIN");
            Assert.True(Screen.Contains("tab: ") && !Screen.Contains("(LoginPage)"), "the login did not open the main screen:\n" + Screen);
            return Screen;
        }

        public void Dispose()
        {
            if (!m_Process.HasExited)
            {
                m_Process.StandardInput.WriteLine("quit");
                m_Process.StandardInput.Close();
                if (!m_Process.WaitForExit(10000))
                    m_Process.Kill(true);
            }
        }

        static int StartServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new ErpServer.ErpServerHost(port, Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.Start();
            return port;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "DorveRio.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}

/*
 * Starts the program under test as a Mono child process in a throw-away HOME. That HOME holds a
 * settings file naming a free port, one supported VID and no file logging, plus a copy of the
 * sample headsets file, which the stub adapter finds through PELTEZA_HEADSETS_FILE. The child's
 * standard output and error lines go into a locked list. WaitLine polls that list and removes each
 * line it matches, so each line is claimed once. Softphone wraps a TcpClient: it ends outgoing XML
 * with a NUL and rebuilds incoming NUL-ended documents into a queue that Expect searches by root
 * name. Tests run one at a time, since some of them share fixed system folders and ports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlviVio.Tests
{
    /// <summary>
    /// AlviVio.exe started under Mono with its own HOME, settings file, port and headsets file;
    /// its standard output (the headset stand-in's lines) is collected.
    /// </summary>
    public sealed class CoreProcess : IDisposable
    {
        /// <summary>
        /// The project root is found once by walking up from the test binary's folder until a
        /// folder holds the project file. The bin and stubs paths are built from it.
        /// </summary>
        public static readonly string RepoRoot = findRepoRoot();
        /// <summary>
        /// Each instance gets a fresh GUID-named temp folder, so runs never see each other's
        /// settings. Dispose deletes it.
        /// </summary>
        public readonly string Home = Path.Combine(Path.GetTempPath(), "alvivio-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This sits under Home/share, the XDG_DATA_HOME given to every child, so it is where the
        /// core looks for its settings.
        /// </summary>
        public string SettingsFolder { get { return Path.Combine(Home, "share", "Fenlanix", "SDKCore"); } }
        public string HeadsetsFile { get { return Path.Combine(Home, "headsets.txt"); } }
        /// <summary>
        /// This is the port tests connect to. Tests overwrite it when the core saves a different
        /// one.
        /// </summary>
        public int Port;
        public Process Process;
        /// <summary>
        /// Output handlers add to this list on their own threads, so every read and removal locks
        /// it.
        /// </summary>
        readonly List<string> m_lines = new List<string>();

        static string findRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "AlviVio.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Writes the settings with a free port (unless told not to) and starts the core.</summary>
        public CoreProcess(bool writeSettings = true, int port = 0)
        {
            Directory.CreateDirectory(SettingsFolder);
            // A port of 0 means pick a free one.
            Port = port != 0 ? port : FreePort();
            if (writeSettings)
                File.WriteAllText(Path.Combine(SettingsFolder, "PeltezaSFSDK.dat"),
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><PelteZaSFSDK><PortNumber>" + Port + "</PortNumber><LogToFile>No</LogToFile>" +
                    "<SupportedVID Count=\"1\"><VID>0x1395</VID></SupportedVID><AMSupportedHS Count=\"0\" /></PelteZaSFSDK>");
            // This copy goes into the fresh Home that the line creating SettingsFolder made.
            // File.Copy would throw if the file were already there.
            File.Copy(Path.Combine(RepoRoot, "stubs", "headsets.sample.txt"), HeadsetsFile);
        }

        /// <summary>
        /// Start returns the instance, so construction and start chain inside one using statement.
        /// </summary>
        public CoreProcess Start(Dictionary<string, string> extraEnv = null)
        {
            Process = StartMono(Path.Combine(RepoRoot, "bin", "AlviVio.exe"), extraEnv, m_lines);
            return this;
        }

        /// <summary>
        /// Every child shares Home, the XDG folders and the headsets file, so the core and the
        /// companion read the same settings and headsets.
        /// </summary>
        public Process StartMono(string exe, Dictionary<string, string> extraEnv, List<string> lines, bool redirectInput = false)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                RedirectStandardInput = redirectInput, WorkingDirectory = Path.GetDirectoryName(exe)
            };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Home, "share");
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Home, "config");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["PELTEZA_HEADSETS_FILE"] = HeadsetsFile;
            if (extraEnv != null) foreach (var pair in extraEnv) info.EnvironmentVariables[pair.Key] = pair.Value;
            var process = Process.Start(info);
            // Both streams feed the same list. A null Data marks the end of a stream and is
            // skipped.
            DataReceivedEventHandler collect = (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.OutputDataReceived += collect;
            process.ErrorDataReceived += collect;
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>
        /// The list is polled every 50 ms until ms passes. The first matching line is removed
        /// before it is returned, so two rings need two calls. For example, a second inComingCall
        /// wait finds only a newer line. On timeout it throws, listing the lines still unclaimed.
        /// </summary>
        public static string WaitLine(List<string> lines, Func<string, bool> match, int ms = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                lock (lines) { var hit = lines.FirstOrDefault(match); if (hit != null) { lines.Remove(hit); return hit; } }
                Thread.Sleep(50);
            }
            lock (lines) throw new Exception("No line matched; output was:\n" + string.Join("\n", lines));
        }

        /// <summary>Waits for the headset stand-in's line for a command and returns it.</summary>
        public string Headset(string command) { return WaitLine(m_lines, l => l.Contains(": " + command + " ->")); }

        /// <summary>
        /// This checks at once, without waiting or removing anything. False only means no unclaimed
        /// line so far, so callers use it after something else has already waited.
        /// </summary>
        public bool HeadsetSaid(string command) { lock (m_lines) return m_lines.Any(l => l.Contains(": " + command + " ->")); }

        /// <summary>
        /// It retries every 200 ms on SocketException because a just-started core may not be
        /// listening yet. After 15 s the last error is rethrown.
        /// </summary>
        public Softphone Connect()
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                try { return new Softphone(Port); }
                catch (SocketException) { if (watch.ElapsedMilliseconds > 15000) throw; Thread.Sleep(200); }
            }
        }

        /// <summary>Connects and registers a softphone; returns it with its SFID.</summary>
        public Softphone Register(string name = "TestPhone")
        {
            // The core's greeting must be read first. Registration then announces every support
            // flag and stores the SFID from the acknowledgement.
            var phone = Connect();
            phone.Expect("EvtSocketConnected");
            phone.Send("<ReqEstablishConnection><ReqID>1</ReqID><SFName>" + name + "</SFName><MuteSupport>Yes</MuteSupport>" +
                       "<RedialSupport>Yes</RedialSupport><OffHookSupport>Yes</OffHookSupport><HoldSupport>Yes</HoldSupport></ReqEstablishConnection>");
            var ack = phone.Expect("AckEstablishConnection");
            Assert.Equal("0", (string)ack.Element("ReturnCode"));
            phone.SFID = (string)ack.Element("SFID");
            return phone;
        }

        public void Dispose()
        {
            // Errors are swallowed in both steps, so a failed kill still lets the folder be
            // removed.
            try { if (!Process.HasExited) Process.Kill(); } catch (Exception) { }
            try { Directory.Delete(Home, true); } catch (Exception) { }
        }
    }

    /// <summary>A softphone on the core's TCP port: sends NUL-ended XML and reads what comes back.</summary>
    public sealed class Softphone : IDisposable
    {
        public readonly TcpClient Client;
        public string SFID;
        /// <summary>
        /// Register uses ReqID 1, and Request starts at 100, adding one per call (100, 101, ...),
        /// so generated IDs never repeat within a connection.
        /// </summary>
        int m_nextReqID = 100;
        readonly List<XElement> m_received = new List<XElement>();
        /// <summary>
        /// These are bytes of a message whose closing NUL has not arrived yet. They are kept across
        /// reads, so a message split over two reads is rebuilt.
        /// </summary>
        readonly List<byte> m_pending = new List<byte>();

        public Softphone(int port)
        {
            Client = new TcpClient("127.0.0.1", port);
        }

        public void SendRaw(byte[] bytes) { Client.GetStream().Write(bytes, 0, bytes.Length); }

        public void Send(string xml) { SendRaw(Encoding.UTF8.GetBytes(xml + "\0")); }

        /// <summary>Sends a request of this softphone with a new ReqID and the given elements.</summary>
        public void Request(string root, string elements = "")
        {
            Send("<" + root + "><SFID>" + SFID + "</SFID><ReqID>" + (m_nextReqID++) + "</ReqID>" + elements + "</" + root + ">");
        }

        /// <summary>Waits for a message with this root name; earlier others stay for later calls.</summary>
        public XElement Expect(string root, int ms = 10000)
        {
            var watch = Stopwatch.StartNew();
            // With a 200 ms receive timeout, a quiet Read throws IOException. That is caught, and
            // the loop rechecks the queue and the deadline. A Read of 0 bytes means the core
            // closed the connection.
            Client.ReceiveTimeout = 200;
            while (true)
            {
                var hit = m_received.FirstOrDefault(e => e.Name.LocalName == root);
                if (hit != null) { m_received.Remove(hit); return hit; }
                if (watch.ElapsedMilliseconds > ms)
                    throw new Exception("No " + root + "; got: " + string.Join(", ", m_received.Select(e => e.Name.LocalName)));
                var buffer = new byte[8192];
                int read = 0;
                try { read = Client.GetStream().Read(buffer, 0, buffer.Length); }
                catch (IOException) { continue; }
                if (read == 0) throw new Exception("Connection closed waiting for " + root);
                // A NUL ends a message, and back-to-back NULs are skipped because nothing is
                // pending. For example, "<A/>\0\0<B" queues A and keeps "<B" pending. UTF-8 writes
                // a zero byte only for NUL itself, so the split never cuts a character.
                for (int i = 0; i < read; i++)
                {
                    if (buffer[i] != 0) m_pending.Add(buffer[i]);
                    else if (m_pending.Count > 0) { m_received.Add(XElement.Parse(Encoding.UTF8.GetString(m_pending.ToArray()))); m_pending.Clear(); }
                }
            }
        }

        /// <summary>True when no message with this root name arrives within the time given.</summary>
        public bool Silent(string root, int ms = 1500)
        {
            // Only Expect's timeout message starts with "No ", so a closed connection still
            // propagates. A matching message that arrives in time is consumed.
            try { Expect(root, ms); return false; } catch (Exception e) when (e.Message.StartsWith("No ")) { return true; }
        }

        public void Dispose() { Client.Close(); }
    }
}

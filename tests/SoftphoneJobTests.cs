using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace AlviVio.Tests
{
    /// <summary>
    /// One test a job of the running program, talking to it over TCP as a softphone would.
    /// </summary>
    public class SoftphoneJobTests
    {
        /// <summary>
        /// These are return codes as they appear in the ReturnCode element of acknowledgements.
        /// </summary>
        const string SUCCESS = "0", EINVALID_REQID = "4", EINVALID_CALLID = "5", ECLIENT_ID_FULL = "6";

        /// <summary>
        /// A file read mid-write yields null rather than failing, so WaitFor can simply try again.
        /// </summary>
        static string SettingsValue(CoreProcess core, string tag)
        {
            // The core may be rewriting the file; a half-written file reads as null.
            try { return XDocument.Load(Path.Combine(core.SettingsFolder, "PeltezaSFSDK.dat")).Root.Element(tag).Value; }
            catch (System.Xml.XmlException) { return null; }
            catch (IOException) { return null; }
        }

        static string VSFInfo(CoreProcess core)
        {
            return File.ReadAllText(Path.Combine(core.SettingsFolder, "VSFInfo.dat"));
        }

        /// <summary>
        /// Going through Request gives every call a fresh ReqID, so a repeated-ID refusal never
        /// happens by accident.
        /// </summary>
        static void Call(Softphone phone, string request, string ack, string elements, string returnCode = SUCCESS)
        {
            phone.Request(request, elements);
            Assert.Equal(returnCode, (string)phone.Expect(ack).Element("ReturnCode"));
        }

        static void WaitFor(Func<bool> condition, string what)
        {
            // It checks up to 100 times, 100 ms apart (about 10 s), then makes one last check
            // whose failure message is the text given.
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition(), what);
        }

        [Fact]
        public void Start_WritesDefaultSettingsAndListens()
        {
            // Because no settings file is written, port 8001 only keeps the constructor from
            // picking a port. The test connects on whatever port the core saves.
            using (var core = new CoreProcess(writeSettings: false, port: 8001).Start())
            {
                WaitFor(() => File.Exists(Path.Combine(core.SettingsFolder, "PeltezaSFSDK.dat")), "settings written");
                // The file can exist before its contents are complete, so the test waits again for
                // a default value.
                WaitFor(() => SettingsValue(core, "LogToFile") == "No", "defaults written");
                core.Port = int.Parse(SettingsValue(core, "PortNumber"));
                using (var phone = core.Connect())
                    phone.Expect("EvtSocketConnected");
            }
        }

        [Fact]
        public void Register_GivesNewSFIDAndRefusesTheSameNameAgain()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register("Alpha"))
            using (var twin = core.Connect())
            {
                // The first softphone registered on a fresh core gets SFID 1.
                Assert.Equal("1", phone.SFID);
                Assert.Contains("<Name>Alpha</Name>", VSFInfo(core));
                twin.Expect("EvtSocketConnected");
                // A second connection registering the same name is refused with ECLIENT_ID_FULL.
                twin.Send("<ReqEstablishConnection><ReqID>1</ReqID><SFName>Alpha</SFName></ReqEstablishConnection>");
                Assert.Equal(ECLIENT_ID_FULL, (string)twin.Expect("AckEstablishConnection").Element("ReturnCode"));
            }
        }

        [Fact]
        public void LogInAndOut_AreAcknowledgedAndLogOutClearsTheLastCalledUser()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqSFLoggedIn", "AckSFLoggedIn", "<SPAccount>me</SPAccount>");
                Call(phone, "ReqOutgoingCall", "AckOutgoingCall", "<CallID>7</CallID><CallerName>Bob</CallerName>");
                // An outgoing call stores its CallerName as the last user called, and logging out
                // removes it.
                Assert.Contains("<LastCallTo>Bob</LastCallTo>", VSFInfo(core));
                Call(phone, "ReqSFLoggedOut", "AckSFLoggedOut", "");
                Assert.DoesNotContain("Bob", VSFInfo(core));
            }
        }

        [Fact]
        public void IncomingCall_RingsAcceptsAndEndsOnTheHeadset()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>10</CallID><CallerName>Ann</CallerName>");
                Assert.Contains("ringing=True", core.Headset("inComingCall"));
                Call(phone, "ReqInCallAccepted", "AckInCallAccepted", "<CallID>10</CallID>");
                Assert.Contains("offhook=True", core.Headset("acceptIncomingCall"));
                Call(phone, "ReqCallEnded", "AckCallEnded", "<CallID>10</CallID>");
                Assert.Contains("offhook=False", core.Headset("endCall"));
                // ReqFirstIncomingCall is answered with the same acknowledgement as
                // ReqIncomingCall.
                Call(phone, "ReqFirstIncomingCall", "AckIncomingCall", "<CallID>11</CallID>");
                Call(phone, "ReqInCallRejected", "AckInCallRejected", "<CallID>11</CallID>");
                Assert.Contains("ringing=False", core.Headset("rejectCall"));
            }
        }

        [Fact]
        public void CallRequests_WithBadOrRepeatedIDsAreRefusedAndUnregisteredOnesDropped()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                // Accepting call 99, which was never offered, is refused as an invalid call ID.
                Call(phone, "ReqInCallAccepted", "AckInCallAccepted", "<CallID>99</CallID>", EINVALID_CALLID);
                // An empty ReqID is refused, while the next request with ReqID 9 succeeds.
                phone.Send("<ReqIncomingCall><SFID>" + phone.SFID + "</SFID><ReqID></ReqID><CallID>12</CallID></ReqIncomingCall>");
                Assert.Equal(EINVALID_REQID, (string)phone.Expect("AckIncomingCall").Element("ReturnCode"));
                phone.Send("<ReqIncomingCall><SFID>" + phone.SFID + "</SFID><ReqID>9</ReqID><CallID>14</CallID></ReqIncomingCall>");
                Assert.Equal(SUCCESS, (string)phone.Expect("AckIncomingCall").Element("ReturnCode"));
                // The same ReqID 9 on a later request is refused, even for a different request
                // type.
                phone.Send("<ReqCallEnded><SFID>" + phone.SFID + "</SFID><ReqID>9</ReqID><CallID>14</CallID></ReqCallEnded>");
                Assert.Equal(EINVALID_REQID, (string)phone.Expect("AckCallEnded").Element("ReturnCode"));
                // An SFID that was never registered gets no acknowledgement at all within Silent's
                // 1.5 s.
                phone.Send("<ReqIncomingCall><SFID>42</SFID><ReqID>5</ReqID><CallID>13</CallID></ReqIncomingCall>");
                Assert.True(phone.Silent("AckIncomingCall"));
            }
        }

        [Fact]
        public void Listener_SplitsOnNulKeepsPartialMessagesAndDropsUnknownRoots()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                string sf = phone.SFID;
                // One write carries a full request, an empty frame, a frame with an unknown root
                // and the head of another request. Only the first is answered, and Silent confirms
                // the partial request waits for its tail.
                phone.SendRaw(Encoding.UTF8.GetBytes("<ReqSFLoggedIn><SFID>" + sf + "</SFID><ReqID>2</ReqID></ReqSFLoggedIn>\0\0<NoSuchMessage />\0<ReqSF"));
                phone.Expect("AckSFLoggedIn");
                Assert.True(phone.Silent("AckSFLoggedOut", 800));
                // The tail completes the held request, and a malformed frame follows. A later
                // request still being answered shows the connection keeps working after bad input.
                phone.SendRaw(Encoding.UTF8.GetBytes("LoggedOut><SFID>" + sf + "</SFID><ReqID>3</ReqID></ReqSFLoggedOut>\0<bad<xml\0"));
                phone.Expect("AckSFLoggedOut");
                phone.Request("ReqIncomingCall", "<CallID>5</CallID>");
                phone.Expect("AckIncomingCall");
            }
        }

        [Fact]
        public void OutgoingCall_IsAcceptedRejectedAndFailed()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqOutgoingCall", "AckOutgoingCall", "<CallID>20</CallID><CallerName>Carl</CallerName>");
                Assert.Contains("<LastCallTo>Carl</LastCallTo>", VSFInfo(core));
                Call(phone, "ReqOutCallAccepted", "AckOutCallAccepted", "<CallID>20</CallID>");
                Call(phone, "ReqCallEnded", "AckCallEnded", "<CallID>20</CallID>");
                Call(phone, "ReqOutgoingCall", "AckOutgoingCall", "<CallID>21</CallID><CallerName>Dan</CallerName>");
                Call(phone, "ReqOutCallRejected", "AckOutCallRejected", "<CallID>21</CallID>");
                Call(phone, "ReqOutgoingCall", "AckOutgoingCall", "<CallID>22</CallID><CallerName>Eve</CallerName>");
                Call(phone, "ReqCallFailed", "AckCallFailed", "<CallID>22</CallID><Reason>busy</Reason>");
            }
        }

        [Fact]
        public void HoldAndConference_AreAcknowledgedAndHoldReachesTheHeadset()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>30</CallID>");
                // The ring line is consumed here so later Headset waits match only new lines.
                core.Headset("inComingCall");
                Call(phone, "ReqInCallAccepted", "AckInCallAccepted", "<CallID>30</CallID>");
                Call(phone, "ReqCallHeld", "AckCallHeld", "<CallID>30</CallID>");
                Assert.Contains("held=1", core.Headset("holdCall"));
                Call(phone, "ReqHeldCallResumed", "AckHeldCallResumed", "<CallID>30</CallID>");
                Assert.Contains("offhook=True", core.Headset("unHoldCall"));
                Call(phone, "ReqStartConfCall", "AckStartConfCall", "<ConfID>40</ConfID>");
                Call(phone, "ReqConfCallOnHold", "AckConfCallOnHold", "<ConfID>40</ConfID>");
                Call(phone, "ReqHeldConfCallResumed", "AckHeldConfCallResumed", "<ConfID>40</ConfID>");
                Call(phone, "ReqEndConfCall", "AckEndConfCall", "<ConfID>40</ConfID>");

                // A conference call in the list has no call ID: clearing calls and leaving still work.
                Call(phone, "ReqStartConfCall", "AckStartConfCall", "<ConfID>41</ConfID>");
                Call(phone, "ReqFirstIncomingCall", "AckIncomingCall", "<CallID>42</CallID>");
                Assert.Contains("ringing=True", core.Headset("inComingCall"));
                Call(phone, "ReqStartConfCall", "AckStartConfCall", "<ConfID>43</ConfID>");
                phone.Client.Close();
                Assert.True(core.Process.WaitForExit(10000), "the program ends with its last softphone");
            }
        }

        [Fact]
        public void DNDCallAccepted_MakesTheCallActiveOnTheHeadset()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                // The DND accept goes out without an earlier incoming call, and its
                // acknowledgement is not awaited. Only the headset state is checked.
                phone.Request("ReqDNDIncomingCallAccepted", "<CallID>50</CallID>");
                Assert.Contains("offhook=True", core.Headset("setDeviceState"));
            }
        }

        [Fact]
        public void ActiveDeviceChanged_WritesTheFileAndEchoesPathAndStatus()
        {
            // The path's vid_1395 matches the one VID in the written settings. Escape is needed
            // because the path holds ampersands, and the acknowledgement must echo it unescaped.
            const string path = @"\\?\hid#vid_1395&pid_0031&mi_03#7&5e6f7a8b&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                phone.Request("ReqActiveDeviceChanged", "<HeadsetPath>" + System.Security.SecurityElement.Escape(path) + "</HeadsetPath><HSSTATUS>1</HSSTATUS>");
                var ack = phone.Expect("AckActiveDeviceChanged");
                Assert.Equal(path, (string)ack.Element("HeadsetPath"));
                Assert.Equal("1", (string)ack.Element("HSSTATUS"));
                Assert.True(File.Exists(Path.Combine(core.SettingsFolder, "activeDevice.txt")));
                Assert.Contains("active=True", core.Headset("setThisDeviceAsActive"));
            }
        }

        [Fact]
        public void Mute_ReachesTheHeadsetOnlyWithAConnectedCallAndFailedResponsesHangUp()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqMuteHeadset", "AckMuteHeadset", "");
                Assert.False(core.HeadsetSaid("mute"));
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>60</CallID>");
                Call(phone, "ReqInCallAccepted", "AckInCallAccepted", "<CallID>60</CallID>");
                Call(phone, "ReqMuteHeadset", "AckMuteHeadset", "");
                Assert.Contains("muted=True", core.Headset("mute"));
                Call(phone, "ReqUnmuteHeadset", "AckUnmuteHeadset", "");
                Assert.Contains("muted=False", core.Headset("unmute"));
                // A redial response with ReturnCode 1, which this test treats as failed, must end
                // the call on the headset. A failed off-hook response must put it on hook.
                phone.Send("<RespRedialLastUser><SFID>" + phone.SFID + "</SFID><IDForResponse>1</IDForResponse><ReturnCode>1</ReturnCode></RespRedialLastUser>");
                core.Headset("endCall");
                phone.Send("<RespOffHook><SFID>" + phone.SFID + "</SFID><IDForResponse>2</IDForResponse><ReturnCode>1</ReturnCode></RespOffHook>");
                core.Headset("onHook");
            }
        }

        [Fact]
        public void Logging_GrowsTheSDKLogUntilDisabled()
        {
            // The SDK log is a fixed system file outside Home that may not exist yet, so its
            // growth is measured from its size at the start.
            string log = "/usr/share/Fenlanix/SDKCore/Logs/SDKLogs.log";
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                long before = File.Exists(log) ? new FileInfo(log).Length : 0;
                Call(phone, "ReqEnableLogging", "AckEnableLogging", "");
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>70</CallID>");
                Assert.True(new FileInfo(log).Length > before);
                Call(phone, "ReqDisableLogging", "AckDisableLogging", "");
                // Once logging is disabled, another call must leave the size unchanged.
                long after = new FileInfo(log).Length;
                Call(phone, "ReqCallEnded", "AckCallEnded", "<CallID>70</CallID>");
                Assert.Equal(after, new FileInfo(log).Length);
            }
        }

        [Fact]
        public void Terminate_RemovesTheSoftphoneAndTheLastOneLeavingEndsTheProgram()
        {
            using (var core = new CoreProcess().Start())
            using (var first = core.Register("First"))
            using (var second = core.Register("Second"))
            {
                // The second softphone has a ringing call when the first leaves. The core must
                // stay up until the second connection closes, which must stop the ring and end the
                // program.
                Call(second, "ReqIncomingCall", "AckIncomingCall", "<CallID>80</CallID>");
                first.Request("ReqTerminateConnection");
                WaitFor(() => !VSFInfo(core).Contains("First"), "First left VSFInfo.dat");
                Assert.False(core.Process.HasExited);
                second.Client.Close();
                Assert.Contains("ringing=False", core.Headset("rejectCall"));
                Assert.True(core.Process.WaitForExit(10000), "the program ends with its last softphone");
            }
        }

        [Fact]
        public void HeadsetPlugAndUnplug_ReachTheSoftphonesAndWaitForOne()
        {
            // The line uses the headsets-file format name;model;path, with a VID that the settings
            // support.
            const string line = "Fenlanix Dect (3);Fenlanix Dect;\\\\?\\hid#vid_1395&pid_0040&mi_03#9&0&0000";
            using (var core = new CoreProcess().Start())
            {
                // A connection is opened and closed without registering, so the plug below happens
                // while no softphone is registered.
                using (var idle = core.Connect()) idle.Expect("EvtSocketConnected");
                File.AppendAllText(core.HeadsetsFile, line + "\n");
                // The pause is longer than the stub adapter's 300 ms file poll, so the plug is
                // seen before any softphone registers.
                Thread.Sleep(1500);
                using (var phone = core.Register())
                {
                    Call(phone, "ReqSFLoggedIn", "AckSFLoggedIn", "");
                    // Connect events for headsets already in the sample file are skipped until the
                    // one added above arrives.
                    while ((string)phone.Expect("EvtHeadsetConnected").Element("HeadsetName") != "Fenlanix Dect (3)") { }
                    File.WriteAllLines(core.HeadsetsFile, File.ReadAllLines(core.HeadsetsFile).Where(l => l != line));
                    Assert.Equal("Fenlanix Dect (3)", (string)phone.Expect("EvtHeadsetDisconnected").Element("HeadsetName"));
                }
            }
        }

        [Fact]
        public void Headsets_OnlyTheDefaultRingsTheNextTakesOverAndNoActiveDeviceKeepsThemQuiet()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                Call(phone, "ReqSFLoggedIn", "AckSFLoggedIn", "");
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>90</CallID>");
                // Only the first headset in the sample file rings. The immediate check after the
                // reject shows the second never printed a ring.
                Assert.StartsWith("HS Fenlanix D 10 (1):", core.Headset("inComingCall"));
                Call(phone, "ReqInCallRejected", "AckInCallRejected", "<CallID>90</CallID>");
                core.Headset("rejectCall");
                Assert.False(core.HeadsetSaid("inComingCall"), "the second headset rang too");

                // Dropping the first line unplugs that headset, and the next call must ring the
                // second one instead.
                File.WriteAllLines(core.HeadsetsFile, File.ReadAllLines(core.HeadsetsFile).Skip(1));
                Assert.Equal("Fenlanix D 10 (1)", (string)phone.Expect("EvtHeadsetDisconnected").Element("HeadsetName"));
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>91</CallID>");
                Assert.StartsWith("HS Fenlanix SD (2):", core.Headset("inComingCall"));
                Call(phone, "ReqInCallRejected", "AckInCallRejected", "<CallID>91</CallID>");
                core.Headset("rejectCall");

                // HSSTATUS 0 with no path leaves no active device. After a one-second pause, no
                // headset may have printed a ring.
                Call(phone, "ReqActiveDeviceChanged", "AckActiveDeviceChanged", "<HSSTATUS>0</HSSTATUS>");
                Call(phone, "ReqIncomingCall", "AckIncomingCall", "<CallID>92</CallID>");
                Thread.Sleep(1000);
                Assert.False(core.HeadsetSaid("inComingCall"), "a headset rang with no active device");
            }
        }

        [DllImport("libwinapi.so")]
        static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam);

        [Fact]
        public void ClosingTheWindow_SendsListenerClosedToEveryClient()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            using (var other = core.Connect())
            {
                other.Expect("EvtSocketConnected");
                // Both the registered softphone and the client that only connected must be told
                // the listener closed.
                PostMessage(new IntPtr(0xFFFF), 0x0010 /* WM_CLOSE */, 0, 0);
                phone.Expect("EvtListenerClosed");
                other.Expect("EvtListenerClosed");
            }
        }

        [Fact]
        public void Port_ABusyPortIsReplacedAndSavedAndTheEnterprisePortWins()
        {
            // A listener holds a free port, and the core is configured with it. The core must save
            // a different port and accept connections there.
            var busy = new TcpListener(IPAddress.Loopback, CoreProcess.FreePort());
            busy.Start();
            using (var core = new CoreProcess(port: ((IPEndPoint)busy.LocalEndpoint).Port).Start())
            {
                // A null value means the file was mid-write, and the saved port must differ from
                // the busy one.
                WaitFor(() => { string port = SettingsValue(core, "PortNumber"); return port != null && port != core.Port.ToString(); }, "a new port saved");
                core.Port = int.Parse(SettingsValue(core, "PortNumber"));
                using (var phone = core.Connect()) phone.Expect("EvtSocketConnected");
            }
            busy.Stop();

            // A port in the enterprise options file must be used over the port in the core's own
            // settings. The finally block removes the file so later tests start without it.
            string folder = "/usr/share/Fenlanix/EnterpriseInstall";
            Directory.CreateDirectory(folder);
            int enterprisePort = CoreProcess.FreePort();
            File.WriteAllText(Path.Combine(folder, "SoftphoneSDKOptions.xml"),
                "<PeltezaEnterpriseInstall><PortNumber>" + enterprisePort + "</PortNumber></PeltezaEnterpriseInstall>");
            try
            {
                using (var core = new CoreProcess().Start())
                {
                    core.Port = enterprisePort;
                    using (var phone = core.Connect()) phone.Expect("EvtSocketConnected");
                }
            }
            finally { File.Delete(Path.Combine(folder, "SoftphoneSDKOptions.xml")); }
        }
    }
}

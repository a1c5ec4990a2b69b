using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace AlviVio.Tests
{
    /// <summary>
    /// Job 13: AlviVio and the HeadSetup stand-in on one display, a softphone over TCP.
    /// </summary>
    public class CompanionJobTests
    {
        [Fact]
        public void Companion_TakesTheSoftphoneAndItsEventsReachTheSoftphoneUntilItExits()
        {
            using (var core = new CoreProcess().Start())
            using (var phone = core.Register())
            {
                // The companion's output is collected in its own list, so waiting on it never
                // consumes the core's lines.
                var lines = new List<string>();
                var hsu = core.StartMono(Path.Combine(CoreProcess.RepoRoot, "bin", "HeadSetup.exe"), null, lines, redirectInput: true);
                try
                {
                    CoreProcess.WaitLine(lines, l => l == "VSF_CONNECTED sfid=" + phone.SFID);
                    // This is the exact value the companion prints for a softphone that Register
                    // announced with all four support flags set to Yes.
                    CoreProcess.WaitLine(lines, l => l == "VSF_CAPABILITIES sfid=" + phone.SFID + " capabilities=15");

                    phone.Request("ReqIncomingCall", "<CallID>10</CallID>");
                    Assert.Equal("0", (string)phone.Expect("AckIncomingCall").Element("ReturnCode"));
                    CoreProcess.WaitLine(lines, l => l == "SDKHSUMSGS_CEEOFFERING call=10 conf=0");
                    Assert.False(core.HeadsetSaid("inComingCall"));

                    // A DND accept goes to HSU and is handled to the end: its ReqID is then taken.
                    phone.Send("<ReqDNDIncomingCallAccepted><SFID>" + phone.SFID + "</SFID><ReqID>77</ReqID><CallID>10</CallID></ReqDNDIncomingCallAccepted>");
                    CoreProcess.WaitLine(lines, l => l == "SDKHSUMSGS_CEETALKING call=10 conf=0");
                    phone.Send("<ReqCallHeld><SFID>" + phone.SFID + "</SFID><ReqID>77</ReqID><CallID>10</CallID></ReqCallHeld>");
                    // Reusing ReqID 77 on another request gets 4, the code SoftphoneJobTests names
                    // EINVALID_REQID, which shows the DND accept's ID was recorded.
                    Assert.Equal("4", (string)phone.Expect("AckCallHeld").Element("ReturnCode"));

                    var events = new Dictionary<string, string>
                    {
                        { "accept", "EvtInCallAccepted" }, { "reject", "EvtInCallRejected" }, { "end", "EvtCallEnded" },
                        { "hold", "EvtCallOnHold" }, { "resume", "EvtHeldCallResumed" }, { "mute", "EvtMuteSoftphone" },
                        { "unmute", "EvtUnmuteSoftphone" }, { "redial", "EvtRedialLastUser" }, { "offhook", "EvtOffHook" },
                        { "onhook", "EvtOnHook" }, { "acceptoffhook", "EvtInCallAcceptedOnOffhook" }
                    };
                    foreach (var pair in events)
                    {
                        // Each command is typed as the word, the SFID and call ID 10, and the
                        // matching event must reach this softphone before the next command is
                        // typed.
                        hsu.StandardInput.WriteLine(pair.Key + " " + phone.SFID + " 10");
                        Assert.Equal(phone.SFID, (string)phone.Expect(pair.Value).Element("SFID"));
                    }

                    phone.Request("ReqSFLoggedIn", "<SPAccount>me</SPAccount>");
                    phone.Expect("AckSFLoggedIn");
                    // The login is forwarded to the companion, so the test matches only the start
                    // of that line.
                    CoreProcess.WaitLine(lines, l => l.StartsWith("SDKHSUMSGS_AGENTLOGIN"));

                    hsu.StandardInput.WriteLine("exit");
                    Assert.True(hsu.WaitForExit(10000));
                    System.Threading.Thread.Sleep(1000);
                    phone.Request("ReqIncomingCall", "<CallID>11</CallID>");
                    phone.Expect("AckIncomingCall");
                    Assert.Contains("ringing=True", core.Headset("inComingCall"));
                }
                finally
                {
                    // The companion is killed only while it is still running, so a failed
                    // assertion leaves no child process behind.
                    if (!hsu.HasExited) hsu.Kill();
                }
            }
        }
    }
}

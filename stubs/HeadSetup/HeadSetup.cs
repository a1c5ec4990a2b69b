// Stand-in for the HeadSetup companion program (a host program these machines lack). It uses
// AlviVio's own message numbers and the Windows-API stand-in: at start it broadcasts that HeadSetup
// started, takes each softphone the core hands over, prints every message it receives, and turns
// commands read on standard input into headset events for a softphone's plug-in window.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AlviVioHSUDefs;
using PelteZaHSDefines;

namespace HeadSetup
{
    public class CHeadSetupForm : Form
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int RegisterWindowMessage(string lpString);

        static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);
        int m_nHSUStartedMsg, m_nExitingHSUMsg;
        readonly Dictionary<int, IntPtr> m_hPluginWindows = new Dictionary<int, IntPtr>();
        int m_nLastSFID, m_nLastCallID;

        [STAThread]
        static void Main()
        {
            Application.Run(new CHeadSetupForm());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = "HeadSetup";
            m_nHSUStartedMsg = RegisterWindowMessage(IxbeDor.CSDKStringDefines.INFORM_SDK_HSU_STARTED_MESSAGE);
            m_nExitingHSUMsg = RegisterWindowMessage(IxbeDor.CSDKStringDefines.INFORM_SDK_EXITING_HSU_MESSAGE);
            PostMessage(HWND_BROADCAST, m_nHSUStartedMsg, (int)Handle, 0);
            print("STARTED window={0}", Handle);
            Thread hReader = new Thread(readCommands);
            hReader.IsBackground = true;
            hReader.Start();
        }

        static void print(string f_hStrFormat, params object[] f_arArgs)
        {
            Console.Out.WriteLine(f_hStrFormat, f_arArgs);
            Console.Out.Flush();
        }

        protected override void WndProc(ref Message m)
        {
            int nWParam = (int)m.WParam.ToInt64(), nLParam = (int)m.LParam.ToInt64();
            if (m.Msg == (int)HSUMessageCodes.EHSU_VSF_CONNECTED)
            {
                lock (m_hPluginWindows) m_hPluginWindows[nLParam] = m.WParam;
                m_nLastSFID = nLParam;
                print("VSF_CONNECTED sfid={0}", nLParam);
                PostMessage(m.WParam, (int)HSUMessageEventofInterest.HSU_CONNECTED, (int)Handle, 0);
            }
            else if (m.Msg == (int)HSUMessageCodes.EHSU_VSF_CAPABILITIES)
                print("VSF_CAPABILITIES sfid={0} capabilities={1}", nLParam, nWParam);
            else if (m.Msg == (int)HSUMessageCodes.EHSU_VSF_DISCONNECTED)
                print("VSF_DISCONNECTED sfid={0}", nLParam);
            else if (m.Msg == IxbeDor.CWinMsgDef.WM_SFSDK_HSU_CONNECTED)
                print("SDK_CONNECTED window={0}", nWParam);
            else if (Enum.IsDefined(typeof(SFSDKHSUCustomMsgIDs), m.Msg))
            {
                if (m.Msg <= (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEORIGINATED) m_nLastCallID = nWParam;
                print("{0} call={1} conf={2}", (SFSDKHSUCustomMsgIDs)m.Msg, nWParam, nLParam);
            }
            else if (m.Msg >= 0xC000 && m.Msg <= 0xFFFF)
                print("BROADCAST msg={0} wParam={1} lParam={2}", m.Msg, nWParam, nLParam);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Reads lines such as "accept SFID CALLID"; a missing SFID or call ID means the last one.
        /// </summary>
        void readCommands()
        {
            string hStrLine;
            while (null != (hStrLine = Console.In.ReadLine()))
            {
                string[] arWords = hStrLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (0 == arWords.Length) continue;
                int nSFID = arWords.Length > 1 ? int.Parse(arWords[1]) : m_nLastSFID;
                int nCallID = arWords.Length > 2 ? int.Parse(arWords[2]) : m_nLastCallID;
                IntPtr hPlugin;
                lock (m_hPluginWindows) m_hPluginWindows.TryGetValue(nSFID, out hPlugin);
                switch (arWords[0])
                {
                    case "accept": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_CALLACCEPTED, 0, nCallID); break;
                    case "reject": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_REJECTED, 0, nCallID); break;
                    case "end": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_CALLENDED, 0, nCallID); break;
                    case "hold": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_HOLDCALL, 0, nCallID); break;
                    case "resume": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_RESUMECALL, 0, nCallID); break;
                    case "mute": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_MUTE, 0, 1); break;
                    case "unmute": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_MUTE, 0, 0); break;
                    case "redial": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_REDIAL, 0, 0); break;
                    case "offhook": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_OFFHOOK, 0, 0); break;
                    case "onhook": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_ONHOOK, 0, 0); break;
                    case "acceptoffhook": PostMessage(hPlugin, (int)HSUMessageEventofInterest.HSU_AOFFHOOK, 0, nCallID); break;
                    case "exit":
                        PostMessage(HWND_BROADCAST, m_nExitingHSUMsg, (int)Handle, 0);
                        BeginInvoke(new MethodInvoker(Close));
                        return;
                    default: print("UNKNOWN command {0}", arWords[0]); continue;
                }
                print("SENT {0} sfid={1} call={2}", arWords[0], nSFID, nCallID);
            }
        }
    }
}

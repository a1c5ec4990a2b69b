/*
 * Stands for one softphone towards an HSU adapter window, by way of Win32 messages in both
 * directions. Outward, the send methods post custom SDKHSUMSGS message IDs to the adapter's window
 * handle and do nothing while that handle is zero. Inward, WndProc decodes HSU messages posted to
 * this form's own window and forwards most of them to the listener as HSUEvents, tagged with this
 * softphone's ID. The adapter handle comes from the WParam of HSU_CONNECTED or from
 * setAsHSUAdapterHandle. Alongside this, the form keeps the softphone's name, icon path, client
 * socket, request ID, capability flags, mute and login state, and the last called user.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using IxbeDor;
using System.Runtime.InteropServices;
using AlviVioHSUDefs;

namespace RalleVex
{
    /// <summary>
    /// Derives from Form to own a window: the adapter posts to its handle, and its WndProc receives
    /// the adapter's messages.
    /// </summary>
    public class CVSFInfo : Form
    {
        
        //Variables
        private string m_hStrVSFName;
        private string m_hStrVSFIconPath;
        /// <summary>
        /// Only stored and returned; this class never reads from the socket or writes to it.
        /// </summary>
        private Socket m_hClientSocket;
        /// <summary>
        /// Window that the send methods post to. IntPtr.Zero means there is no adapter, and all
        /// three send methods return early in that case. It is set from the WParam of HSU_CONNECTED
        /// or by setAsHSUAdapterHandle, and reset by removeHSUAdapterHandle.
        /// </summary>
        IntPtr m_hwndHSUAdapter;
        /// <summary>
        /// This form's own handle, captured once in the constructor. getThisPluginHandle returns
        /// it, while getPluginHandle reads Handle afresh.
        /// </summary>
        IntPtr m_hwndThisHandle;
        /// <summary>
        /// Last request ID given to setCurrentRequestID, read back by getPrevRequestID.
        /// </summary>
        private int m_nCurrentRequestID;
        private int m_nSoftphoneID;
        private bool m_boMuteSupported;
        private bool m_boRedialSupported;
        private bool m_boHoldSupported;
        private bool m_boOffHookSupported;
        private bool m_boMuteStatus;
        /// <summary>
        /// Also decides whether sendLoginStateEventToHSU posts AGENTLOGIN or AGENTLOGOUT.
        /// </summary>
        private bool m_boSFLoggedIn;
        /// <summary>
        /// Cleared when the softphone logs out; a null or empty name never overwrites it.
        /// </summary>
        private String m_hStrLastCalledUser;
        /// <summary>
        /// Receives every HSU event that WndProc forwards. The handlers call it without a null
        /// check, so it must be set before messages arrive.
        /// </summary>
        IVSFEventListener m_hEvtListener;
        /// <summary>
        /// Set true on HSU_CONNECTED and false on HSU_DISCONNECTED; isHSUConnected reports it.
        /// </summary>
        private bool m_boHSUConnected;

        /// <summary>
        /// GetModuleHandle with a null name returns the handle of the module that started the
        /// process.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// PostMessage queues the message for the target window's thread and returns without
        /// waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// IsWindow returns nonzero when the handle names an existing window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int IsWindow(IntPtr hWnd);
       

        /// <summary>
        /// Capabilities are fixed here and never change afterwards. Mute status, login state and
        /// HSU connection all start false.
        /// </summary>
        public CVSFInfo(IVSFEventListener f_hEvtListener, int f_nSoftphoneID, bool f_boMuteSupported, bool f_boRedialSupported, bool f_boOffHookSupported, bool f_boHoldSupported)
        {
            // The flag is set only after every member is assigned, so the finally block can tell
            // whether any step threw.
            bool isCtorSucceeded = false;

            try
            {
                m_hStrVSFName = String.Empty;
                m_hStrVSFIconPath = String.Empty;
                m_nSoftphoneID = f_nSoftphoneID;
                m_hEvtListener = f_hEvtListener;
                IntPtr l_hInstance = GetModuleHandle(null);
                this.createInvisibleWindow(l_hInstance);
                m_hClientSocket = null;
                m_nCurrentRequestID = 0;
                m_boMuteSupported = f_boMuteSupported;
                m_boRedialSupported = f_boRedialSupported;
                m_boOffHookSupported = f_boOffHookSupported;
                m_boHoldSupported = f_boHoldSupported;
                m_boMuteStatus = false;
                m_hStrLastCalledUser = String.Empty;
                // Reading Handle makes WinForms create this form's window now, so the window
                // exists before any adapter posts to it.
                m_hwndThisHandle = Handle;
                m_boHSUConnected = false;

                isCtorSucceeded = true;

            }
            finally
            {




                // If a step threw, the form is disposed before the exception leaves the
                // constructor; on success nothing happens here.
                if ((isCtorSucceeded == false))
                {
                    Dispose(true); //to ensure complete clean up of member variables
                }
            }
        }

        void releaseResources()
        {
            if (null == m_hStrVSFIconPath)
            {
                m_hStrVSFIconPath = null;
            }
            if (null == m_hStrVSFName)
            {
                m_hStrVSFName = null;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // base.Dispose runs in finally, so the window and the form are released even if
                // releaseResources throws.
                try
                {
                    releaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
                
            }
            else
            {
                // Finalizer path: only the form's own cleanup runs, and no member is touched.
                base.Dispose(false);
            }
        }

      

        public void setSoftphoneDetails(string m_hStrVSFName, string m_hStrVSFIconPath)
        {
            // The parameters share the fields' names, so the "this." prefix is what makes these
            // assignments reach the fields.
            this.m_hStrVSFName = m_hStrVSFName;
            this.m_hStrVSFIconPath = m_hStrVSFIconPath;
        }

        public String getSoftphoneName()
        {
            String l_hStrSFName = m_hStrVSFName;
            return l_hStrSFName;
        }

        public String getSoftphoneIconPath()
        {
            String l_hStrIconPath = m_hStrVSFIconPath;
            return l_hStrIconPath;
        }
        public String getSoftphoneID()
        {
            // The ID is stored as an int and returned as its decimal text; for example, 7 gives
            // "7".
            String l_hStrSFID = m_nSoftphoneID.ToString();
            return l_hStrSFID;
        }

        public Socket getClientSocket()
        {
            Socket l_hClientSocket = m_hClientSocket;
            return l_hClientSocket;
        }

        public void setAsClientSocket(Socket f_hClientSocket)
        {
            m_hClientSocket = f_hClientSocket;
        }

        public IntPtr getHSUAdapterHandle()
        {
            IntPtr l_hHSUAHandle = m_hwndHSUAdapter;
            return l_hHSUAHandle;
        }

        public void setAsHSUAdapterHandle(IntPtr f_hwndHSUAdapter)
        {
            m_hwndHSUAdapter = f_hwndHSUAdapter;
        }

        public void removeHSUAdapterHandle()
        {
            // Back to zero, which makes every send method return early until a new handle is set.
            m_hwndHSUAdapter = new IntPtr(0);
        }


        public IntPtr getThisPluginHandle()
        {
            IntPtr l_hSFSDKHandle = m_hwndThisHandle;
            return l_hSFSDKHandle;
        }
        
        public long getPluginHandle()
        {
            // Reads Handle at call time, so the result can differ from getThisPluginHandle if the
            // window has been recreated.
            long l_hSFSDKHandle = Handle.ToInt64();
            return l_hSFSDKHandle;
        }

        
        public int getPrevRequestID()
        {
            int l_nCurrentRequestID = m_nCurrentRequestID;
            return l_nCurrentRequestID;
        }

        /// <summary>
        /// Keeps the ID of the request being handled; a ReqID that is not a number keeps 0.
        /// </summary>
        public void setCurrentRequestID(string f_hStrRequestID)
        {
            int.TryParse(f_hStrRequestID, out m_nCurrentRequestID);
        }

        public bool isMuteSupported()
        {
            bool l_boMuteSupported = m_boMuteSupported;
            return l_boMuteSupported;
        }

        public bool isRedialSupported()
        {
            bool l_boRedialSupported = m_boRedialSupported;
            return l_boRedialSupported;
        }

        public bool isOffHookSupported()
        {
            bool l_boOffHookSupported = m_boOffHookSupported;
            return l_boOffHookSupported;
        }

        public bool isHoldSupported()
        {
            bool l_boHoldSupported = m_boHoldSupported;
            return l_boHoldSupported;
        }

        public void setMuteStatus(bool f_boMuteStatus)
        {
            // Ignored when mute is not supported, so in that case the stored status stays false.
            if (m_boMuteSupported == true)
            {
                m_boMuteStatus = f_boMuteStatus;
            }
        }

        public bool getMuteStatus()
        {
            bool l_boMuteStatus = false;

            // A softphone without mute always reports unmuted, whatever was passed to
            // setMuteStatus.
            if (m_boMuteSupported == false)
            {
                return l_boMuteStatus;
            }
            else
            {
                l_boMuteStatus = m_boMuteStatus;
                return l_boMuteStatus;
            }  
        }

        public void setLoginState(bool f_boLoginState)
        {
             m_boSFLoggedIn = f_boLoginState;
             // Logging out also forgets the last called user.
             if(f_boLoginState == false)
             {
                 m_hStrLastCalledUser = String.Empty;
             }
        }

        public bool isSFLoggedIn()
        {
            bool l_boLoggedInStatus = m_boSFLoggedIn;
            return l_boLoggedInStatus;
        }

        public void setLastCalledUserName(String f_hStrUserName)
        {
             // Null or empty input keeps the previous name.
             if(!String.IsNullOrEmpty(f_hStrUserName))
             {
                m_hStrLastCalledUser = f_hStrUserName;
             }
        }

        public String getLastCalledUserName()
        {
            String l_hStrLastCalledUserName = m_hStrLastCalledUser;
            return l_hStrLastCalledUserName;
        }

        public void sendEventToHSU(SFCallEvents m_eCallEvent, bool f_boIsConfCall, int l_nCallID)
        {
            // With no adapter there is nowhere to post.
            if (m_hwndHSUAdapter == IntPtr.Zero)
            {
                return;
            }
            
            // Maps each SFCallEvents value to its SDKHSUMSGS message ID. CE_Queued,
            // CE_NetworkTranslation and any value not listed leave 0, and that 0 is still posted
            // below.
            int l_nEvent = 0;

            switch (m_eCallEvent)
            {
                case SFCallEvents.CE_Offering:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEOFFERING;
                    break;
                case SFCallEvents.CE_Talking:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEETALKING;
                    break;
                case SFCallEvents.CE_RemoteHeld:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEREMOTEHELD;
                    break;
                case SFCallEvents.CE_RemoteResumed:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEREMOTERESUMED;
                    break;
                case SFCallEvents.CE_Held:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEHELD;
                    break;
                case SFCallEvents.CE_Resumed:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEERESUMED;
                    break;
                case SFCallEvents.CE_Transferred:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEETRANSFERRED;
                    break;
                case SFCallEvents.CE_Conferenced:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEECONFERENCED;
                    break;
                case SFCallEvents.CE_CallCleared:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEECALLCLEARED;
                    break;
                case SFCallEvents.CE_ConnectionCleared:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEECONNECTIONCLEARED;
                    break;
                case SFCallEvents.CE_Delivered:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEDELIVERED;
                    break;
                case SFCallEvents.CE_Failed:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEFAILED;
                    break;
                case SFCallEvents.CE_Queued:
                    break;
                case SFCallEvents.CE_NetworkReached:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CALLEVENT_NETWORKREACHED;
                    break;
                case SFCallEvents.CE_Diverted:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEDIVERTED;
                    break;
                case SFCallEvents.CE_NetworkTranslation:
                    break;
                case SFCallEvents.CE_Originated:
                    l_nEvent = (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_CEEORIGINATED;
                    break;
            }
            // The call ID goes in wParam, and lParam is 1 for a conference call and 0 otherwise.
            // For example, call 12 in a conference posts (event, 12, 1).
            if (f_boIsConfCall)
            {
                PostMessage(m_hwndHSUAdapter, l_nEvent, l_nCallID, 1);
            }
            else
            {
                PostMessage(m_hwndHSUAdapter, l_nEvent, l_nCallID, 0);
            }
          
        }

        /// <summary>
        /// Posts SDKHSUMSGS_ACTIVEDEVICECHANGED to the adapter, with the status reduced to 0 or 1.
        /// </summary>
        public void sendActiveDeviceChangedToHSU(int f_nHSStatus, int f_hProdId)
        {
            if (m_hwndHSUAdapter == IntPtr.Zero)
            {
                return;
            }

            // Status 0 posts lParam 0 and any other status posts lParam 1; wParam is always 0.
            if (f_nHSStatus == 0)
            {
                PostMessage(m_hwndHSUAdapter, (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_ACTIVEDEVICECHANGED, 0, 0);
            }
            else
            {
                PostMessage(m_hwndHSUAdapter, (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_ACTIVEDEVICECHANGED, 0, 1);
            }

        }

        public bool isHSUConnected()
        {
            bool l_boIsHSUConnected;
            l_boIsHSUConnected = m_boHSUConnected;

            return l_boIsHSUConnected;
        }

        /// <summary>
        /// Posts AGENTLOGIN or AGENTLOGOUT to match m_boSFLoggedIn. WndProc calls it after
        /// HSU_CONNECTED when the softphone is logged in, so a newly connected adapter gets the
        /// current login state.
        /// </summary>
        public void sendLoginStateEventToHSU()
        {
            if (m_hwndHSUAdapter == IntPtr.Zero)
            {
                return;
            }

            // Unlike the other send methods, this one also checks that the adapter window still
            // exists before posting.
            if (IsWindow(m_hwndHSUAdapter) != 0)
            {

                if (m_boSFLoggedIn == true)
                {
                    PostMessage(m_hwndHSUAdapter, (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_AGENTLOGIN, 0, 0);
                }
                else
                {
                    PostMessage(m_hwndHSUAdapter, (int)SFSDKHSUCustomMsgIDs.SDKHSUMSGS_AGENTLOGOUT, 0, 0);
                }
            }
        }

        /// <summary>
        /// Builds a bit mask by OR-ing one SoftphoneCapability flag per supported feature. For
        /// example, mute and hold alone give SoftphoneCapability_Mute | SoftphoneCapability_Hold,
        /// and no features give 0.
        /// </summary>
        public int getSoftphoneCapabilities()
        {

            int l_nCapabilities = 0;
            if (m_boMuteSupported == true)
            {
                l_nCapabilities |= (int)SoftphoneCapability.SoftphoneCapability_Mute;

            }

            if (m_boRedialSupported == true)
            {
                l_nCapabilities |= (int)SoftphoneCapability.SoftphoneCapability_Redial;

            }

            if (m_boOffHookSupported == true)
            {
              l_nCapabilities |= (int)SoftphoneCapability.SoftphoneCapability_OffHook;

            }

            if (m_boHoldSupported == true)
            {
                l_nCapabilities |= (int)SoftphoneCapability.SoftphoneCapability_Hold;

            }


            int l_nCaps = l_nCapabilities;
            return l_nCaps;
        }

        protected override void WndProc(ref System.Windows.Forms.Message f_hMessage)
        {
            // Every message's LParam is read as a call ID up front, and only the call-related
            // cases use it. On 64-bit the cast keeps only the low 32 bits.
            int l_nCallID = (int)f_hMessage.LParam.ToInt64();

            switch (f_hMessage.Msg)
            {
                case (int)HSUMessageEventofInterest.HSU_CONNECTED:
                    {
                        m_boHSUConnected = true;
                        // The listener is notified before the adapter handle is stored, so a send
                        // made inside that callback still sees the previous handle.
                        handleConnectedEvent();
                        // WParam carries the adapter's window handle. It must be stored before the
                        // login state is resent below, because the send returns early on a zero
                        // handle.
                        m_hwndHSUAdapter = f_hMessage.WParam;
                        if (m_boSFLoggedIn == true)
                        {
                            this.sendLoginStateEventToHSU();
                        }
                        return;
                    }
                case (int)HSUMessageEventofInterest.HSU_DISCONNECTED:
                    {
                        // The adapter handle is kept here; only removeHSUAdapterHandle clears it.
                        handleDisconnectedEvent();
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_CALLACCEPTED:
                    {
                        handleCallAcceptedEvent(l_nCallID);
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_REJECTED:
                    {
                        handleRejectedEvent(l_nCallID);
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_CALLENDED:
                    {

                        // A nonzero WParam marks the ended call as a conference call.
                        bool l_nConfCall = f_hMessage.WParam.ToInt32() != 0;
                        handleCallEndedEvent(l_nCallID, l_nConfCall);
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_MUTE:
                    {
                        // A nonzero LParam means mute, and zero means unmute.
                        int l_nMuteStatus = (int)f_hMessage.LParam;
                        if (l_nMuteStatus != 0)
                        {
                            this.handleMuteEvent();
                        }
                        else
                        {
                            this.handleUnmuteEvent();
                        }
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_REDIAL:
                    {
                        handleRedialEvent();
                        return;
                    }

                // These four cases break instead of returning, so they reach base.WndProc just
                // like unlisted messages.
                case (int)HSUMessageEventofInterest.HSU_CONNECTIONCLEARED:
                    {
                        break;
                    }

                case (int)HSUMessageEventofInterest.HSU_CALLFAILED:
                    {
                      break;
                    }

                case (int)HSUMessageEventofInterest.HSU_CONFIGFAILED:
                    {
                      break;
                    }

                case (int)HSUMessageEventofInterest.HSU_ACTIVEDEVICECHANGED:
                    {
                      break;
                    }


                case (int)HSUMessageEventofInterest.HSU_OFFHOOK:
                    {
                        this.handleOffHookEvent();
                        return;
                    }
                case (int)HSUMessageEventofInterest.HSU_ONHOOK:
                    {
                        this.handleOnHookEvent();
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_ENABLE_LOGGING:
                    {
                        handleEnableLoggingEvent();
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_DISABLE_LOGGING:
                    {
                        handleDisableLoggingEvent();
                        return;

                    }

                case (int)HSUMessageEventofInterest.HSU_HOLDCALL:
                    {
                        handleHoldCallEvent(l_nCallID);
                        return;
                    }

                case (int)HSUMessageEventofInterest.HSU_RESUMECALL:
                    {
                        handleResumeCallEvent(l_nCallID);
                        return;
                    }
                case (int)HSUMessageEventofInterest.HSU_AOFFHOOK:
                    {
                        handleAcceptCallOnOffHookEvent(l_nCallID);
                        return;
                    }
            }

            // Cases that return above never reach this default processing.
            base.WndProc(ref f_hMessage);
        }

        //Private method definitions
        private void createInvisibleWindow(IntPtr f_hInstance)
        {
        }

        /// <summary>
        /// Connection, hook, redial and mute events pass call ID 0 and conference false to the
        /// listener.
        /// </summary>
        private void handleConnectedEvent()
        {
            m_boHSUConnected = true;
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_CONNECTED, m_nSoftphoneID, 0, false);
        }

        private void handleDisconnectedEvent()
        {
            m_boHSUConnected = false;
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_DISCONNECTED, m_nSoftphoneID, 0, false);
        }
        private void handleDisableLoggingEvent()
        {
        }

        private void handleEnableLoggingEvent()
        {
        }

        private void handleOnHookEvent()
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_ONHOOK, m_nSoftphoneID, 0, false);
        }

        private void handleOffHookEvent()
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_OFFHOOK, m_nSoftphoneID, 0, false);
        }

        private void handleRedialEvent()
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_REDIALCALL, m_nSoftphoneID, 0, false);
        }

        private void handleMuteEvent()
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_MUTECALL, m_nSoftphoneID, 0, false);
        }

        private void handleUnmuteEvent()
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_UNMUTECALL, m_nSoftphoneID, 0, false);
        }

        /// <summary>
        /// The only handler that passes the conference flag through; all the others send false.
        /// </summary>
        private void handleCallEndedEvent(int f_nCallID, bool f_boConfCall)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_CALLENDED, m_nSoftphoneID, f_nCallID, f_boConfCall);
        }

        /// <summary>
        /// HSU_REJECTED is reported to the listener as HSU_EVENT_ACCEPTFAILED.
        /// </summary>
        private void handleRejectedEvent(int f_nCallID)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_ACCEPTFAILED, m_nSoftphoneID, f_nCallID, false);
        }

        private void handleCallAcceptedEvent(int f_nCallID)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_ACCEPTED, m_nSoftphoneID, f_nCallID, false);
        }

        private void handleHoldCallEvent(int f_nCallID)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_HOLDCALL, m_nSoftphoneID, f_nCallID, false);
        }

        private void handleResumeCallEvent(int f_nCallID)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_RESUMECALL, m_nSoftphoneID, f_nCallID, false);
        }

        /// <summary>
        /// Reports HSU_AOFFHOOK with the call ID taken from LParam.
        /// </summary>
        private void handleAcceptCallOnOffHookEvent(int lCallID)
        {
            m_hEvtListener.handleEventsFromHSU(HSUEvents.HSU_EVENT_ACCEPTCALL_ON_OFFHOOK, m_nSoftphoneID, lCallID, false);
        }
    }


}

/*
 * Runs one hidden Windows form that links vendor softphones, which send XML over TCP through
 * CXMLListener, with the headset manager CHSManager and with a separate HSU process reached
 * through posted window messages. Listener callbacks queue each deserialized bundle and post
 * WM_SFSDK_XML_RECV. WndProc then drains the queue in processMessage on the form's thread, where
 * connection, call, headset and logging requests are dispatched and acknowledged. Call handling
 * shares the softphone list, the call list, the Idle/Ringing/Offhook state and the held call
 * count. informHeadsetOfEvent picks, per event, whether the headset manager or HSU is driven.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using PeltezaHeadset;
using PeltezaLogManager;
using PeltezaSFSDKCommonDefs.SDKDefines;
using TortaDex;

namespace RalleVex
{
    /// <summary>
    /// This class takes care of all functions required by the SDK
    /// </summary>
    public partial class CSDKCore : Form,  IXMLServerEventListener, IHSEventListener, IVSFEventListener
    {
        #region UNMANAGED FUNCTIONS
        /// <summary>
        /// Posts a windows message to the given window
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool PostMessage(IntPtr hWnd, UInt32 Msg, UInt32 wParam, int lParam);

        /// <summary>
        /// Suspends the current thread for the given milliseconds
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern void Sleep(UInt32 dwMilliseconds);
        #endregion UNMANAGED FUNCTIONS

        #region VARIABLE DECLARATIONS
        /// <summary>
        /// Headset connected events that arrived while no softphone was registered.
        /// handleHeadsetConnected appends to it, handleHeadsetDisconnected removes the matching
        /// entry, and populateConnEvts replays every entry and then empties the list once a
        /// softphone logs in or has its connection acknowledged.
        /// </summary>
        private List<PeltezaHeadset.CHeadsetInfo> m_hLstConnEvts;
        private bool m_boIsOffhookFromRedial;

        /// <summary>
        /// Creates the CSDKCore class instance
        /// </summary>
        private static CSDKCore ms_hActiveInstance = null;
        
        /// <summary>
        /// Keeps track of the softphone no issued next.
        /// Ensure that this will never go negative.
        /// </summary>
        private static int ms_nSoftphoneID;
        
        /// <summary>
        /// This will keep track of the headset connected
        /// </summary>
        private CHSManager m_hHSManager = null;

        /// <summary>
        /// Port number on which SDK connects
        /// </summary>
        private int m_nPortNumber = 0;
        
        /// <summary>
        /// Holds the WM_MESSAGE to notify that listener port is open
        /// </summary>
        private int m_nPortOpenedMsg = 0;

        /// <summary>
        /// To register for a windows message to let SDK know
        /// that it has to send ack for the vendor softphone's
        /// ReqEstablishConnection message.
        /// </summary>
        private int m_nVSFStartedMsg = 0;

        /// <summary>
        /// To register for a windows message to let SDK know
        /// that HSU started"
        /// </summary>
        private int m_nHSUStartedMsg = 0;

        /// <summary>
        /// To register for a windows message to let SDK know that HSU exited"
        /// </summary>
        private int m_nExitingHSUMsg = 0;

        /// <summary>
        /// Container to hold all client sockets
        /// </summary>
        private List<Socket> m_hlstClientSockets = null;

        /// <summary>
        /// Container to hold all vendor softphone information
        /// </summary>
        private List<CVSFInfo> m_hlstRegisteredSF = null;

        /// <summary>
        /// List of supported headsets for video mode and audio mode
        /// </summary>
        private List<string> m_hlstVIDSupportedHS;
        /// <summary>
        /// Audio mode device list read from the PDS file together with the VID list. The
        /// constructor hands it to the headset manager through setAudioModeSupportedDevices, but
        /// only when the VID list is non-null after the PDS read.
        /// </summary>
        private List<string> m_hlstAMSupportedHS;

        /// <summary>
        /// Contains the list of currently active call objects
        /// The SDK uses the call object to know the state of the call
        /// </summary>
        private List<CVSFCall> m_hlstCallObjects = null;

        /// <summary>
        /// Contains list of message objects that have been received from vendor
        /// softphone but has yet to processed
        /// </summary>
        static private List<CParsedMessageBundle> ms_hlstRecvdMessages = null;

        /// <summary>
        /// Null whenever logging is off, and writeToLog then returns without writing anything.
        /// enableLogging replaces it, disableLogging and freeAllResources dispose and null it, and
        /// the constructor also assigns the instance that exists at that moment to
        /// CXMLListener.m_hLogManager.
        /// </summary>
        private CLogManager m_hLogManager = null;

        /// <summary>
        /// Handle taken once in the constructor. xmlMsgDeserialized posts WM_SFSDK_XML_RECV to this
        /// stored value rather than reading this.Handle from inside the listener's callback.
        /// </summary>
        private IntPtr m_hwndSelfHandle;

        /// <summary>
        /// Call-level state of the SDK: EIdle, ERinging or EOffhook. Most code goes through
        /// getAppState and setAppState, while terminateVSFConnection, cleanUpSFConnection and
        /// CleanUpCallList read the field directly. manageAppState recomputes it from the remaining
        /// calls after a call goes away.
        /// </summary>
        private SDKCoreState m_eCoreState;

        /// <summary>
        /// Will be true, if application is mute
        /// </summary>
        private bool m_boAppMuteState;

        /// <summary>
        /// Will be set to true, if an outgoing call is ringing
        /// </summary>
        private bool m_boOutCallRinging;

        /// <summary>
        /// Gives the ID of the outgoing call that is ringing
        /// </summary>
        private string m_hStrOutgoingCallID;

        /// <summary>
        /// Gives the number of calls on hold
        /// </summary>
        private int m_nHeldCallCount;

        /// <summary>
        /// Gives the last Held call ID
        /// </summary>
        private string m_hStrLastHeldCallId;

        /// <summary>
        /// Keeps track of the reponse ID
        /// </summary>
        private uint m_nResponseID;

        /// <summary>
        /// Keeps track of softphone ID that is sending redial last user response
        /// </summary>
        private string m_hStrRedialSFID;

        /// <summary>
        /// Keeps track of softphone ID that is sending off hook response
        /// </summary>
        private string m_hStrOffHookSFID;

        /// <summary>
        /// True if last user is being redialed
        /// </summary>
        private bool m_boRedial;

        /// <summary>
        /// Holds the window handle of the HeadSet SoftphoneUSB(HSU)
        /// </summary>
        private IntPtr m_hHSUListener;

        /// <summary>
        /// Set, when Headset softphone usb is connecting
        /// </summary>
        private bool m_boConnectingToHSU;

        /// <summary>
        /// Set, when Headset softphone USB is Connected
        /// </summary>
        private bool m_boConnectedToHSU;

        /// <summary>
        /// Set according to the log setting available in the Headset Settings (HeadSetSettings.txt)
        /// </summary>
        private bool m_boLogSetting;

        /// <summary>
        /// Starts true during construction and turns false only when HSU is installed but
        /// isSDKSupportedByHSU reports that it does not support SDK mode.
        /// </summary>
        private bool m_boHSUSupported;

        /// <summary>
        /// This string holds the most recently called user name with respect to a SF
        /// </summary>
        private string m_hStrLastCalledUser;

        /// <summary>
        /// Headset passed by WndProc to handleHeadsetConnected for message 1334 and to
        /// handleHeadsetDisconnected for message 1335. Nothing in the message parameters is used
        /// for these two cases.
        /// </summary>
        private CHeadsetInfo m_hConnectedHeadset;

        /// <summary>
        /// Set by handleHeadsetConnected and cleared by handleHeadsetDisconnected. When true,
        /// processMessage replays the queued headset events right after it has sent the
        /// acknowledgement for a ReqEstablishConnection.
        /// </summary>
        private bool m_boHeadsetConnected;

        /// <summary>
        /// Null until a login arrives from the one softphone matched by name in processMessage. It
        /// then holds the fixed prefix from m_hStrSPWindowTitle, a dash and the logged-in account.
        /// </summary>
        private string m_hStrWindowTitle;

        /// <summary>
        /// Fixed prefix assigned in the constructor and used only when building m_hStrWindowTitle.
        /// </summary>
        private string m_hStrSPWindowTitle;

        /// <summary>
        /// Designer container created by InitializeComponent and disposed at the end of
        /// doClassCleanUp.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion VARIABLE DECLARATIONS

        #region SINGLETON PATTERN
        /// <summary>
        /// Private operator to ensure that the creation of CSDKCore
        /// is always done in GetInstance method
        /// </summary>
        private CSDKCore(int f_nPortNumber)
        {
            // Every path that reaches the end of the try block sets this to true first, so the
            // finally block calls base.Dispose only when an exception escapes before one of those
            // assignments.
            bool boDispose = false;

            try
            {
                // Reading Handle right after InitializeComponent forces the window to be created,
                // so the form can receive posted messages even though it is never shown.
                InitializeComponent();

                //Get the window handle of this instance and keep it for use when required
                m_hwndSelfHandle = this.Handle;

                // Create the list to hold received messages
                ms_hlstRecvdMessages = new List<CParsedMessageBundle>();

                //Delete the file, which contains all the Softphone info for SDKUtil, if already exists.

                String hStrFileName = CSDKCoreAuxFuncns.getVSFInfoFileName();

                // Any softphone info file already on disk is deleted at start-up, so entries
                // written before this start-up are not kept.
                if (System.IO.File.Exists(hStrFileName))
                {
                    System.IO.File.Delete(hStrFileName);
                }

                // Initialise the out call ringing state
                m_boOutCallRinging = false;
                // No outgoing call is tracked yet. ReqOutgoingCall sets both fields, and the
                // ended, rejected, accepted and failed events clear them when their call ID equals
                // m_hStrOutgoingCallID.
                m_hStrOutgoingCallID = String.Empty;

                // Initialise the log setting flag
                m_boLogSetting = false;

                // Create the list of supported headset VIDs and audio mode
                m_hlstVIDSupportedHS = new List<string>();
                // Both lists start empty and are then passed by ref to getAllDataFromPDSFile,
                // which can fill them or replace them. The same call supplies the port number and
                // the log setting.
                m_hlstAMSupportedHS = new List<string>();
                 
                /// Read the PDS for last used port and log settings
                CSDKCoreAuxFuncns.getAllDataFromPDSFile(ref m_nPortNumber, ref m_boLogSetting, ref m_hlstVIDSupportedHS, ref m_hlstAMSupportedHS);

                /// Enable logging if PDS has it set for enable logging
                if (true == m_boLogSetting)
                {
                    // Logging is switched on before the first writeToLog call, so the start-up
                    // messages below reach the log when the PDS turns logging on. When it does
                    // not, they are dropped because m_hLogManager stays null.
                    this.enableLogging();
                }

                /// Start logging the interesting events
                this.writeToLog("Starting SDK");
                this.writeToLog("Initialising variables");

                /// Initialising the Redial boolean to false
                m_boRedial = false;

                /// Create the list now to hold the client sockets
                m_hlstClientSockets = new List<Socket>();

                /// Create the list now to hold registered vendor softphone info
                m_hlstRegisteredSF = new List<CVSFInfo>();

                /// Create the list NOW to hold active calls
                m_hlstCallObjects = new List<CVSFCall>();

                ///Initialise the app state
                m_eCoreState = SDKCoreState.EIdle;

                /// Initialise the connection state to HSU
                m_boConnectingToHSU = false;
                // HSU counts as neither connecting nor connected, so informHeadsetOfEvent routes
                // events to the headset manager until WndProc sees the HSU started message.
                m_boConnectedToHSU = false;

                /// Initialise the headset connected state
                m_boHeadsetConnected = false;
                m_hStrWindowTitle = null;
                
                // Message IDs are registered before the listener is created below, so
                // m_nPortOpenedMsg already holds its value whenever informTCPPortOpened runs.
                this.writeToLog("Registering messages");

                /// Register the important windows messages
                this.registerMessages();

                /// Initialising the softphone client ID
                ms_nSoftphoneID = 1;
                m_hStrSPWindowTitle = "IBM Sametime Connect";
                                
                /// Start listening for incoming connection requests
                this.writeToLog("Start listener");
                // Creates or fetches the TCP listener for the port read from the PDS file, with
                // this form as its event listener, so the IXMLServerEventListener callbacks can
                // start arriving from here on.
                CXMLListener hXMLListener = CXMLListener.getInstance(this, m_nPortNumber);
                // The listener gets the log manager that exists right now, which is null when
                // logging was off at start-up.
                CXMLListener.m_hLogManager = this.m_hLogManager;

                /// Initialise the Headset manager here
                this.writeToLog("Initialising HS Manager");
                // The headset manager also gets this form as its listener, which is how usbReports
                // and the other headset callbacks reach this class.
                m_hHSManager = CHSManager.getInstance(this);

                if(null != m_hHSManager)
                {
                    // The VID list can be null after the PDS read. In that case neither the VID
                    // list nor the audio mode list is handed over and the usage page check is not
                    // enabled here.
                    if (null != m_hlstVIDSupportedHS)
                    {
                        m_hHSManager.setSupportedHSVID(m_hlstVIDSupportedHS);

                        // Enable the need for USB usage page check in mute function and while endcall.
                        m_hHSManager.enableCheckForUSBUsagePages();
                        m_hHSManager.setAudioModeSupportedDevices(m_hlstAMSupportedHS);
                    }
                }

                m_hLstConnEvts = new List<CHeadsetInfo>();

                m_boIsOffhookFromRedial = false;
                // Read the Headset device list.
                initializeHSSettings();

                // Mute, held count and response counter all start from zero. getNextResponseID
                // increments before use, so the first response ID it hands out is "1".
                m_boAppMuteState = false;
                m_nHeldCallCount = 0;
                m_nResponseID = 0;

                //Check if the HSU installed and see if it supports
                // SDK mode

                m_boHSUSupported = true;
                // Dont modify structure of code below
                if (false == CSDKCoreAuxFuncns.isHeadSetupInstalled())
                {
                    // Without HSU installed the constructor ends here, with m_boHSUSupported still
                    // true and no message shown.
                    boDispose = true;
                    goto FUNC_END;
                }
                
                // HSU present and supporting SDK mode takes the same early exit, again leaving
                // m_boHSUSupported true.
                if (true == CSDKCoreAuxFuncns.isSDKSupportedByHSU())
                {
                    boDispose = true;
                    goto FUNC_END;
                }

                // Reached only when HSU is installed but does not support SDK mode. The flag is
                // cleared and the user is shown a message, yet construction still completes and
                // the instance is returned.
                m_boHSUSupported = false;
                CSDKCoreAuxFuncns.showHSUNotSupportedMsg();
                boDispose = true;
                // Dont modify structure of code above
            }
            finally
            {
                if (false == boDispose)
                {
                    base.Dispose(true);
                }
            }
            // The gotos above leave the try block, so the finally block has already run by the
            // time control reaches this label.
            FUNC_END:

             return;
        }

        /// <summary>
        /// Does class clean up. Only handles class
        /// level variables.
        /// Typically invoked by the Dispose method
        /// </summary>
        private void doClassCleanUp()
        {
            // freeAllResources sets m_hlstCallObjects to null when it gets that far, so the block
            // below only has work left when that method stopped early on an exception.
            freeAllResources("Shutting down core");

            if(null != m_hlstCallObjects)
            {
                IDisposable hDisposable = m_hlstCallObjects as IDisposable;
                if (null != hDisposable)
                {
                    hDisposable.Dispose();
                }

                m_hlstCallObjects = null;
            }

            // The designer container is released last, after sockets, lists and the headset
            // manager.
            if (components != null)
            {
                (components as System.IDisposable).Dispose();
            }
        }

        /// <summary>
        /// Frees memory
        /// </summary>
        public void freeAllResources(String f_hStrReason)
        {
            // Tears down in a fixed order: queued headset events, the TCP listener, pending
            // received messages, client sockets, registered softphones, call objects, the headset
            // manager and, last, the log manager. f_hStrReason goes to every still-connected
            // client socket before that socket closes.
            Socket hClientSock = null;
            Socket hRegSock = null;
            CVSFInfo hRegSF = null;
            Byte[] hClientBytes = null;
            CParsedMessageBundle hMessage = null;
            CXMLListener hXMLListener = null;
            IDisposable hDisposable = null;

            this.writeToLog("Free SDK resources");

            try
            {
                /// clear the connnection events list.
                if (null != m_hLstConnEvts)
                {
                    // Queued headset events are dropped, so populateConnEvts has nothing left to
                    // replay.
                    m_hLstConnEvts.Clear();
                    hDisposable = m_hLstConnEvts as IDisposable;
                    if (null != hDisposable)
                    {
                        hDisposable.Dispose();
                    }
                }

                // getInstance without a port returns the existing listener or null. The listener
                // is stopped before any of the lists below is emptied.
                hXMLListener = CXMLListener.getInstance();

                if (null != hXMLListener)
                {
                    this.writeToLog("Stop listener");
                    hXMLListener.stopListener();
                }

                if (null != ms_hlstRecvdMessages)
                {
                    this.writeToLog("Empty received messages list");

                    // Each bundle is removed from the list before it is disposed, so every pass
                    // shrinks the list by one and the loop ends when it is empty. A null entry is
                    // removed without a Dispose call.
                    while (ms_hlstRecvdMessages.Count > 0)
                    {
                        hMessage = ms_hlstRecvdMessages[0];
                        ms_hlstRecvdMessages.Remove(hMessage);
                        if (null != hMessage)
                        {
                            hMessage.Dispose();
                        }
                        hMessage = null;
                    }

                    this.writeToLog("Delete message list");
                    hDisposable = ms_hlstRecvdMessages as IDisposable;
                    if (null != hDisposable)
                    {
                        hDisposable.Dispose();
                    }
                    // Null marks the queue as gone. xmlMsgDeserialized checks for null and drops
                    // any bundle that arrives after this point.
                    ms_hlstRecvdMessages = null;
                }

                if (null != m_hlstClientSockets)
                {
                    this.writeToLog("Close open sockets");

                    // Same drain pattern as above. For each socket still connected, a
                    // listener-closed event carrying f_hStrReason is built and sent before Close.
                    // A failure on one socket is logged and the loop moves on to the next socket.
                    while (m_hlstClientSockets.Count > 0)
                    {
                        hClientSock = m_hlstClientSockets[0];
                        m_hlstClientSockets.Remove(hClientSock);
                        
                        try
                        {
                            if (true == hClientSock.Connected)
                            {
                                hClientBytes = CSDKCoreAuxFuncns.sendListenerClosedEvent(hClientSock, f_hStrReason);
                                
                                if (null != hClientBytes)
                                {
                                    hClientSock.Send(hClientBytes);
                                }
                            }
                            hClientSock.Close();
                        }
                        catch (Exception eClient)
                        {
                            writeToLog(eClient.Message);
                        }
                    }

                    this.writeToLog("Delete socket list");
                    hDisposable = m_hlstClientSockets as IDisposable;
                    if (null != hDisposable)
                    {
                        hDisposable.Dispose();
                    }
                    // With the list null, clientSocketConnected and recvdDataFromClient return
                    // early for any later callback.
                    m_hlstClientSockets = null;
                }

                if (null != m_hlstRegisteredSF)
                {
                    this.writeToLog("Empty registered softphone list");

                    // Each softphone's socket is closed only if it still reports Connected. The
                    // entry is then removed by index and its info object disposed.
                    while (m_hlstRegisteredSF.Count > 0)
                    {
                        hRegSF = m_hlstRegisteredSF[0];
                        hRegSock = hRegSF.getClientSocket();

                        if(true == hRegSock.Connected)
                        {
                            hRegSock.Close();
                        }

                        m_hlstRegisteredSF.RemoveAt(0);
                        hRegSF.Dispose();
                        hRegSF = null;
                    }

                    this.writeToLog("Delete registered softphone list");
                    hDisposable = m_hlstRegisteredSF as IDisposable;
                    if (null != hDisposable)
                    {
                        hDisposable.Dispose();
                    }
                    m_hlstRegisteredSF = null;
                }

                if (null != m_hlstCallObjects)
                {
                    this.writeToLog("Empty call object list");

                    // Call objects are taken off the front and disposed one by one, and null
                    // entries are removed without a Dispose call.
                    while (m_hlstCallObjects.Count > 0)
                    {
                        CVSFCall hCall = m_hlstCallObjects[0];
                        m_hlstCallObjects.RemoveAt(0);
                        if (null != hCall)
                        {
                            hCall.Dispose();
                        }
                    }

                    this.writeToLog("Delete call object list");
                    hDisposable = m_hlstCallObjects as IDisposable;
                    if (null != hDisposable)
                    {
                        hDisposable.Dispose();
                    }
                    m_hlstCallObjects = null;
                }

                // The headset manager frees its own resources and the reference is cleared. From
                // then on informHeadsetOfEvent returns false, because it needs a non-null headset
                // manager.
                if (null != m_hHSManager)
                {
                    this.writeToLog("Free HS Manager resources");
                    m_hHSManager.freeAllResources();
                    m_hHSManager = null;
                }
            }
            catch (Exception eFree)
            {
                // An exception at any step above skips the remaining steps of the try block, but
                // control still reaches the log manager disposal below.
                writeToLog(eFree.Message);
            }

            this.writeToLog("Completed freeing SDK resources");

            ///Free the resources used by log manager
            if (null != m_hLogManager)
            {
                // The log manager goes last so every step above can still write to it. After this,
                // writeToLog returns without doing anything.
                m_hLogManager.Dispose();
                m_hLogManager = null;
            }
        }

        /// <summary>
        /// By default the constructor is public
        /// in Windows Forms. By making it private
        /// we ensure that we have control over how
        /// instances are created and finally freed.
        /// It also ensures no external classes can
        /// create instance
        /// </summary>
        static public CSDKCore getInstance(Int32 f_nPortNumber)
        {

            ///Check if request to make new or retrieve existing instance
            if (null == ms_hActiveInstance)
            {
                // The port is used only on this first call. Later calls return the same instance
                // whatever port they pass, and the static field means one instance serves the
                // whole process.
                ms_hActiveInstance = new CSDKCore(f_nPortNumber);
            }

            return ms_hActiveInstance;
        }

        #endregion SINGLETON PATTERN

        #region IHSEventListener
        /// <summary>
        /// Answers true to the headset manager whatever the state of the sockets or softphones.
        /// </summary>
        public virtual bool isConnectedToSDK()
        {
            return true;
        }

        /// <summary>
        /// This event is raised when USB report data comes either from headset or TXV
        /// </summary>
        public virtual void usbReports(PelteZaHSDefines.USBReportType f_eReportType, ushort f_usUsageReport, ushort f_usUsageValue, bool f_boValueSetOrUnset)
        {
            string hStrUsbReport = null;
            hStrUsbReport = String.Empty;

            // Only IN and OUT reports are logged; any other report type leaves the string empty
            // and nothing is written. Example: an IN report with usage 0x1A, value 0x01 and the
            // flag set logs "IN Report: 1A Value: 01 SET".
            if (PelteZaHSDefines.USBReportType.EUSBREP_IN == f_eReportType)
            {
                hStrUsbReport = String.Format("IN Report: {0:X2} Value: {1:X2}", f_usUsageReport, f_usUsageValue);
            }
            else if (PelteZaHSDefines.USBReportType.EUSBREP_OUT == f_eReportType)
            {
                hStrUsbReport = String.Format("OUT Report: {0:X2} Value: {1:X2}", f_usUsageReport, f_usUsageValue);
            }

            if (!String.IsNullOrEmpty(hStrUsbReport))
            {
                if (true == f_boValueSetOrUnset)
                {
                    hStrUsbReport = hStrUsbReport + " SET";
                }
                else
                {
                    hStrUsbReport = hStrUsbReport + " UNSET";
                }
                this.writeToLog(hStrUsbReport);
            }
        }

        /// <summary>
        /// This event notifies the product mode information
        /// </summary>
        public virtual void productInformation(string f_hStrModelName, string f_hStrDeviceName, bool f_boIsAbsoluteDevice, bool f_boIsFFFFUsagePage, string f_hStrDevicePath, string f_hStrVID, string f_hStrPID)
        {
        
        }

        /// <summary>
        /// This event provides the information of the connected headset state
        /// </summary>
        public virtual void informationOfHSState(int f_nHeadsetState)
        {
        }
        #endregion IHSEventListener

        #region IXMLServerEventListener
        /// <summary>
        /// Provides notification for the TCP port on which the server started listening
        /// for incoming connection requests
        /// </summary>
        public virtual void informTCPPortOpened()
        {
            this.writeToLog("Inform all classes TCP port opened");

            IntPtr hPtr = this.Handle;
            // 0xFFFF is the Win32 broadcast handle, so every top-level window receives
            // m_nPortOpenedMsg. wParam carries this form's window handle so receivers can reply,
            // and lParam carries the current port number. WndProc also calls this when a vendor
            // softphone announces that it started.
            PostMessage(new IntPtr(0xFFFF), (UInt32)m_nPortOpenedMsg, (UInt32)hPtr.ToInt64(), m_nPortNumber);
        }

        /// <summary>
        /// Provides notification whn the port is modified by the application
        /// </summary>
        public virtual void informTCPPortModified(int f_nPortNo)
        {
            // The new port is kept in memory and written to the PDS file, which the constructor
            // reads on the next start-up to choose the listening port.
            m_nPortNumber = f_nPortNo;
            CSDKCoreAuxFuncns.modifyPortNumberInPDS(m_nPortNumber);
            
        }

        /// <summary>
        /// Provides notification when a new client socket  connection is received
        /// </summary>
        public virtual void clientSocketConnected(Socket f_hClientSocket)
        {
            byte[] hAckBytes = null;
            Exception eConnected = null;

            this.writeToLog("Client socket connected to listener");

            // A null socket, or a socket list already freed by freeAllResources, makes the
            // callback return without any change.
            if (null == f_hClientSocket)
            {
                writeToLog("Client socket is invalid");
                
                return;
            }

            if (null == m_hlstClientSockets)
            {
                writeToLog("Client socket list is not available");

                return;
            }

            this.writeToLog("Check if client socket has been added");
            
            // First check whether a client is already added.
            int nPos = m_hlstClientSockets.IndexOf(f_hClientSocket);
            
            // IndexOf compares socket references, so a socket reported a second time is only
            // logged and is neither added nor greeted again.
            if (nPos < 0)
            {
                writeToLog("Adding client socket: " + f_hClientSocket.Handle.ToInt32());
                
                m_hlstClientSockets.Add(f_hClientSocket);
                String hVersion = String.Empty;
                this.writeToLog("Send connected message");
                // sendConnectedMessage builds the greeting bytes for this socket and fills
                // hVersion, which is logged after the send attempt whether or not the send worked.
                hAckBytes = CSDKCoreAuxFuncns.sendConnectedMessage(f_hClientSocket, ref hVersion);
                
                try
                {
                    // A failed Send is logged, but the socket stays in m_hlstClientSockets.
                    if (null != f_hClientSocket && true == f_hClientSocket.Connected && null != hAckBytes)
                    {
                        f_hClientSocket.Send(hAckBytes);
                    }
                }
                catch(Exception eAckFailed)
                {
                    eConnected = eAckFailed;
                    writeToLog(eConnected.Message);
                }

                if (null != hAckBytes)
                {
                    hAckBytes = null;
                }

                this.writeToLog(hVersion);
            }
            else
            {
                // This should ideally never happen
                this.writeToLog("Client socket " + f_hClientSocket.Handle.ToInt32() + " already added");
            }
        }

        /// <summary>
        /// Provides notification when data is received from a client.
        /// The client is identified from the socket which was used to receive the 
        /// data
        /// </summary>
        public virtual void recvdDataFromClient(Socket f_hClientSocket, string f_hStrData)
        {
            CParsedMessageBundle hReceivedMessage = null;

            this.writeToLog("Received data from client");
            // Returns early only when the data is empty and the socket is null together; empty
            // data from a non-null socket goes on to the checks below.
            if ((true == String.IsNullOrEmpty(f_hStrData)) && (null == f_hClientSocket))
            {
                this.writeToLog("No data received");
                
                return;
            }

            if (null == m_hlstClientSockets)
            {
                this.writeToLog("Client socket list is not available");
                
                return;
            }
            
            writeToLog("Check if valid client socket");
            // First check whether a client is already added.
            int nPos = m_hlstClientSockets.IndexOf(f_hClientSocket);

            // Data from a socket that clientSocketConnected never added is ignored.
            if (0 > nPos)
            {
                writeToLog("Client socket not valid");
                return;
            }

            // Only the raw XML text is stored in this bundle. Parsed bundles enter the processing
            // queue through xmlMsgDeserialized.
            hReceivedMessage = new CParsedMessageBundle();

            // Since the message has not been deserialized, just populate the XML
            hReceivedMessage.m_hXMLMessage = f_hStrData;

            writeToLog("Processing received data");
            
        }

        /// <summary>
        /// This function is invoked by CXMLListener when xml data received is
        /// successfully deserialized
        /// </summary>
        public virtual void xmlMsgDeserialized(ref CParsedMessageBundle f_hMsgBundle)
        {
            // Called by CXMLListener. The bundle is appended under a lock on the list object
            // itself, the same object processMessage locks when removing. Once freeAllResources
            // has set the list to null, the bundle is dropped.
            if (null != ms_hlstRecvdMessages)
            {
                this.writeToLog("Message deserialized");
                
                System.Threading.Monitor.Enter(ms_hlstRecvdMessages);
                ms_hlstRecvdMessages.Add(f_hMsgBundle);
                System.Threading.Monitor.Exit(ms_hlstRecvdMessages);
                // PostMessage returns at once and WndProc calls processMessage on the form's
                // thread. Several bundles can be queued before one posted message is handled, and
                // processMessage drains the whole list each time, so a later posted message can
                // find the list empty.
                PostMessage(m_hwndSelfHandle, (uint)IxbeDor.CWinMsgDef.WM_SFSDK_XML_RECV, 0, 0);
            }
        }

        /// <summary>
        /// This function is invoked when client socket connection is terminated
        /// by the client
        /// </summary>
        public virtual void socketConnecnTerminated(Socket f_hClientSocket)
        {
            IxbeDor.ReturnCode nRet = IxbeDor.ReturnCode.SUCCESS;
            TextWriter tw = null;
            String hStrSoftphoneID = null;
            Exception e;
            string hExLogFileName = null;

            /// validate message bundle and client socket
            if (null == f_hClientSocket)
            {
                // Sockets that map to no registered softphone are ignored.
                return;
            }

            /// Get the soft phone ID for this client socket
            hStrSoftphoneID = CSDKCoreAuxFuncns.getSoftphoneID(f_hClientSocket, m_hlstRegisteredSF);
            if (String.IsNullOrEmpty(hStrSoftphoneID))
            {
                return;
            }

            try
            {
                // terminateVSFConnection is called with no bundle, so it takes the softphone ID
                // from its second argument. It can end the application through Application.Exit
                // when this was the last registered softphone.
                hExLogFileName = CSDKCoreAuxFuncns.getExceptionLogFileName();

                // Terminate the client connection
                terminateVSFConnection(null, hStrSoftphoneID, ref nRet);
            }
            catch (Exception eAck)
            {
                // Errors go to the exception log file, appended as a date and time line, the
                // message and a separator line, not to the regular log.
                e = eAck;
                DateTime hCurrentDT = DateTime.Now;

                tw = new StreamWriter(hExLogFileName, true);
                tw.WriteLine("Exception at " + hCurrentDT.ToShortDateString() + " " + hCurrentDT.ToLongTimeString());
                tw.WriteLine(e.Message);
                tw.WriteLine("================================================================");
                tw.Close();
            }

            return;
        }
        #endregion IXMLServerEventListener

        #region CLASS SPECIFIC FUNCTIONS
        protected override void WndProc(ref Message f_hMessage)
        {
            TextWriter tw = null;
            Exception e;
            String hExLogFileName = null;
            
            try
            {
                // The exception log path is looked up on every message, so the catch block below
                // has a file to append to.
                hExLogFileName = CSDKCoreAuxFuncns.getExceptionLogFileName();
                
                int nMessage = (int)f_hMessage.Msg;

                // WM_SFSDK_XML_RECV and the fixed numbers 1334 and 1335 are switch cases. The
                // registered message IDs are only known at run time, and C# case labels must be
                // constants, so those IDs are compared in the default branch.
                switch (nMessage)
                {
                    case IxbeDor.CWinMsgDef.WM_SFSDK_XML_RECV:
                        processMessage();
                        break;

                    case 1334:
                        // Both headset cases pass m_hConnectedHeadset rather than anything carried
                        // in the message parameters.
                        handleHeadsetConnected(m_hConnectedHeadset);
                        break;

                    case 1335:
                        handleHeadsetDisconnected(m_hConnectedHeadset);
                        break;

                    default:
                        if (m_nVSFStartedMsg == f_hMessage.Msg)
                        {
                            this.writeToLog("Received vendor softphone started message");
                            // A vendor softphone that just started gets the port broadcast again
                            // through informTCPPortOpened, so it can find the listener.
                            this.informTCPPortOpened();
                        }
                        else if (m_nHSUStartedMsg == f_hMessage.Msg)
                        {
                            this.writeToLog("Received HSU started message");

                            // wParam of the HSU started message carries the HSU listener window
                            // handle. actAsHSUIsStarted stores it and replies to it.
                            Int64 nHSUListenerHandle = f_hMessage.WParam.ToInt64();

                            actAsHSUIsStarted(nHSUListenerHandle);
                        }
                        else if (m_nExitingHSUMsg == f_hMessage.Msg)
                        {
                            this.writeToLog("Received HSU exited message");
                            actAsHSUExiting();
                        }
                        break;
                }

                // Each message, handled above or not, is passed on to the base form, unless a
                // handler above threw.
                base.WndProc(ref f_hMessage);
            }
            catch (Exception e_indire)
            {
                e = e_indire;
                DateTime hCurrentDT = DateTime.Now;

                // Same file format as in socketConnecnTerminated: a time stamp, the message and a
                // separator line, appended to the file.
                tw = new StreamWriter(hExLogFileName, true);
                tw.WriteLine("Exception at " + hCurrentDT.ToShortDateString() + " " + hCurrentDT.ToLongTimeString());
                tw.WriteLine(e.Message);
                tw.WriteLine("================================================================");
                tw.Close();
            }

            return;
        }
        
        /// <summary>
        /// Writes text to the log.
        /// </summary>
        /// <param name="f_hStrMessage"> text data to be added to the log</param>
        private void writeToLog(String f_hStrMessage)
        {
            ///Check log state
            if (null == m_hLogManager)
            {
                // When logging is off, m_hLogManager is null and the call does nothing. Empty or
                // null text is also skipped, and every entry is written at the EINFO level.
                return;
            }

            if (false == String.IsNullOrEmpty(f_hStrMessage))
            {
                m_hLogManager.writeLog(PeltezaLogManager.LogTypes.EINFO, f_hStrMessage);
            }
        }

        /// <summary>
        /// This function checks updates the soft phone ID for next use
        /// </summary>
        /// <returns>Soft phone ID for new vendor soft phone</returns>
        private Int32 getNewSoftphoneID()
        {
            // Post-increment hands out the current value and then advances the counter. Starting
            // from 1, the first connection gets 1 and the next gets 2. rollbackSoftphoneID steps
            // it back when registration fails, so the same number is offered again.
            int nSoftphoneID = ms_nSoftphoneID++;    // First increment is also accounted
            return nSoftphoneID;
        }

        /// <summary>
        /// This rolls back the next available soft phone ID
        /// </summary>
        private void rollbackSoftphoneID()
        {
            // rollback the soft phone ID
            ms_nSoftphoneID--;
        }

        /// <summary>
        /// Processes the received message
        /// </summary>
        private void processMessage()
        {
            // Drains ms_hlstRecvdMessages one bundle at a time in arrival order. Each bundle is
            // checked against the registered softphones, handled by message type, and answered
            // with an ack unless its branch turned boSendAck off, then disposed. Each ack uses
            // ackRetCode and hStrSFID as they stand after the branch ran.
            CParsedMessageBundle hMsgBundle = null;
            CVSFInfo hClient = null;
            String hStrResponse = null;
            String hStrSFID = null;
            CVSFInfo hVSFInfo = null;
            Byte[] ackBytes;
            bool boSendAck = false;
            Socket hClientSocket = null;

            /// To force returning to Outhook only when Call is active and
            /// NOT when SendDTMF is issued
            bool boOutOfHook = false;

            IxbeDor.ReturnCode ackRetCode = IxbeDor.ReturnCode.SUCCESS;

            Exception eProcessMsg;

            bool boActionVendorAudio = false;
            bool boOnHookStatus = false;


            this.writeToLog("Process message - start");

            ackRetCode = IxbeDor.ReturnCode.SUCCESS;

            bool boIsConnect = false;
            boOutOfHook = false;
            boSendAck = false;

            bool boIsSDKConnectionMsg = false;
            List<int> nCallsToRemove = new List<int>();

            BravaRio.CReqEstablishConnection hReqEstablishCon = null;

            /// Ascertain the message category
            /// Take for exectution only those messages that are related
            /// to SDK connection. For other messages first check if the
            /// vendor's soft phone is registered to SDK
            while (ms_hlstRecvdMessages.Count > 0)
            {
                // Every bundle starts out needing an ack. Only ReqTerminateConnection, RespOffHook
                // and RespRedialLastUser turn it off.
                boSendAck = true;

                // Get the received message bundle
                hMsgBundle = ms_hlstRecvdMessages[0];

                // Removal happens under the same lock xmlMsgDeserialized takes when appending.
                lock (ms_hlstRecvdMessages)
                {
                    ms_hlstRecvdMessages.RemoveAt(0);
                }
 
                // Finds the registered softphone named by the message. A null result for anything
                // other than ReqEstablishConnection skips the bundle without an ack, which is why
                // hClient is non-null in the headset branches below.
                hClient = CSDKCoreAuxFuncns.getSoftphoneFromID(hMsgBundle.m_hMessageObject.getSoftphoneID(), m_hlstRegisteredSF);
                if ((null == hClient) && (String.Compare("ReqEstablishConnection", hMsgBundle.m_hStrMessageName) != 0))
                {
                    continue;
                }

                // A registered softphone's requests are accepted only on the connection it registered with
                if ((null != hClient) &&
                    (String.Compare("ReqEstablishConnection", hMsgBundle.m_hStrMessageName) != 0) &&
                    (hClient.getClientSocket() != hMsgBundle.m_hClientSocket))
                {
                    // Like the unregistered case above, this skip sends no ack and does not reach
                    // the shared ack step.
                    writeToLog("Message " + hMsgBundle.m_hStrMessageName + " not from the connection of SF " + hMsgBundle.m_hMessageObject.getSoftphoneID());
                    continue;
                }

                writeToLog("Received message: " + hMsgBundle.m_hStrMessageName + ", Socket: " + hMsgBundle.m_hClientSocket.Handle.ToInt32());

                // Message types with no case here fall through with boSendAck still true, so they
                // are acknowledged with no other action.
                switch (hMsgBundle.m_eMessageType)
                {
                    #region CONNECTION MSGS
                    case XmlDefines.XMLMessageType.ECLIENTCONTROL:
                        writeToLog("Connection message - start");

                        boIsSDKConnectionMsg = true;
                        hVSFInfo = null;

                        if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqEstablishConnection"))
                        {
                            writeToLog("Request to connect");

                            // A fresh ID is taken from the static counter before registration is
                            // tried. If that ID is already registered, the old registration is
                            // cleaned up first.
                            Int32 nSoftphoneIDReceived = getNewSoftphoneID();
                            hStrSFID = nSoftphoneIDReceived.ToString();
                            hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);
                            
                            // cleanUpSFConnection ends or rejects that softphone's calls and
                            // removes it from the list, without the Application.Exit step of
                            // terminateVSFConnection, so the new registration can take the ID.
                            if (null != hVSFInfo)
                            {
                                IxbeDor.ReturnCode nRetStatus = IxbeDor.ReturnCode.SUCCESS;
                                
                                // Perform cleanup if sdk already registered with this SF id
                                cleanUpSFConnection(null, hStrSFID, ref nRetStatus);
                            }

                            // addSoftphoneToList registers the softphone under the new ID and can
                            // set ackRetCode. False means it could not be added; that is
                            // acknowledged as ECLIENT_ID_FULL and the ID is handed back with
                            // rollbackSoftphoneID.
                            boIsConnect = CSDKCoreAuxFuncns.addSoftphoneToList(hMsgBundle, ref ackRetCode, nSoftphoneIDReceived, m_hlstRegisteredSF, this);
                            hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);

                            // boOnHookStatus true with boActionVendorAudio false makes the shared
                            // step after these branches post EHSU_VSF_CONNECTED to HSU for the
                            // newly registered softphone, when it was found.
                            boSendAck = true;
                            boActionVendorAudio = false;
                            boOnHookStatus = true;
                            if (false == boIsConnect)
                            {
                                hReqEstablishCon = 
                                    hMsgBundle.m_hMessageObject as BravaRio.CReqEstablishConnection;
                                
                                ackRetCode = IxbeDor.ReturnCode.ECLIENT_ID_FULL;
                                this.rollbackSoftphoneID();
                            }
                            else
                            {
                                hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(nSoftphoneIDReceived.ToString(), m_hlstRegisteredSF);
                            }
                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqTerminateConnection"))
                        {
                            /// Web applications may send back to back "ReqTerminateConnection"
                            /// and "DeInit" requests. Hence we need to process both requests, if we get.
                            /// sending the Ack and the performing compelte clean up will make us
                            /// loose care of the DeInit Request. hence improved the workflow of 
                            /// "ReqTerminateConnection".
                            writeToLog("Request to terminate connection");

                            // Both status flags are false, so nothing is sent to HSU after the
                            // branch. setActiveHSToIdle releases the active headset before
                            // terminateVSFConnection ends this softphone's calls and removes it,
                            // and no ack is sent.
                            boOutOfHook = true;
                            boActionVendorAudio = false;
                            boOnHookStatus = false;
                            boIsConnect = false;
                            boSendAck = false;
                            setActiveHSToIdle();
                            boIsConnect = terminateVSFConnection(hMsgBundle, String.Empty, ref ackRetCode);

                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqSFLoggedIn"))
                        {
                            writeToLog("Request for SF logged in");
                            
                            // boActionVendorAudio true makes the shared step after the branches
                            // send the login state to HSU.
                            boActionVendorAudio = true;
                            
                            BravaRio.CReqSFLoggedIn hReqSFLoggedIn = hMsgBundle.m_hMessageObject as BravaRio.CReqSFLoggedIn;
                            hStrSFID = hReqSFLoggedIn.m_hStrSoftPhoneId;
                            hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);

                            if (null != hVSFInfo)
                            {
                                hVSFInfo.setLoginState(true);
                                // Only for one softphone, matched by its exact registered name,
                                // the window title is built from the fixed prefix and the
                                // logged-in account. For example, account "user1" gives the prefix
                                // followed by " - user1".
                                if (hVSFInfo.getSoftphoneName() == "IBM Sametime")
                                {
                                    String hPersonID = hReqSFLoggedIn.m_hStrLoggedAcc;
                                    m_hStrWindowTitle = m_hStrSPWindowTitle + " - " + hPersonID;
                                    
                                }
                            }
                            // Headset connected events queued while no softphone was registered
                            // are replayed now, each after a 500 ms pause.
                            populateConnEvts();

                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqSFLoggedOut"))
                        {
                            writeToLog("Request to log out");

                            String hTargetDirectoryPath = null;
                            String hTargetfilePath = null;
                            
                            boActionVendorAudio = true;

                            BravaRio.CReqSFLoggedOut hLoggedOutMsg = hMsgBundle.m_hMessageObject as BravaRio.CReqSFLoggedOut;
                            hStrSFID = hLoggedOutMsg.m_hStrSoftPhoneId;

                            // The stored last-called user for this softphone is removed on logout,
                            // whether or not the softphone is still registered.
                            CSDKCoreAuxFuncns.removeLastCalledUserName(hStrSFID);

                            hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);

                            if (null == hVSFInfo)
                            {
                                writeToLog("Softphone " + hStrSFID + " not found");
                            }
                            else
                            {
                                hVSFInfo.setLoginState(false);
                            }

                            // For one softphone matched by exact name, its calls are cleaned up
                            // and the headset set idle on logout.
                            if ((null != hVSFInfo) && ("IBM Sametime" == hVSFInfo.getSoftphoneName()))
                            {
                                CleanUpCallList(hStrSFID);
                                setActiveHSToIdle();
                            }

                            // For another softphone matched by exact name, logout deletes the
                            // active device file that writeActiveDevicePIDForHSU writes.
                            if ((null != hVSFInfo) && ("Cisco Jabber" == hVSFInfo.getSoftphoneName()))
                            {
                                hTargetDirectoryPath = 
                                    System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                                    "\\" + CPeltezaStrings.ORGANIZATION_FOLDER_NAME + "\\" + 
                                    IxbeDor.CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME + "\\";

                                hTargetfilePath = String.Format("{0}\\{1}",
                                    hTargetDirectoryPath,
                                    IxbeDor.CSDKStringDefines.ACTIVE_DEVICE_INFO_FILENAME);
                                
                                if (System.IO.File.Exists(hTargetfilePath))
                                {
                                    System.IO.File.Delete(hTargetfilePath);
                                }
                            }
                        }

                        // Shared tail of the connection branches. A login or logout sends the
                        // login state to HSU, a successful connection posts EHSU_VSF_CONNECTED,
                        // and a terminate does neither. sendMessageToHSU posts nothing unless HSU
                        // is connected or connecting.
                        if (null != hVSFInfo)
                        {
                            if (true == boActionVendorAudio)
                            {
                                // send login state to HSU
                                hVSFInfo.sendLoginStateEventToHSU();
                            }
                            else if (true == boOnHookStatus)
                            {
                                sendMessageToHSU(hVSFInfo.getSoftphoneID(), (int)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED, 0, 0);
                            }
                        }

                        writeToLog("Connection message - end");
                        break;
                    #endregion  CONNECTION MSGS

                    #region CALL EVENTS
                    case XmlDefines.XMLMessageType.ECALLEVENTS:
                        writeToLog("Call message - start");
                        // The return code of handleCallEvents becomes the ack code, so validation
                        // failures such as EINVALID_CALLID or EINVALID_REQID reach the client.
                        ackRetCode = handleCallEvents(hMsgBundle);
                        writeToLog("Call message - end");
                        break;
                    #endregion  CALL EVENTS

                    #region HEADSET EVENTS
                    case XmlDefines.XMLMessageType.EHEADSETCONTROL:
                        writeToLog("Headset message - start");
                        if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqMuteHeadset"))
                        {
                            writeToLog("Request to mute headset");

                            // With HSU in charge, the mute is forwarded to HSU. Otherwise the
                            // headset is muted only while some call is connected, but the
                            // softphone's mute flag is set either way.
                            if (false == informHeadsetOfEvent())
                            {
                                hClient.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_MUTE, false, 0);
                            }
                            else
                            {
                                BravaRio.CReqMuteHeadset hReqMuteHS = hMsgBundle.m_hMessageObject as BravaRio.CReqMuteHeadset;

                                if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED))
                                {
                                    m_hHSManager.mute(true);
                                }

                                hClient.setMuteStatus(true);
                            }
                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqUnmuteHeadset"))
                        {
                            writeToLog("Request to unmute");

                            // Unlike mute, unmuting the headset is done whether or not a call is
                            // connected.
                            if (false == informHeadsetOfEvent())
                            {
                                hClient.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_UNMUTE, false, 0);
                            }
                            else
                            {
                                BravaRio.CReqUnmuteHeadset hReqUnmuteHS = hMsgBundle.m_hMessageObject as BravaRio.CReqUnmuteHeadset;

                                m_hHSManager.mute(false);
                                hClient.setMuteStatus(false);
                            }
                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("RespOffHook"))
                        {
                            writeToLog("Offhook response");

                            // RespOffHook answers a request the SDK sent, so no ack goes back. A
                            // failed off-hook is undone by putting the headset on-hook, but only
                            // when the headset manager is in charge.
                            BravaRio.CRespOffHook hRespOffhook = hMsgBundle.m_hMessageObject as BravaRio.CRespOffHook;
                            //Update TXV of offhook failure
                            if (false == hRespOffhook.isSuccessful())
                            {
                                if (true == informHeadsetOfEvent())
                                {
                                    m_hHSManager.onHook();
                                }
                            }

                            boSendAck = false;
                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("RespRedialLastUser"))
                        {
                            writeToLog("Redial response");

                            // A failed redial ends the headset call and recomputes the state
                            // through manageAppState or, with HSU in charge, tells HSU the redial
                            // failed. The response itself is not acknowledged.
                            BravaRio.CRespRedialLastUser hRespRedial = hMsgBundle.m_hMessageObject as BravaRio.CRespRedialLastUser;
                            
                            if (false == hRespRedial.isSuccessful())
                            {
                                if (true == informHeadsetOfEvent())
                                {
                                    m_hHSManager.endCall();
                                    manageAppState();
                                }
                                else
                                {
                                    hClient.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_REDIAL, false, 0);
                                }
                            }
                            boSendAck = false;
                        }

                        writeToLog("Headset message - End");
                        break;
                    #endregion HEADSET EVENTS

                    #region LOG EVENTS
                    case XmlDefines.XMLMessageType.ELOGEVENTS:
                        writeToLog("Logging message - start");

                        if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqEnableLogging"))
                        {
                            writeToLog("Request to enable logs");

                            // Enabling is skipped when the PDS setting already turned logging on
                            // at start-up, and it needs a valid request ID.
                            BravaRio.CReqEnableLogging hReqEnableLogs = hMsgBundle.m_hMessageObject as BravaRio.CReqEnableLogging;

                            //Req_ID should greater than zero
                            if (!m_boLogSetting && hReqEnableLogs.isReqIDValid())
                            {
                                this.enableLogging();
                            }
                        }
                        else if (0 == (hMsgBundle.m_hStrMessageName).CompareTo("ReqDisableLogging"))
                        {
                            writeToLog("Request to unmute");

                            // disableLogging ignores the request when the PDS setting enabled
                            // logging, so a client cannot switch off logging that start-up turned
                            // on.
                            BravaRio.CReqDisableLogging hReqDisableLogs = hMsgBundle.m_hMessageObject as BravaRio.CReqDisableLogging;

                            //Req_ID should greater than zero
                            if (hReqDisableLogs.isReqIDValid())
                            {
                                this.disableLogging();
                            }

                        }

                        break;
                    #endregion LOG EVENTS
                }
		
                try
                {
                    // send ack message
                    if (true == boSendAck)
                    {
                        hStrResponse = String.Empty;
                        ackBytes = null;
                        writeToLog("Send ack message - start");
                        // The ack is built from the message name, the softphone ID and the return
                        // code left by the branch above.
                        ackBytes = CSDKCoreAuxFuncns.getAckString(hMsgBundle.m_hStrMessageName, hStrSFID, hMsgBundle.m_eMessageType, hMsgBundle, ackRetCode);

                        if (null != ackBytes)
                        {
                            // A registered sender gets the ack on its own socket. An unregistered
                            // sender only gets this far with ReqEstablishConnection, for example
                            // after ECLIENT_ID_FULL, and then gets the ack on the socket the
                            // request came in on.
                            if (null != hClient)
                            {
                                hClientSocket = hClient.getClientSocket();
                            }
                            else
                            {
                                writeToLog("Cant send acknowledge as SF " + hStrSFID + " not found. Socket: " + hMsgBundle.m_hClientSocket.Handle.ToInt32());

                                if (0 == String.Compare("ReqEstablishConnection", hMsgBundle.m_hStrMessageName))
                                {
                                    hClientSocket = hMsgBundle.m_hClientSocket;
                                }
                            }

                            if (true == hClientSocket.Connected)
                            {
                                /// Start updating status for the vendor soft phone only
                                /// after the ack message is sent

                                hClientSocket.Send(ackBytes);

                                // Right after a connection ack is sent, queued headset events are
                                // replayed, but only while a headset is marked connected.
                                if (0 == String.Compare("ReqEstablishConnection", hMsgBundle.m_hStrMessageName))
                                {
                                    if (true == m_boHeadsetConnected)
                                    {
                                        populateConnEvts();

                                    }
                                }
                            }
                            writeToLog(ackBytes.Length + " bytes sent to Socket " + hClientSocket.Handle.ToInt32());
                            ackBytes = null;
                            writeToLog("Send ack message - end");
                        }
                    }
                }
                catch (Exception eAck)
                {
                    eProcessMsg = eAck;
                    writeToLog(eProcessMsg.Message);
                }

                // The bundle is disposed only after the ack, because getAckString reads from it.
                hMsgBundle.Dispose();
                hMsgBundle = null;
            }

            this.writeToLog("Process message - End");
        }

        /// <summary>
        /// This function handles call events. 
        /// </summary>
        private IxbeDor.ReturnCode handleCallEvents(CParsedMessageBundle f_hMsgBundle)
        {
            // Handles one call event bundle under a lock on m_hlstCallObjects. After the softphone
            // and request ID are validated, each message name either forwards a matching event to
            // HSU, when informHeadsetOfEvent is false, or updates calls, held count and app state
            // while driving the headset manager. Any exception, including a call ID
            // Convert.ToInt32 cannot parse, gives EFAILURE.
            IxbeDor.ReturnCode nRetCode = IxbeDor.ReturnCode.SUCCESS;
            BravaRio.CReqCallFailed hReqCallFailed = null;
            IXMLMessageInterface hMsgObj = null;
            BravaRio.CReqCallEnded hReqCallEnded = null;
            CVSFInfo hVSFInfo = null;
            String hXmlMessageName = null;
            CVSFCall hCall = null;

            String hStrCallID;
            String hStrConfCallID;
            String hStrCallerName;

            BravaRio.CReqOutCallRejected hReqOutCallRejected = null;
            BravaRio.CReqFirstIncomingCall hReqFirstIncomingCall = null;
            BravaRio.CReqIncomingCall hReqIncomingCall = null;
            BravaRio.CReqEndConfCall hReqEndConfCallEvt = null;
            BravaRio.CReqOutCallAccepted hReqOutCallAccepted = null;
            BravaRio.CReqInCallRejected hReqInCallRejected = null;
            BravaRio.CReqInCallAccepted hReqInCallAccepted = null;
            BravaRio.CReqCallHeld hReqCallHeldEvt = null;
            BravaRio.CReqConfCallOnHold hReqConfCallOnHoldEvt = null;
            BravaRio.CReqHeldCallResumed hReqHeldCallResumedEvt = null;
            BravaRio.CReqHeldConfCallResumed hReqHeldConfCallResumedEvt = null;
            BravaRio.CReqInDNDCallAccepted hReqInDNDCallAccepted = null;
            BravaRio.CReqActiveDeviceChanged hReqActiveHSChange = null;

            Exception e;

            int nCallID = 0;
            Boolean boIsConferenceCall = false;
            BravaRio.CReqStartConfCall hReqStartConfCall = null;
            BravaRio.CReqOutgoingCall hReqOutgoingCall = null;
            List<PeltezaHeadset.CHeadsetInfo> hDeviceList = null;

            CVSFCall hHeldCall = null;
            String hStrResponseID = null, hStrHSPath = null;

            nRetCode = IxbeDor.ReturnCode.SUCCESS;
            hStrCallerName = null;
            hReqFirstIncomingCall = null;
            hReqActiveHSChange = null;
            hReqInCallAccepted = null;
            hReqCallEnded = null;
            hVSFInfo = null;
            hReqOutCallRejected = null;
            hReqEndConfCallEvt = null;
            hReqCallHeldEvt = null;
            hReqConfCallOnHoldEvt = null;
            hReqHeldCallResumedEvt = null;
            hReqHeldConfCallResumedEvt = null;
            hStrResponseID = null;
            hCall = null;
            hDeviceList = null;
            hReqOutgoingCall = null;
            hReqStartConfCall = null;
            hStrCallID = null;
            hStrConfCallID = null;
            hReqOutCallAccepted = null;
            hReqCallFailed = null;
            e = null;
            
            this.writeToLog("Handle call events - start");

            // The lock is released on every exit, including the gotos to FUNC_END outside it,
            // because leaving a lock block by any route releases the monitor.
            lock (m_hlstCallObjects)
            {
                try
                {
                    if (null == f_hMsgBundle)
                    {
                        writeToLog("Message bundle invalid");
                        nRetCode = IxbeDor.ReturnCode.EFAILURE;
                        goto FUNC_END;
                    }

                    // The softphone ID from the message must map to a registered softphone, or the
                    // event returns EINVALID_CLIENTID.
                    hXmlMessageName = f_hMsgBundle.m_hMessageObject.getSoftphoneID();
                    hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hXmlMessageName, m_hlstRegisteredSF);

                    if (null == hVSFInfo)
                    {
                        writeToLog("Invalid client ID");
                        
                        nRetCode = IxbeDor.ReturnCode.EINVALID_CLIENTID;
                        goto FUNC_END;
                    }

                    // The request ID is read before validation, but it is stored on the softphone
                    // only at the end, when processing finishes without a goto or exception.
                    hStrResponseID = f_hMsgBundle.m_hMessageObject.getRequestID();

                    if (false == CSDKCoreAuxFuncns.isRequestValid(f_hMsgBundle.m_hMessageObject, m_hlstRegisteredSF))
                    {
                        writeToLog("Invalid request ID");
                        nRetCode = IxbeDor.ReturnCode.EINVALID_REQID;
                        goto FUNC_END;
                    }

                    hMsgObj = f_hMsgBundle.m_hMessageObject;
                    IxbeDor.ReturnCode nCreateCallStatus = IxbeDor.ReturnCode.SUCCESS;

                    hCall = null;
                    if ((0 == (f_hMsgBundle.m_hStrMessageName).CompareTo("ReqIncomingCall"))||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqFirstIncomingCall")))
                    {
                        writeToLog("Incoming call request");

                        // ReqFirstIncomingCall also marks the headset connected. When calls
                        // already exist, it clears this softphone's calls and waits one second
                        // before handling the new call.
                        if (0 == (f_hMsgBundle.m_hStrMessageName).CompareTo("ReqFirstIncomingCall"))
                        {
                            m_hHSManager.setHeadsetStatus((int)PelteZaHSDefines.HSState.EHSS_CONNECTED);
                            
                            hReqFirstIncomingCall = f_hMsgBundle.m_hMessageObject as BravaRio.CReqFirstIncomingCall;

                            if (m_hlstCallObjects.Count > 0)
                            {
                                CleanUpCallList(hReqFirstIncomingCall.m_hStrSoftPhoneId);
                                Sleep(1000);
                            }
                            String hCallID = hReqFirstIncomingCall.m_hStrCallID;
                            // Convert.ToInt32 throws on a non-numeric call ID, which ends in
                            // EFAILURE through the catch block below.
                            Int32 nCallID1 = Convert.ToInt32(hCallID);

                            if (false == informHeadsetOfEvent())
                            {
                                this.writeToLog("Inform HSU of incoming call request");
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_INCOMINGCALL, false,nCallID1);
                            }
                            else
                            {

                                // A call ID already tracked for this softphone is not added a
                                // second time.
                                if (null == CSDKCoreAuxFuncns.getCallObject(hReqFirstIncomingCall.m_hStrSoftPhoneId, hReqFirstIncomingCall.m_hStrCallID, String.Empty, m_hlstCallObjects))
                                {
                                    hCall = createCallObject(hReqFirstIncomingCall.m_hStrSoftPhoneId, hReqFirstIncomingCall.m_hStrCallID, true, false, String.Empty, ref nCreateCallStatus);
                                    
                                    if (null != hCall)
                                    {
                                        m_hlstCallObjects.Add(hCall);
                                    }

                                }

                                this.writeToLog("Inform headset of incoming call request");
                                // All softphones that have calls are unmuted before the headset
                                // rings.
                                setAllVSFMuteStatus(false);
                                m_hHSManager.inComingCall();

                                // Only Idle moves to Ringing; a new incoming call while Offhook
                                // leaves the state at Offhook.
                                if (SDKCoreState.EIdle == getAppState())
                                {
                                    setAppState(SDKCoreState.ERinging);
                                }
                            }
                        }
                        else
                        {
                            // Same as the first-call path, but without the headset status,
                            // clean-up and unmute steps.
                            hReqIncomingCall = f_hMsgBundle.m_hMessageObject as BravaRio.CReqIncomingCall;

                            String hCallID = hReqIncomingCall.m_hStrCallID;
                            Int32 nCallID1 = Convert.ToInt32(hCallID);
                            if (false == informHeadsetOfEvent())
                            {
                                this.writeToLog("Inform HSU of incoming call request");
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_INCOMINGCALL, false, nCallID1);
                            }
                            else
                            {
                                if (null == CSDKCoreAuxFuncns.getCallObject(hReqIncomingCall.m_hStrSoftPhoneId, hReqIncomingCall.m_hStrCallID, String.Empty, m_hlstCallObjects))
                                {
                                    hCall = createCallObject(hReqIncomingCall.m_hStrSoftPhoneId, hReqIncomingCall.m_hStrCallID, true, false, String.Empty, ref nCreateCallStatus);

                                    if (null != hCall)
                                    {
                                        m_hlstCallObjects.Add(hCall);
                                    }


                                }

                                this.writeToLog("Inform headset of incoming call request");
                                m_hHSManager.inComingCall();

                                if (SDKCoreState.EIdle == getAppState())
                                {
                                    setAppState(SDKCoreState.ERinging);

                                }
                            }
                        }
                    }
                    else if (0 == (f_hMsgBundle.m_hStrMessageName).CompareTo("ReqActiveDeviceChanged"))
                    {
                        this.writeToLog("Inform HSU active device changed");
                        hReqActiveHSChange = f_hMsgBundle.m_hMessageObject as BravaRio.CReqActiveDeviceChanged;
                        // m_hStrHSStatus is parsed into nCallID, reused here as the device status.
                        // 1 with a non-empty path writes that path to the active device file, 1
                        // with an empty path writes nothing, and any other value writes an empty
                        // line.
                        nCallID = Convert.ToInt32(hReqActiveHSChange.m_hStrHSStatus);

                        int nZero = 0;
                       
                        if (1 == nCallID)
                        {
                            /// The request is to make device as Active.
                            /// Write the Active Device PID into a file
                            /// for it to be used by the HSU.
                            hStrHSPath = hReqActiveHSChange.m_hStrHSPath;
                            if (false == String.IsNullOrEmpty(hStrHSPath))
                            {
                                writeActiveDevicePIDForHSU(hStrHSPath);
                            }

                        }
                        else//active status=0
                        {
                            writeActiveDevicePIDForHSU("");
                        }
                        // HSU gets the status when it is in charge. The status handling below runs
                        // on both routes.
                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU active device changed");
                            hVSFInfo.sendActiveDeviceChangedToHSU(nCallID, nZero);
                        }


                        // Status 0 releases the headset and passes 0 to the headset manager.
                        if (0 == nCallID)
                        {
                            /// Active niche state is 0, 
                            /// so un-attach any SDK call's audio from the device
                            /// and mute is false,
                            /// and incoming call status is false
                            setActiveHSToIdle();

                            /// Send the active device status to headset manager
                            m_hHSManager.setHeadsetStatus(nCallID);
                        }
                        else if (1 == nCallID)
                        {
                            /// Active niche state is 1, and there are audio devices active
                            /// so attach SDK call's audio to this device
                            if (0 < m_hHSManager.getHeadsetCount())
                            {
                                // Status 1 acts only when the headset manager has at least one
                                // headset. The PID is mapped to a device path; a path other than
                                // the current default triggers a switch, while the same path means
                                // a re-activation.
                                m_hHSManager.setHeadsetStatus(nCallID);
                                /// check if USBHSPath is already set to this device
                                String hStrActiveDeviceUSBHSPath = m_hHSManager.getHSPathFromPID(hReqActiveHSChange.m_hStrHSPath);
                                if (hStrActiveDeviceUSBHSPath != m_hHSManager.getDefaultHeadsetPath())
                                {
                                    // Switching first idles the old device, waits 100 ms for
                                    // models matched by IsDWODevice, and then makes the new path
                                    // the default and active device.
                                    setActiveHSToIdle();//dev change scenario need to receive again.
                                    if (true == IsDWODevice())
                                    {
                                        // Need to give the adapter time to rectify the status changes sent to it.
                                        Sleep(100);
                                    }
                                    setNewDeviceAsActive(hStrActiveDeviceUSBHSPath, hReqActiveHSChange.m_hStrSoftPhoneId, true, DeviceChangeReqMode.EUnknownEvent);
                                }
                                else
                                {
                                    if (true == IsDWODevice())
                                    {
                                        // Need to give the adapter time to rectify the status changes sent to it.
                                        Sleep(100);
                                    }
                                    /// This scenario is valid when new call happens on the existing 
                                    /// actiive device
                                    setNewDeviceAsActive(hStrActiveDeviceUSBHSPath, hReqActiveHSChange.m_hStrSoftPhoneId, false, DeviceChangeReqMode.EUnknownEvent);
                                }
                            }
                        }
                    }
                    else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqInCallAccepted"))
                    {
                        this.writeToLog("Inform HSU incoming call accepted");
                        hReqInCallAccepted = f_hMsgBundle.m_hMessageObject as BravaRio.CReqInCallAccepted;

                        String hCallID = hReqInCallAccepted.m_hStrCallID;
                        Int32 nCallID1 = Convert.ToInt32(hCallID);

                        if(false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_INCOMING_CALL_ACCEPTED, false, nCallID1);
                        }
                        else
                        {
                            // Accepting needs a tracked call; otherwise the event returns
                            // EINVALID_CALLID.
                            hCall = CSDKCoreAuxFuncns.getCallObject(hReqInCallAccepted.m_hStrSoftPhoneId, hReqInCallAccepted.m_hStrCallID, String.Empty, m_hlstCallObjects);

                            if (null == hCall)
                            {
                                this.writeToLog("Call object not found");
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }

                            this.writeToLog("Inform headset of event");

                            /// If App state is offhook (phone either outgoing or
                            /// active)
                            /// and this call accept event ensures that after the 
                            /// accept, we have only one active call.
                            /// When app is off-hook then there has to be an active
                            /// call.
                            if ((SDKCoreState.EOffhook == getAppState())&& informHeadsetOfEvent())
                            {
                                // Offhook with an incoming call: when another call is connected, a
                                // ringing call is taken out of the list before the headset
                                // accepts. Offhook with an outgoing call: the headset accepts only
                                // if some call is connected.
                                if (true == hCall.isCallIncoming())
                                {
                                    /// If there is a connected call, remove the ringing
                                    /// call from the list before attempting swap
                                    if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED))
                                    {
                                        m_hlstCallObjects.Remove(CSDKCoreAuxFuncns.getCallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING));
                                    }

                                    /// Note in this condition there has to be one active call already
                                    /// provided there is only one room id per vendor softphone
                                    m_hHSManager.acceptIncomingCall();
                                }
                                else if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED))
                                {
                                    m_hHSManager.acceptOutgoingCall();
                                }

                            }

                            /// This could be a call which is ringing. so, on accepting the
                            /// call the, app state turns Off-Hook
                            if (SDKCoreState.ERinging == getAppState())
                            {
                                /// if current application state is ringing then it means the call
                                /// to be accepted is not an on-going call. When this event is received
                                /// the call state is updated to connected
                                setAppState(SDKCoreState.EOffhook);
                                // Ringing becomes Offhook. Within this event, this is the only
                                // path that marks the accepted call connected.
                                m_hHSManager.acceptIncomingCall();
                                hCall.setCallState(IxbeDor.CallState.ECS_CONNECTED);

                            }

                            /// when call is accepted and other call is ringing
                            /// then inform the headset of the incoming call again
                            if (CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING) && informHeadsetOfEvent())
                            {
                                // If another call is still ringing after the accept, the headset
                                // is told to ring again after 500 ms.
                                Sleep(500);
                                this.writeToLog("Inform headset of incoming call request");
                                m_hHSManager.inComingCall();
                            }
                        }

                    }
                    else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqDNDIncomingCallAccepted"))
                    {
                        this.writeToLog("Inform HSU incoming DND call accepted");
                        hReqInDNDCallAccepted = f_hMsgBundle.m_hMessageObject as BravaRio.CReqInDNDCallAccepted;
                        String hCallID = hReqInDNDCallAccepted.m_hStrCallID;
                        Int32 nCallID1 = Convert.ToInt32(hCallID);
                        if(false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_DND_INCOMINGCALL_ACCEPTED, false, nCallID1);
                        }
                        else
                        {
                            // An accepted do-not-disturb call that is not yet tracked is created,
                            // then the headset is set to a plain call state through
                            // setDeviceAsActiveForDNDCall, after 1.5 s for models matched by
                            // IsDWODevice.
                            hCall = CSDKCoreAuxFuncns.getCallObject(hReqInDNDCallAccepted.m_hStrSoftPhoneId, hReqInDNDCallAccepted.m_hStrCallID, String.Empty, m_hlstCallObjects);
                            if (null == hCall)
                            {
                                hCall = createCallObject(hReqInDNDCallAccepted.m_hStrSoftPhoneId, hReqInDNDCallAccepted.m_hStrCallID, true, false, String.Empty, ref nCreateCallStatus);

                                if (null != hCall)
                                {
                                    m_hlstCallObjects.Add(hCall);
                                }
                                if (true == IsDWODevice())
                                {
                                    // Need to give the adapter time to rectify the status changes sent to it.
                                    Sleep(1500);
                                }
                                setDeviceAsActiveForDNDCall();
                            }
                        }

                        // These last steps run on both routes. On the HSU route hCall is null, so
                        // only the app state is set to Offhook.
                        this.writeToLog("Inform headset of event");
                        if (null != hCall)
                        {
                            hCall.setCallState(IxbeDor.CallState.ECS_CONNECTED);
                        }
                        setAppState(SDKCoreState.EOffhook);
                    }
                    else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqInCallRejected"))
                    {
                        writeToLog("Call rejected");
                        hReqInCallRejected = f_hMsgBundle.m_hMessageObject as BravaRio.CReqInCallRejected;
                        String hCallID = hReqInCallRejected.m_hStrCallID;
                        Int32 nCallID1 = Convert.ToInt32(hCallID);
                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_INCOMING_CALL_REJECTED, false, nCallID1);
                        }
                        else
                        {
                            hCall = CSDKCoreAuxFuncns.getCallObject(hReqInCallRejected.m_hStrSoftPhoneId, hReqInCallRejected.m_hStrCallID, String.Empty, m_hlstCallObjects);

                            if (null == hCall)
                            {
                                this.writeToLog("Call object not found");
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            writeToLog("Inform headset of event");
                            // The headset rejects only when the app is Ringing or Offhook.
                            if (SDKCoreState.EIdle != getAppState())
                            {
                                m_hHSManager.rejectCall();
                            }
                            hCall.setCallState(IxbeDor.CallState.ECS_REJECTED);
                            // The rejected call leaves the list before manageAppState recomputes
                            // the state from the calls that remain. Then the softphone is unmuted
                            // and the app mute recomputed from every softphone.
                            m_hlstCallObjects.Remove(hCall);
                            
                            manageAppState();

                            hVSFInfo.setMuteStatus(false);
                            getMuteStateOfAllVSF();
                        }
                    }
                    else if ((0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqCallEnded"))||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqOutCallRejected"))||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqEndConfCall")))
                    {
                        IxbeDor.SFCallEvents hLstEvt = IxbeDor.SFCallEvents.EEVT_LST_CALL_ENDED;

                        if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqCallEnded"))
                        {
                            writeToLog("Call ended event");
                            hReqCallEnded = f_hMsgBundle.m_hMessageObject as BravaRio.CReqCallEnded;
                            hStrCallID = hReqCallEnded.m_hStrCallID;
                            hStrConfCallID = String.Empty;
                            // Ending the tracked outgoing call also clears the outgoing ringing
                            // marker.
                            if(m_hStrOutgoingCallID == hStrCallID)
                            {
                                m_boOutCallRinging = false;
                                m_hStrOutgoingCallID = String.Empty;
                            }
                        }
                        else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqOutCallRejected"))
                        {
                            writeToLog("Call rejected event");
                            hReqOutCallRejected = f_hMsgBundle.m_hMessageObject as BravaRio.CReqOutCallRejected;
                            hStrCallID = hReqOutCallRejected.m_hStrCallID;
                            if(m_hStrOutgoingCallID == hStrCallID)
                            {
                                m_boOutCallRinging = false;
                                m_hStrOutgoingCallID = String.Empty;
                            }
                            hStrConfCallID = String.Empty;
                        }
                        else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqEndConfCall"))
                        {
                            writeToLog("Conference call ended event");
                            hReqEndConfCallEvt = f_hMsgBundle.m_hMessageObject as BravaRio.CReqEndConfCall;
                            hStrCallID = String.Empty;
                            hStrConfCallID = hReqEndConfCallEvt.m_hStrConfID;
                        }
                        boIsConferenceCall = false;

                        // An empty call ID means a conference. For example, ReqEndConfCall with
                        // conference ID "7" gives nCallID 7 and boIsConferenceCall true.
                        if (String.IsNullOrEmpty(hStrCallID))
                        {
                            nCallID = Convert.ToInt32(hStrConfCallID);
                            boIsConferenceCall = true;
                        }
                        else
                        {
                            nCallID = Convert.ToInt32(hStrCallID);
                        }

                        if (false == informHeadsetOfEvent())
                        {
                            // HSU gets two events for the same ID: not answered, then ended.
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_REJNOANS, boIsConferenceCall, nCallID);
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_ENDED, boIsConferenceCall, nCallID);
                        }
                        else
                        {
                            hCall = CSDKCoreAuxFuncns.getCallObject(hMsgObj.getSoftphoneID(), hStrCallID, hStrConfCallID, m_hlstCallObjects);

                            if (null == hCall)
                            {
                                this.writeToLog("Call object not found");

                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            // Ending a held call lowers the held count. With other calls left, the
                            // headset leaves hold mode only once no held calls remain. When it was
                            // the only call, the headset unholds, waits 37 ms and ends the call.
                            if (IxbeDor.CallState.ECS_ON_HOLD == hCall.getCallState()) 
                            {
                                m_nHeldCallCount--;
                                if (m_hlstCallObjects.Count > 1)
                                {
                                    if (0 == m_nHeldCallCount)
                                    {
                                        m_hHSManager.callOnHoldEnded();
                                    }
                                }

                                else
                                {
                                    m_hHSManager.unHoldCall(m_nHeldCallCount);
                                    Sleep(37);
                                    m_hHSManager.endCall();
                                }

                                m_hlstCallObjects.Remove(hCall);
                            }
                            else if ((SDKCoreState.EOffhook == getAppState()) || (SDKCoreState.ERinging == getAppState()))
                            {

                                // A call that is not held, in Offhook or Ringing, is removed. The
                                // headset rejects only for ReqCallEnded while Offhook, never while
                                // ringing.
                                m_hlstCallObjects.Remove(hCall);
                                if ((informHeadsetOfEvent()) && 
                                    (0 == (f_hMsgBundle.m_hStrMessageName).CompareTo("ReqCallEnded")))
                                {
                                    if (SDKCoreState.EOffhook == getAppState())
                                    {
                                        m_hHSManager.rejectCall();// only reject if offhook and not if ringing
                                    }
                                }
                            }

                            // manageAppState then moves to Ringing or Idle unless a connected or
                            // active outgoing call keeps the app Offhook.
                            manageAppState();

                            if (true == informHeadsetOfEvent())
                            {
                                this.writeToLog("Inform headset of event");
                            }

                            // The softphone is unmuted and m_boAppMuteState recomputed from every
                            // softphone.
                            hVSFInfo.setMuteStatus(false);
                            getMuteStateOfAllVSF();
                        }
                    }
                    else if ((0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqCallHeld"))||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqConfCallOnHold")))
                    {
                        if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqCallHeld"))
                        {
                            writeToLog("Call held event");
                            hReqCallHeldEvt = f_hMsgBundle.m_hMessageObject as BravaRio.CReqCallHeld;
                            hStrCallID = hReqCallHeldEvt.m_hStrCallID;
                            hStrConfCallID = String.Empty;
                            // The held ID is kept as the last held call; for a conference it is
                            // the conference ID.
                            if(null != m_hStrLastHeldCallId)
                            {
                                m_hStrLastHeldCallId = null;
                            }
                            m_hStrLastHeldCallId = hStrCallID;
                        }
                        else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqConfCallOnHold"))
                        {
                            writeToLog("Conference call held event");
                            hReqConfCallOnHoldEvt = f_hMsgBundle.m_hMessageObject as BravaRio.CReqConfCallOnHold;
                            hStrCallID = String.Empty;
                            hStrConfCallID = hReqConfCallOnHoldEvt.m_hStrConfID;
                            if(null != m_hStrLastHeldCallId)
                            {
                                m_hStrLastHeldCallId = null;
                            }
                            m_hStrLastHeldCallId = hStrConfCallID;
                        }
                        boIsConferenceCall = false;

                        if (String.IsNullOrEmpty(hStrCallID))
                        {
                            nCallID = Convert.ToInt32(hStrConfCallID);
                            boIsConferenceCall = true;
                        }
                        else
                        {
                            nCallID = Convert.ToInt32(hStrCallID);
                        }
                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_ONHOLD, boIsConferenceCall, nCallID);
                        }
                        else
                        {
                            hCall = CSDKCoreAuxFuncns.getCallObject(hMsgObj.getSoftphoneID(), hStrCallID, hStrConfCallID, m_hlstCallObjects);

                            if (null == hCall)
                            {
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }

                            // Holding a call that is already held returns EINVALID_CALLID, so the
                            // held count is not incremented twice for one call.
                            if (hCall.getCallState() == IxbeDor.CallState.ECS_ON_HOLD)
                            {
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            // After the call is marked held: a connected call left means Offhook,
                            // else a ringing call means Ringing, else Idle. The held call itself
                            // is in the list, so one of the three always applies.
                            hCall.setCallState(IxbeDor.CallState.ECS_ON_HOLD);
                            m_nHeldCallCount++;
                            m_hHSManager.holdCall();
                            
                            if (CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED))
                            {
                                setAppState(SDKCoreState.EOffhook);
                            }
                            else if (CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING))
                            {
                                setAppState(SDKCoreState.ERinging);
                            }
                            else if (CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_ON_HOLD))
                            {
                                setAppState(SDKCoreState.EIdle);
                            }

                            informHeadsetOfEvent();

                            // Holding a call resets the app mute state.
                            if (m_boAppMuteState == true)
                            {
                                m_boAppMuteState = false;
                            }
                        }
                    }
                    else if ((0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqHeldCallResumed")) ||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqHeldConfCallResumed")))
                    {
                        bool boIsConferenceEvent = false;
                        bool boIsConfCall = false;

                        if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqHeldCallResumed"))
                        {
                            writeToLog("Call resumed event");
                            hReqHeldCallResumedEvt = f_hMsgBundle.m_hMessageObject as BravaRio.CReqHeldCallResumed;
                            // The call ID of a resumed call is kept in hStrCallerName and parsed
                            // below.
                            hStrCallerName = hReqHeldCallResumedEvt.m_hStrCallID;
                            boIsConfCall = false;
                        }
                        else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqHeldConfCallResumed"))
                        {
                            boIsConferenceEvent = true;
                            writeToLog("Conference call resumed event");
                            hReqHeldConfCallResumedEvt = f_hMsgBundle.m_hMessageObject as BravaRio.CReqHeldConfCallResumed;
                            hStrConfCallID = hReqHeldConfCallResumedEvt.m_hStrConfID;
                            boIsConfCall = true;
                        }
                        nCallID = 0;

                        if (true == boIsConferenceEvent)
                        {
                            nCallID = Convert.ToInt32(hStrConfCallID);
                        }
                        else
                        {
                            nCallID = Convert.ToInt32(hStrCallerName);
                        }

                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_RESUMED, boIsConfCall, nCallID);
                        }
                        else
                        {
                            if (true == boIsConferenceEvent)
                            {
                                hCall = CSDKCoreAuxFuncns.getCallObject(hMsgObj.getSoftphoneID(), String.Empty, hStrConfCallID, m_hlstCallObjects);
                            }
                            else
                            {
                                hCall = CSDKCoreAuxFuncns.getCallObject(hMsgObj.getSoftphoneID(), hStrCallerName, String.Empty, m_hlstCallObjects);
                            }

                            if (null == hCall)
                            {
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            // The resumed call is connected again. The last held ID moves to
                            // another held call, or stays null when none remains.
                            hCall.setCallState(IxbeDor.CallState.ECS_CONNECTED);
                            m_nHeldCallCount--;

                            if (null != m_hStrLastHeldCallId)
                            {
                                m_hStrLastHeldCallId = null;
                            }

                            hHeldCall = CSDKCoreAuxFuncns.getCallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_ON_HOLD);
                            if (null != hHeldCall)
                            {
                                m_hStrLastHeldCallId = hHeldCall.getCallID();
                            }
                            this.writeToLog("Inform headset of event");
                            /// resume call only when the app state is idle
                            if (SDKCoreState.EIdle == getAppState())
                            {
                                // From Idle, the headset unholds, and a return other than 1 is
                                // logged as a failure. From Ringing, remaining held calls mean a
                                // swap and none means a plain unhold. Offhook sends nothing to the
                                // headset. Every path ends Offhook.
                                if (1 != m_hHSManager.unHoldCall(m_nHeldCallCount))
                                {
                                    this.writeToLog("Error: Call resume failed in Idle state.");
                                }
                            }
                            else if (SDKCoreState.ERinging == getAppState())
                            {
                                /// The below function internally decides whether to resume
                                /// the call or not, based on the held count            
                                if (0 < m_nHeldCallCount)
                                {
                                    m_hHSManager.activateHeldCallWhenSwapping();
                                }
                                else
                                {
                                    m_hHSManager.unHoldCall(m_nHeldCallCount);
                                }
                            }
                            setAppState(SDKCoreState.EOffhook);
                        }
                    }
                    else if ((0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqOutgoingCall"))||
                        (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqStartConfCall")))
                    {

                        if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqOutgoingCall"))
                        {
                            writeToLog("Outgoing call");
                            if (true == informHeadsetOfEvent())
                            {
                                // Before an outgoing call, each headset that supports the
                                // vendor-defined usage gets its primary usage page set to 0x01.
                                hDeviceList = m_hHSManager.getHeadsetList();
                                foreach (CHeadsetInfo hCHeadsetInfo in hDeviceList)
                                {
                                    if (true == m_hHSManager.isThisDeviceVendorDefinedUsageSupported(hCHeadsetInfo))
                                    {
                                        m_hHSManager.setPrimaryUsagePageforConnectedHeadset(hCHeadsetInfo, 0x01);
                                    }

                                }
                            }

                            hReqOutgoingCall = f_hMsgBundle.m_hMessageObject as BravaRio.CReqOutgoingCall;
                            hStrCallID = hReqOutgoingCall.m_hStrCallID;
                            hStrConfCallID = String.Empty;
                            boIsConferenceCall = false;
                           
                            // The outgoing call is tracked as ringing, and the callee and
                            // softphone are stored for a later redial.
                            m_boOutCallRinging = true;
                            m_hStrOutgoingCallID = hStrCallID;
                            nCallID = Convert.ToInt32(hStrCallID);
                            m_hStrLastCalledUser = hReqOutgoingCall.m_hStrCallerName;
                            m_hStrRedialSFID = hMsgObj.getSoftphoneID();
                            CSDKCoreAuxFuncns.storeLastCalledUser(m_hStrRedialSFID, m_hStrLastCalledUser);
                            
                        }
                        else
                        {
                            writeToLog("Start conference call");
                            hReqStartConfCall = f_hMsgBundle.m_hMessageObject as BravaRio.CReqStartConfCall;
                            hStrCallID =String.Empty;
                            hStrConfCallID = hReqStartConfCall.m_hStrConfID;
                            boIsConferenceCall = true;
                            nCallID = Convert.ToInt32(hStrConfCallID);
                        }

                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_NEWOUTGOINGCALL, boIsConferenceCall, nCallID);
                        }
                        else
                        {
                            // createCallObject makes outgoing and conference calls connected at
                            // once. If it fails, its status becomes the return code.
                            if (null == CSDKCoreAuxFuncns.getCallObject(hMsgObj.getSoftphoneID(), hStrCallID, hStrConfCallID, m_hlstCallObjects))
                            {
                                writeToLog("Create call object");
                                hCall = createCallObject(hMsgObj.getSoftphoneID(), hStrCallID, false, boIsConferenceCall, hStrConfCallID, ref nCreateCallStatus);
                                
                                if (null == hCall)
                                {
                                    nRetCode = nCreateCallStatus;
                                    goto FUNC_END;
                                }
                                m_hlstCallObjects.Add(hCall);
                            }

                            /// If current app state is onhook, then make SDK call active
                            this.writeToLog("Inform headset of event");

                            // From Idle, a plain outgoing call starts the headset's outgoing
                            // sequence. A conference start does the same and accepts at once,
                            // except for softphones whose name contains either of two fixed
                            // strings.
                            if (SDKCoreState.EIdle == getAppState())
                            {
                                /// do the outgoing call processing
                                if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqStartConfCall"))
                                {
                                    String hStrSoftPhoneName = hVSFInfo.getSoftphoneName();
                                    if (!hStrSoftPhoneName.Contains("Cisco Jabber") && !hStrSoftPhoneName.Contains("Sametime"))
                                    {
                                        if (informHeadsetOfEvent())
                                        {
                                            m_hHSManager.outGoingCall();
                                            m_hHSManager.acceptOutgoingCall();
                                        }
                                    }
                                }
                                else
                                {
                                    if (informHeadsetOfEvent())
                                    {
                                        m_hHSManager.outGoingCall();
                                    }
                                }
                            }
                            else if (SDKCoreState.ERinging == getAppState())
                            {
                                // Automatically power off incoming call before trying to make an outgoing 
                                // call. Some vendor softphones do not declare rejection of incoming call when
                                // outgoing call is made.
                                if (informHeadsetOfEvent())
                                {
                                    m_hHSManager.rejectCall();
                                    m_hHSManager.outGoingCall();
                                }
                            }
                            // Whatever the earlier state, the headset route ends Offhook.
                            setAppState(SDKCoreState.EOffhook);
                        }
                    }
                    else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqOutCallAccepted"))
                    {
                        writeToLog("Out call accepted event");
                        hReqOutCallAccepted = f_hMsgBundle.m_hMessageObject as BravaRio.CReqOutCallAccepted;
                        if(m_hStrOutgoingCallID == hReqOutCallAccepted.m_hStrCallID)
                        {
                            m_boOutCallRinging = false;
                            m_hStrOutgoingCallID = String.Empty;
                        }
                        String hCallID = hReqOutCallAccepted.m_hStrCallID;
                        nCallID = Convert.ToInt32(hCallID);

                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            // HSU gets the same accepted event code that an incoming call accept
                            // uses.
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_INCOMING_CALL_ACCEPTED, false, nCallID);
                        }
                        else
                        {
                            hCall = CSDKCoreAuxFuncns.getCallObject(hReqOutCallAccepted.m_hStrSoftPhoneId, hReqOutCallAccepted.m_hStrCallID, String.Empty, m_hlstCallObjects);

                            if (null == hCall)
                            {
                                this.writeToLog("Call object not found");
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            // acceptOutgoingCall needs Offhook and a connected call. An outgoing
                            // call created by createCallObject is already connected, so it meets
                            // the second test by itself.
                            if (true == informHeadsetOfEvent())
                            {
                                this.writeToLog("Inform headset of event");

                                /// Ensures that accepting is actioned only when app state is off-hook
                                /// and when there is a call in connected state
                                if ((SDKCoreState.EOffhook == getAppState())&&
                                    (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED)))
                                {
                                    m_hHSManager.acceptOutgoingCall();
                                }

                            }

                            hCall.setCallState(IxbeDor.CallState.ECS_CONNECTED);
                        }
                    }
                    else if (0 == f_hMsgBundle.m_hStrMessageName.CompareTo("ReqCallFailed"))
                    {
                        writeToLog("Call failed event");
                        hReqCallFailed = f_hMsgBundle.m_hMessageObject as BravaRio.CReqCallFailed;
                        if(m_hStrOutgoingCallID == hReqCallFailed.m_hStrCallID)
                        {
                            m_boOutCallRinging = false;
                            m_hStrOutgoingCallID = String.Empty;
                        }
                        nCallID = 0;
                        boIsConferenceCall = false;
                        // A conference ID, when present, takes priority over the call ID.
                        if (true == String.IsNullOrEmpty(hReqCallFailed.m_hStrConfID))
                        {
                            nCallID = Convert.ToInt32(hReqCallFailed.m_hStrCallID);
                        }
                        else
                        {
                            nCallID = Convert.ToInt32(hReqCallFailed.m_hStrConfID);
                            boIsConferenceCall = true;
                        }

                        if (false == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform HSU of event");
                            hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_FAILED, boIsConferenceCall, nCallID);
                        }
                        else
                        {
                            hCall = CSDKCoreAuxFuncns.getCallObject(hReqCallFailed.m_hStrSoftPhoneId, hReqCallFailed.m_hStrCallID, hReqCallFailed.m_hStrConfID, m_hlstCallObjects);
                            
                            if (null == hCall)
                            {
                                this.writeToLog("Call object not found");
                                nRetCode = IxbeDor.ReturnCode.EINVALID_CALLID;
                                goto FUNC_END;
                            }
                            // A failed held call lowers the held count and is removed; the headset
                            // leaves hold mode only in Idle. A ringing call is removed in Ringing
                            // or Offhook, with a headset reject in Offhook. Any other call is
                            // removed only in Offhook.
                            if (IxbeDor.CallState.ECS_ON_HOLD == hCall.getCallState())
                            {
                                m_nHeldCallCount--;
                                
                                m_hlstCallObjects.Remove(hCall);

                                if (SDKCoreState.EIdle == getAppState())
                                {
                                    m_hHSManager.callOnHoldEnded();
                                }
                            }
                            else if (IxbeDor.CallState.ERINGING == hCall.getCallState())
                            {
                                if (SDKCoreState.ERinging == getAppState())
                                {
                                    m_hlstCallObjects.Remove(hCall);
                                }
                                else if (SDKCoreState.EOffhook == getAppState())
                                {
                                    m_hlstCallObjects.Remove(hCall);

                                    m_hHSManager.rejectCall();
                                }
                            }
                            else if (SDKCoreState.EOffhook == getAppState())
                            {
                                m_hlstCallObjects.Remove(hCall);
                            }

                            // After the state is recomputed the softphone is unmuted, and if the
                            // app mute state is still set, the headset is muted again.
                            manageAppState();

                            hVSFInfo.setMuteStatus(false);
                            if (m_boAppMuteState == true)
                            {
                                m_hHSManager.mute(true);
                            }
                        }
                    }

                    /// Update HSU with the response ID
                    if (XmlDefines.XmlMessageCategory.XmlTypeMsgReq == f_hMsgBundle.m_hMessageObject.getXmlMessageCategory())
                    {
                        // Only request messages store their request ID on the softphone.
                        hVSFInfo.setCurrentRequestID(hStrResponseID);
                    }

                    writeToLog("Handle call events - end");
                    // Early exits skip this line and keep their own error code.
                    nRetCode = IxbeDor.ReturnCode.SUCCESS;
                }
                catch (Exception eCallEvents)
                {
                    e = eCallEvents;
                    nRetCode = IxbeDor.ReturnCode.EFAILURE;
                    // The full exception text goes to the log, and EFAILURE becomes the ack code.
                    writeToLog("RalleVex::CSDKCore::handleCallEvents" + " -  Exception occured : " + e.ToString());
                }
            }

            FUNC_END:

            return nRetCode;
        }

        private bool IsDWODevice()
        {
            // True when the default headset model name, compared in lowercase, contains any of
            // three fixed substrings. Callers use it to add pauses of 100 ms or 1.5 s for those
            // models.
            if (!String.IsNullOrEmpty(m_hHSManager.getDefaultHeadsetModel()))
            {
                if ((m_hHSManager.getDefaultHeadsetModel().ToLower().Contains("fenlanix dect")) || (m_hHSManager.getDefaultHeadsetModel().ToLower().Contains("fenlanix sd")) ||
                    (m_hHSManager.getDefaultHeadsetModel().ToLower().Contains("fenlanix d 10"))) 
                {
                    return true;
                }
            }
            return false;
        }
		
        /// <summary>
        /// Creates the call object. Determines the current state of the CSDK call
        /// and update.
        /// </summary>
        private CVSFCall createCallObject(String f_hStrSFID, String f_hStrCallID, bool f_boCallIsIncoming, bool f_boConferenceCall, String f_hStrConfCallID, ref IxbeDor.ReturnCode f_eReturnCode)
        {
            // Returns null, with f_eReturnCode set to EINVALID_PARAMETER or EINVALID_CLIENTID,
            // when the softphone ID is empty, both call and conference IDs are empty, or the
            // softphone is not registered. Otherwise a new call object is returned, ringing for
            // incoming calls and connected otherwise; callers add it to the list.
            CVSFCall hCall = null;
            bool boValidFlag = false;
            CVSFInfo hSF = null;
            IxbeDor.CallState eCallState;

            this.writeToLog("Create call object - start");

            hCall = null;
            f_eReturnCode = IxbeDor.ReturnCode.SUCCESS;

            // f_hStrCallID will be empty for a conference call
            if ((String.IsNullOrEmpty(f_hStrSFID)))
            {
                f_eReturnCode = IxbeDor.ReturnCode.EINVALID_PARAMETER;
                this.writeToLog("Message is invalid");
                goto FUNC_END;
            }
            else if(((String.IsNullOrEmpty(f_hStrCallID))&&(String.IsNullOrEmpty(f_hStrConfCallID))))
            {
                f_eReturnCode = IxbeDor.ReturnCode.EINVALID_PARAMETER;
                this.writeToLog("Message is invalid");
                goto FUNC_END;
            }

            boValidFlag = CSDKCoreAuxFuncns.isValidSoftphone(f_hStrSFID, m_hlstRegisteredSF);
            if (false == boValidFlag)
            {
                f_eReturnCode = IxbeDor.ReturnCode.EINVALID_CLIENTID;
                this.writeToLog("Client invalid");
                goto FUNC_END;
            }

            hSF = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, m_hlstRegisteredSF);
            eCallState = IxbeDor.CallState.EINVALID;

            if ((true == f_boCallIsIncoming))
            {
                /// The call event may be asynchronous to the app state,
                /// hence an incoming call is always ringing.
                eCallState = IxbeDor.CallState.ERINGING;
            }
            else
            {
                eCallState = IxbeDor.CallState.ECS_CONNECTED;
            }
            hCall = new CVSFCall(f_hStrSFID, f_hStrCallID, eCallState, f_boCallIsIncoming, f_boConferenceCall, f_hStrConfCallID);

            writeToLog("Create call object - end");
            
            FUNC_END:

            return hCall;
        }

        private void manageAppState()
        {
            // Recomputes the app state after a call has gone. Offhook stays unchanged while a call
            // is connected or an outgoing call is active. Otherwise, on the headset route, the
            // headset ends the active call in one of three ways, 475 ms pass and the app mute is
            // reset. Finally a ringing call makes the state Ringing, anything else Idle.
            bool boIsHIDDevice;
            if (SDKCoreState.EOffhook == getAppState())
            {
                if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED))
                {
                    goto FUNC_END;
                }
                if (true == CSDKCoreAuxFuncns.isActiveOutgoingCall(m_hlstCallObjects))
                {
                    goto FUNC_END;
                }
                if (true == informHeadsetOfEvent())
                {
                    if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING))
                    {
                        if (true == informHeadsetOfEvent())
                        {
                            // Devices for which isThisCapricornDevice is true get 1 s before and
                            // 1.35 s after endCallWhenAnotherRinging; other devices get 37 ms
                            // after. These pauses suspend the form's thread, so no posted message
                            // is handled meanwhile.
                            boIsHIDDevice = m_hHSManager.isThisCapricornDevice();
                            if (true == boIsHIDDevice)
                            {
                                Sleep(1000);
                            }
                            m_hHSManager.endCallWhenAnotherRinging();
                            /// This delay is important for supporting swich between active and incoming
                            /// calls as the existing call is ringing and the incoming call state is also 
                            /// ringing and state manager quickly informs offhook and ringing
                            if (true == boIsHIDDevice)
                            {
                                Sleep(1350);
                            }
                            else
                            {
                                Sleep(37);
                            }
                        }
                    }
                    else if (0 < m_nHeldCallCount)
                    {
                        // Held calls left: only the active call is ended, provided the list is not
                        // empty.
                        if ((true == informHeadsetOfEvent()) && (m_hlstCallObjects.Count > 0))
                        {
                            m_hHSManager.endActiveWhenCallOnHold();
                        }
                    }
                    else
                    {
                        // No ringing and no held calls: the headset call is ended.
                        m_hHSManager.endCall();
                    }

                    Sleep(475);
                    
                    m_boAppMuteState = false;
                }
            }

            // Nothing above changes the state, so this applies only when the method was entered in
            // Ringing. The headset rejects and 500 ms pass before the ringing check below.
            if ((SDKCoreState.ERinging == getAppState()) && (true == informHeadsetOfEvent()))
            {
                m_hHSManager.rejectCall();
                Sleep(500);
            }
            // Example: Offhook with one held call and nothing connected or ringing ends the active
            // headset call, waits 475 ms and lands in Idle. A remaining ringing call instead rings
            // the headset again and lands in Ringing.
            if (CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING))
            {
                writeToLog("Set Application state to RINGING");
                if (informHeadsetOfEvent())
                {
                    m_hHSManager.inComingCall();
                }
                setAppState(SDKCoreState.ERinging);
            }
            else
            {
                writeToLog("Set Application state to IDLE");
                setAppState(SDKCoreState.EIdle);
            }

            FUNC_END:

            return;
        }

        private void setAppState(SDKCoreState f_eAppState)
        {
            m_eCoreState = f_eAppState;
            return;
        }

        private SDKCoreState getAppState()
        {
            SDKCoreState eCoreState = m_eCoreState;
            return eCoreState;
        }

        private bool informHeadsetOfEvent()
        {
            // True only when the headset manager exists and HSU is not connected; callers then
            // drive the headset themselves. False sends the event to HSU instead. While HSU is
            // still connecting the result is true, and after freeAllResources it is false.
            int nHeadSetNull = 0;
            bool boInformHeadset;
            if (null != m_hHSManager)
            {
                   nHeadSetNull = 1;
            }
            
            if (0 == nHeadSetNull || m_boConnectedToHSU)
            {
                boInformHeadset = false;
            }
            else
            {
                boInformHeadset = true;
            }

            return boInformHeadset;
        }

        private void getMuteStateOfAllVSF()
        {
            // The app mute state becomes whatever getAllVSFMuteStatus combines from every
            // registered softphone.
            m_boAppMuteState = CSDKCoreAuxFuncns.getAllVSFMuteStatus(m_hlstRegisteredSF);
            return;
        }

        private string getNextResponseID()
        {
            // Pre-increment makes the first ID "1". The uint counter is cast to int, so past
            // int.MaxValue the text is negative in the default unchecked context.
            String hResponseID = null;
            m_nResponseID++;
            int nResponse = (int)m_nResponseID;
            hResponseID = nResponse.ToString();

            return hResponseID;
        }

        private void actAsHSUIsStarted(Int64 f_nHSUListenerHandle)
        {
            CVSFInfo hCurrentClient = null;
            this.writeToLog("HSU started");
            // The handle comes from wParam of the HSU started message. A zero handle is stored but
            // gets no reply.
            this.m_hHSUListener = new IntPtr(f_nHSUListenerHandle);
            if (IntPtr.Zero != m_hHSUListener)
            {
                IntPtr hSelf = this.Handle;
                // The reply carries this form's handle so that HSU can post back.
                PostMessage(m_hHSUListener, (uint)IxbeDor.CWinMsgDef.WM_SFSDK_HSU_CONNECTED, (uint)hSelf.ToInt64(), 0);
            }
            // The headset manager is told HSU is connected before any softphone is announced.
            m_hHSManager.disconnectUSBAsHSUConnected();
            // With softphones registered, the first one is announced and the state is connecting
            // rather than connected, so informHeadsetOfEvent still picks the headset manager. With
            // none registered, HSU counts as connected at once.
            if (0 < m_hlstRegisteredSF.Count)
            {
                m_boConnectingToHSU = true;
                m_boConnectedToHSU = false;

                hCurrentClient = m_hlstRegisteredSF[0];
                sendMessageToHSU(hCurrentClient.getSoftphoneID(), (int)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED, 0, 0);
            }
            else
            {
                m_boConnectedToHSU = true;
            }
        }

        private void actAsHSUExiting()
        {
            this.writeToLog("HSU exiting");
            // HSU gone: both flags drop, the headset manager reconnects to the USB stack and every
            // softphone drops its HSU adapter handle, so informHeadsetOfEvent picks the headset
            // manager again.
            this.m_hHSUListener = IntPtr.Zero;
            m_boConnectedToHSU = false;
            m_boConnectingToHSU = false;
            m_hHSManager.connectToUSBStack();

            foreach (CVSFInfo hSFInfo in m_hlstRegisteredSF)
            {
                hSFInfo.removeHSUAdapterHandle();
            }
        }

        private void sendMessageToHSU(String f_hStrSFID, int f_nMsgToSend, int l_nwParam, int l_nlParam)
        {
            CVSFInfo hCurrentClient = null;

            // An empty softphone ID is accepted only for EHSU_VSF_CONNECTED, and nothing is posted
            // unless HSU is connected or connecting.
            if (((String.IsNullOrEmpty(f_hStrSFID))) && (f_nMsgToSend != (int)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED))
            {
                return;
            }

            if ((false == m_boConnectedToHSU) && (false == m_boConnectingToHSU))
            {
                return;
            }
            hCurrentClient = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, m_hlstRegisteredSF);
            // The softphone ID string is converted to an int and sent as lParam.
            Int32 hCshId = Convert.ToInt32(hCurrentClient.getSoftphoneID());
            // EHSU_VSF_CONNECTED posts two messages to the HSU listener, the plug-in handle and
            // then the capability flags, both tagged with the softphone ID. Any other code goes to
            // that softphone's own HSU adapter window with the given wParam and lParam.
            if(PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED == (PelteZaHSDefines.HSUMessageCodes)f_nMsgToSend)
            {
                Int64 hEvtHandle = hCurrentClient.getPluginHandle();
                PostMessage(m_hHSUListener, (uint)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED, (uint)hEvtHandle, hCshId);

                int vSfPluginCapabilities = hCurrentClient.getSoftphoneCapabilities();
                PostMessage(m_hHSUListener, (uint)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CAPABILITIES,
                   (uint)vSfPluginCapabilities, hCshId);
            }
            else
            {
                IntPtr hHSUAdapterHandle = hCurrentClient.getHSUAdapterHandle();
                PostMessage(hHSUAdapterHandle, (uint)f_nMsgToSend, (uint)l_nwParam, l_nlParam);
            }
        }

        private void sendMessageToHSU(int f_nMessageToSend, int f_nVSFID)
        {

            // This overload posts only when the listener handle is known and HSU is fully
            // connected, with the softphone ID as lParam.
            if ((IntPtr.Zero != m_hHSUListener) && (true == m_boConnectedToHSU))
            {

                PostMessage(m_hHSUListener, (uint)f_nMessageToSend, 0, f_nVSFID);
            }
        }

        /// <summary>
        /// Register the messages that are used between the plug-in and SDK
        /// and also SDK and HSU.
        /// </summary>
        private void registerMessages()
        {
            // Each call fills one message ID field through ref. WndProc compares incoming messages
            // against these four fields, and the constructor calls this before the listener
            // starts.
            registerWindowsMessage(IxbeDor.CSDKStringDefines.TCP_PORT_OPENED_MESSAGE, ref m_nPortOpenedMsg);
            registerWindowsMessage(IxbeDor.CSDKStringDefines.VENDOR_SOFTPHONE_STARTED_MESSAGE, ref m_nVSFStartedMsg);
            registerWindowsMessage(IxbeDor.CSDKStringDefines.INFORM_SDK_HSU_STARTED_MESSAGE, ref m_nHSUStartedMsg);
            registerWindowsMessage(IxbeDor.CSDKStringDefines.INFORM_SDK_EXITING_HSU_MESSAGE, ref m_nExitingHSUMsg);
        }

        /// <summary>
        /// Starts the log manager, sets the log enable status and creates a logger.
        /// </summary>
        private void enableLogging()
        {
            // Sets the global log enable option, then replaces any existing log manager with a new
            // one writing "SDKLogs" into the logs folder, disposing the old one first.
            String hStrLogFolderPath = null;

            CLogManagerOptions hLogOption = CLogManagerOptions.getInstance();
            hLogOption.setLogEnableStatus(true);
            hStrLogFolderPath = CCommonUtilities.getLogsFolder();
            if (null != m_hLogManager)
            {
                m_hLogManager.Dispose();
            }
            m_hLogManager = new CLogManager(hStrLogFolderPath, "SDKLogs");
        }

        /// <summary>
        /// Disable the logs
        /// </summary>
        private void disableLogging()
        {
            /// If settings file is set to enable logging on SDK start up then ignore
            /// disable log message received from client
            if (false == m_boLogSetting)
            {
                // Runs only when the PDS setting is off. The log manager is disposed and nulled,
                // after which writeToLog does nothing.
                IDisposable hDisposable = m_hLogManager as IDisposable;
                if (null != hDisposable)
                {
                    hDisposable.Dispose();
                }
                m_hLogManager = null;
            }
        }

        /// <summary>
        /// Sets mute status for all vendor soft phones to be the same
        /// </summary>
        private void setAllVSFMuteStatus(Boolean f_boMuteStatus)
        {
            // Walks the call list, not the softphone list, so a softphone with two calls gets the
            // event twice and one with no calls gets none. For each call, the softphone's flag is
            // set, an event is built with the active device's USB path and sent if the socket is
            // connected; a send error is logged and the loop goes on.
            Boolean boMuteApp = true;
            Socket hClientSock = null;
            byte[] hClientBytes = null;
            CVSFInfo hVSFInfo = null;
            String hStrConferenceFlag;
            Exception eSetMute = null;

            hStrConferenceFlag = String.Empty;
            hClientBytes = null;

            foreach (CVSFCall hCalls in m_hlstCallObjects)
            {
                hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hCalls.getSoftphoneID(), m_hlstRegisteredSF);

                hStrConferenceFlag = String.Empty;

                if (null == hVSFInfo)
                {
                    continue;
                }

                hVSFInfo.setMuteStatus(f_boMuteStatus);

                if (null != m_hHSManager.getActiveDevice())
                {
                    hStrConferenceFlag = m_hHSManager.getActiveDevice().m_hStrUSBHSPath;
                }

                /// let the vendor soft phone know of the mute requirement
                if (boMuteApp == f_boMuteStatus)
                {
                    // boMuteApp stays true, so true selects the mute event and false the unmute
                    // event.
                    hClientBytes = CSDKCoreAuxFuncns.sendMuteSFEvent(hCalls.getSoftphoneID(), m_hlstRegisteredSF, hStrConferenceFlag);
                }
                else
                {
                    hClientBytes = CSDKCoreAuxFuncns.sendUnmuteSFEvent(hCalls.getSoftphoneID(), m_hlstRegisteredSF, ref hStrConferenceFlag);
                }

                try
                {
                    hClientSock = hVSFInfo.getClientSocket();
                    if ((null != hClientSock) && (true == hClientSock.Connected) && (null != hClientBytes))
                    {
                        hClientSock.Send(hClientBytes);
                    }
                }
                catch (Exception eClient)
                {
                    eSetMute = eClient;
                    writeToLog(eSetMute.Message);
                }
            }

            return;
        }

        /// <summary>
        /// Terminates completely the connection to a specific vendor softphone
        /// </summary>
        private bool terminateVSFConnection(CParsedMessageBundle f_hMsgBundle, String f_hStrSFID, ref IxbeDor.ReturnCode f_nReturnCode)
        {
            // Ends one softphone's calls, detaches it from HSU and removes it. f_hMsgBundle, when
            // given, supplies the ID; otherwise f_hStrSFID does. Calls are touched only when some
            // are held or the app is not Idle. SUCCESS is written to f_nReturnCode only when
            // removal succeeds; otherwise the caller's code is left as it was.
            String hStrSFID = null;
            CVSFInfo hVSFInfo = null;
            int nCallID = 0;
            List<int> nCallsToRemove = new List<int>();
            bool boRetVal;

            BravaRio.CReqTerminateConnection hReqTerminateConnet = null;

            hStrSFID = null;
            hVSFInfo = null;
            nCallsToRemove = new List<int>();

            if (null != f_hMsgBundle)
            {
                hReqTerminateConnet = f_hMsgBundle.m_hMessageObject as BravaRio.CReqTerminateConnection;
                hStrSFID = hReqTerminateConnet.m_hStrSoftPhoneId;
            }
            else
            {
                hStrSFID = f_hStrSFID;

            }
            if ((m_nHeldCallCount > 0) || (SDKCoreState.EIdle != m_eCoreState))
            {
                hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);
                // Iterates over a ToArray snapshot. Matching calls are only collected by number
                // here and removed after manageAppState.
                foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                {
                    // Conference calls are keyed by conference ID and others by call ID, both
                    // parsed as ints.
                    nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                    if (hCalls.getSoftphoneID() == hStrSFID)
                    {
                        nCallsToRemove.Add(nCallID);

                        // A held call lowers the held count. With other calls present the headset
                        // leaves hold mode, otherwise it unholds and ends; the call is marked
                        // EENDED either way.
                        if (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState())
                        {
                            m_nHeldCallCount--;
                            if (m_hlstCallObjects.Count > 1)
                            {
                                m_hHSManager.callOnHoldEnded();
                                hCalls.setCallState(IxbeDor.CallState.EENDED);
                            }
                            else
                            {
                                m_hHSManager.unHoldCall(m_nHeldCallCount);
                                m_hHSManager.endCall();
                                hCalls.setCallState(IxbeDor.CallState.EENDED);

                            }
                        }
                        else if ((SDKCoreState.EOffhook == getAppState()) || (SDKCoreState.ERinging == getAppState()))
                        {
                            // Offhook ends the headset call and marks EENDED; Ringing rejects and
                            // marks ECS_REJECTED.
                            if (SDKCoreState.EOffhook == getAppState())
                            {
                                m_hHSManager.endCall();
                                /// Update the call status to ended so that call will be deleted
                                hCalls.setCallState(IxbeDor.CallState.EENDED);
                            }
                            else
                            {
                                /// If call is in ringing then if terminate is requested then 
                                /// the incoming call is rejected
                                m_hHSManager.rejectCall();
                                hCalls.setCallState(IxbeDor.CallState.ECS_REJECTED);

                            }
                        }
                        if (true == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform headset of event");
                        }
                        else
                        {
                            // On the HSU route, HSU hears not-answered for a ringing call and
                            // ended for a connected or held one, reading the state after the
                            // changes above.
                            this.writeToLog("Inform HSU of event");

                            /// Report disconnection according to call status
                            if (IxbeDor.CallState.ERINGING == hCalls.getCallState())
                            {
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_REJNOANS, false, nCallID);
                            }
                            else if ((IxbeDor.CallState.ECS_CONNECTED == hCalls.getCallState()) || (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState()))
                            {
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_ENDED, hCalls.isConferenceCall(), nCallID);
                            }
                            
                        }
                        hVSFInfo.setMuteStatus(false);
                        getMuteStateOfAllVSF();
                    }
                }

                // manageAppState runs once, after all of this softphone's calls are handled and
                // before any is removed from the list.
                manageAppState();

                // Each collected number removes the first call in the list that has that number.
                foreach (int Ids in nCallsToRemove)
                {
                    foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                    {
                        nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                        if (nCallID == Ids)
                        {
                            m_hlstCallObjects.Remove(hCalls);
                            break;
                        }
                    }
                }
            }

            // first disconnect the plug-in to HSFP connection
            disconnectVSFToHSU(hStrSFID);
           
            // now free-up soft phone resources
            boRetVal = CSDKCoreAuxFuncns.removeSoftphoneFromList(hStrSFID, m_hlstRegisteredSF);
            
            if (boRetVal == true)
            {
                f_nReturnCode = IxbeDor.ReturnCode.SUCCESS;
            }

            /// if there no softphones then the application
            /// closes itself.
            if (0 >= m_hlstRegisteredSF.Count)
            {
                // Removing the last registered softphone ends the whole application through
                // Application.Exit.
                Application.Exit();
            }

            return boRetVal;
        }

        /// <summary>
        /// Terminates complete the connection to a specific vendor softphone
        /// </summary>
        private bool cleanUpSFConnection(CParsedMessageBundle f_hMsgBundle, String f_hStrSFID, ref IxbeDor.ReturnCode f_nReturnCode)
        {
            // Same call clean-up and removal as terminateVSFConnection, with these differences:
            // manageAppState runs after each matching call, non-held calls get endCall in Offhook
            // or Ringing plus a headset reject in Offhook, call states are not changed, and there
            // is no Application.Exit step. processMessage uses it when a new ID is already
            // registered.
            String hStrSFID = null;
            CVSFInfo hVSFInfo = null;
            List<int> nCallsToRemove = null;
            int nCallID = 0;
            bool boRetVal;

            BravaRio.CReqTerminateConnection hReqTerminateConnet = null;

            hStrSFID = null;
            hVSFInfo = null;
            nCallsToRemove = new List<int>();

            if (null != f_hMsgBundle)
            {
                hReqTerminateConnet = f_hMsgBundle.m_hMessageObject as BravaRio.CReqTerminateConnection;
                hStrSFID = hReqTerminateConnet.m_hStrSoftPhoneId;
            }
            else
            {
                hStrSFID = f_hStrSFID;

            }
            

            if ((m_nHeldCallCount > 0) || (SDKCoreState.EIdle != m_eCoreState))
            {
                hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);
                foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                {
                    nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                    if (hCalls.getSoftphoneID() == hStrSFID)
                    {
                        nCallsToRemove.Add(nCallID);

                        if (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState())
                        {
                            m_nHeldCallCount--;
                            if (m_hlstCallObjects.Count > 1)
                            {
                                m_hHSManager.callOnHoldEnded();

                            }
                            else
                            {
                                m_hHSManager.unHoldCall(m_nHeldCallCount);
                                m_hHSManager.endCall();

                            }

                        }
                        else
                        {
                            if ((SDKCoreState.EOffhook == getAppState()) || (SDKCoreState.ERinging == getAppState()))
                            {
                                m_hHSManager.endCall();
                            }
                            if ((true == informHeadsetOfEvent())&&
                                (SDKCoreState.EOffhook == getAppState()))
                            {
                                m_hHSManager.rejectCall();
                            }
                        }

                        manageAppState();

                        if (true == informHeadsetOfEvent())
                        {
                            this.writeToLog("Inform headset of event");
                        }
                        else
                        {
                            this.writeToLog("Inform HSU of event");
                            /// Report disconnection according to call status
                            if (IxbeDor.CallState.ERINGING == hCalls.getCallState())
                            {
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_REJNOANS, false, nCallID);
                            }
                            else if ((IxbeDor.CallState.ECS_CONNECTED == hCalls.getCallState())|| (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState()))
                            {
                                hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_ENDED, hCalls.isConferenceCall(), nCallID);
                            }

                        }
                        hVSFInfo.setMuteStatus(false);
                        getMuteStateOfAllVSF();
                    }
                }

                foreach (int Ids in nCallsToRemove)
                {
                    foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                    {
                        nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                        if (nCallID == Ids)
                        {
                            m_hlstCallObjects.Remove(hCalls);
                            break;
                        }
                    }
                }
            }
            nCallsToRemove.Clear();

            disconnectVSFToHSU(hStrSFID);
            boRetVal = CSDKCoreAuxFuncns.removeSoftphoneFromList(hStrSFID, m_hlstRegisteredSF);
            
            if(boRetVal == true)
            {
                f_nReturnCode = IxbeDor.ReturnCode.SUCCESS;
            }

            return boRetVal;
        }


        private void handleHeadsetConnected(CHeadsetInfo f_hCHeadsetInfo)
        {
            // Tells every registered softphone that a headset connected. With no softphone
            // registered, the headset is queued in m_hLstConnEvts for populateConnEvts; execution
            // still sets m_boHeadsetConnected and builds the event, and the send loop then has no
            // softphone to visit.
            Socket hClientSocket;
            byte[] ackBytes = null;
            Exception eHeadsetConn = null;
            String hEventData = null;

            try
            {
                if (null == m_hlstRegisteredSF || 0 == m_hlstRegisteredSF.Count || null == f_hCHeadsetInfo)
                {
                    if((null != f_hCHeadsetInfo) && (null == m_hlstRegisteredSF || 0 == m_hlstRegisteredSF.Count))
                    {
                        // No softphone is logged in yet, so queue the connected event.
                        writeToLog("No softphone is logged in. Hence not handling handleHeadsetConnected event");
                        if (null != m_hLstConnEvts)
                            m_hLstConnEvts.Add(f_hCHeadsetInfo);
                    }
                    else
                    {
                        writeToLog("headset received in argument is null. Hence not handling handleHeadsetConnected event");
                    }
                }

                /// Update the status
                m_boHeadsetConnected = true;
                // The event is built once, and the same bytes go to each softphone whose socket is
                // connected. A send error is logged and ends the loop.
                ackBytes = CSDKCoreAuxFuncns.sendHSConnecnEvent(true, f_hCHeadsetInfo, ref hEventData);

                if (null == ackBytes)
                {
                    writeToLog("Error forming HS connected event");
                    goto FUNC_END;
                }
                foreach (CVSFInfo hTempVSFInfo in m_hlstRegisteredSF)
                {
                    writeToLog(String.Format("Informing {0} HS connected", hTempVSFInfo.getSoftphoneName()));

                    hClientSocket = hTempVSFInfo.getClientSocket();
                    if ((null != hClientSocket) && (true == hClientSocket.Connected))
                    {
                        hClientSocket.Send(ackBytes);
                    }
                }
            }
            catch (Exception eConn)
            {
                eHeadsetConn = eConn;
                writeToLog(eHeadsetConn.Message);
            }

            FUNC_END:
            return;
        }

        private void handleHeadsetDisconnected(CHeadsetInfo f_hCHeadsetInfo)
        {
            // With no softphone registered, the matching queued connected event is removed and
            // nothing is sent, so a connect followed by a disconnect before any login leaves
            // nothing queued. Otherwise m_boHeadsetConnected is cleared, a disconnected event goes
            // to every connected softphone socket and the event text is logged.
            Socket hClientSocket;
            byte[] ackBytes = null;
            Exception eHeadsetConn = null;
            String hEventData = null;

            try
            {
                if (null == m_hlstRegisteredSF || 0 == m_hlstRegisteredSF.Count || null == f_hCHeadsetInfo)
                {
                    if ((null != f_hCHeadsetInfo) && (null == m_hlstRegisteredSF || 0 == m_hlstRegisteredSF.Count))
                    {
                        // No softphone is logged in, so drop the queued connected event.
                        writeToLog("No softphone is logged in. Hence not handling handleHeadsetConnected event");
                        if (null != m_hLstConnEvts)
                            m_hLstConnEvts.Remove(f_hCHeadsetInfo);
                        goto FUNC_END;
                    }

                    writeToLog("headset received in argument is null. Hence not handling handleHeadsetConnected event");
                }

                m_boHeadsetConnected = false;
                ackBytes = CSDKCoreAuxFuncns.sendHSConnecnEvent(false, f_hCHeadsetInfo, ref hEventData);

                if (null == ackBytes)
                {
                    writeToLog("Error forming HS connected event");
                    goto FUNC_END;
                }

                foreach (CVSFInfo hTempVSFInfo in m_hlstRegisteredSF)
                {
                    writeToLog(String.Format("Informing {0} HS disconnected", hTempVSFInfo.getSoftphoneName()));

                    hClientSocket = hTempVSFInfo.getClientSocket();
                    if ((null != hClientSocket) && (true == hClientSocket.Connected))
                    {
                        hClientSocket.Send(ackBytes);
                    }
                }

                this.writeToLog(hEventData);
            }
            catch (Exception eConn)
            {
                eHeadsetConn = eConn;
                writeToLog(eHeadsetConn.Message);
            }

            FUNC_END:
            return;
        }

        /// <summary>
        /// Handles the headset connection events queued while no softphone was logged in
        /// </summary>
        private void populateConnEvts()
        {
            // Replays each queued headset with a 500 ms pause before each call, so three queued
            // events take at least 1.5 s. The list is cleared only after the loop, because
            // changing a List<T> during foreach throws.
            CHeadsetInfo hCHeadsetInfo = null;

            foreach (CHeadsetInfo hCHeadsetInfoIter in m_hLstConnEvts)
            {
                hCHeadsetInfo = hCHeadsetInfoIter;
                Sleep(500);
                handleHeadsetConnected(hCHeadsetInfo);
            }
            m_hLstConnEvts.Clear();
        }

        /// <summary>
        /// This function is use to set the Active niche state to 0,
        /// so un-attach any SDK call's audio from the device
        /// and mute is false,
        /// and incoming call status is false
        /// </summary>
        private void setActiveHSToIdle()
        {
            // Does nothing unless the headset manager reports this device as active. Otherwise it
            // marks the device inactive and passes the call state to setDeviceState, with mute
            // false and the final flag true. Example: Offhook with one held and one connected call
            // gives (false, true, false, true, true).
            bool boRingStatus = false;
            bool boHoldStatus = false;
            bool boMuteStatus = false;
            bool boCallStatus = false;


            if (false == m_hHSManager.getThisDeviceState())
            {
                goto FUNC_END;
            }

            m_hHSManager.setThisDeviceAsActive(false);

            if (SDKCoreState.EIdle == getAppState())
            {
                if (0 < m_nHeldCallCount)
                {
                    boHoldStatus = true;
                }
            }
            else if (SDKCoreState.ERinging == getAppState())
            {
                // Ringing reports ringing plus any held calls; Idle reports only held calls.
                boRingStatus = true;
                if (0 < m_nHeldCallCount)
                {
                    boHoldStatus = true;
                }
            }
            else if (SDKCoreState.EOffhook == getAppState())
            {
                if (0 < m_nHeldCallCount)
                {
                    boHoldStatus = true;
                }
                // Offhook reports held calls, ringing when a call rings, after a 37 ms pause, and
                // always an active call.
                if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING))
                {
                    boRingStatus = true;
                }

                if (true == boRingStatus)
                {

                    Sleep(37);
                }

                boCallStatus = true;


            }

            /// this function needs to be called here as it has a check for 
            /// current headset status 1 and sets the new status of the headset
            /// accordingly.
            m_hHSManager.setDeviceState(boMuteStatus, boHoldStatus, boRingStatus, boCallStatus, true);

            FUNC_END:

            return;
        }

        /// <summary>
        /// This function will make the device which ever needs to be active as the 
        /// active device and other device to be in Idle state.
        /// </summary>
        private void setNewDeviceAsActive(String f_hStrNewDevice, String f_hStrSFId, bool f_boIsDeviceChanged, DeviceChangeReqMode f_eIsOffhookEvent)
        {
            // Makes a device active, first setting its path as default when f_boIsDeviceChanged is
            // true, then builds the state for setDeviceState with the final flag false. Held calls
            // set the hold flag; Offhook sets the call flag and takes the mute flag from
            // f_hStrSFId's softphone.
            bool boMuteStatus = false;
            bool boHoldStatus = false;
            bool boRingStatus = false;
            bool boCallStatus = false;
            String hLastEvent = null;
            byte[] ackBytes = null;

            CVSFCall hActiveCall = null;
            if (true == f_boIsDeviceChanged)
            {
                m_hHSManager.setThisHeadsetPathAsDefault(f_hStrNewDevice);
            }
            m_hHSManager.setThisDeviceAsActive(true);

            if (m_nHeldCallCount > 0)
            {
                boHoldStatus = true;
            }

            // With a ringing call, any mode other than EUnknownEvent answers it unless calls are
            // held while Offhook: the connected call goes on hold, the ringing call becomes
            // connected, Ringing turns Offhook and the accept event goes to its softphone.
            // EUnknownEvent, the mode this file passes, only sets the ring flag.
            if (true == CSDKCoreAuxFuncns.isThereACallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING))
            {
                if (DeviceChangeReqMode.EUnknownEvent != f_eIsOffhookEvent)
                {
                    /// Off-hook event received on an active device with held calls
                    /// while the app is off-hook is ignored.
                    if ((0 >= m_nHeldCallCount) || (SDKCoreState.EOffhook != getAppState()))
                    {
                        hActiveCall = null;
                        hActiveCall = CSDKCoreAuxFuncns.getCallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ECS_CONNECTED);
                        if (null != hActiveCall)
                        {
                            hActiveCall.setCallState(IxbeDor.CallState.ECS_ON_HOLD);
                            m_nHeldCallCount++;

                            boHoldStatus = true;
                        }

                        hActiveCall = null;
                        hActiveCall = CSDKCoreAuxFuncns.getCallOfThisState(m_hlstCallObjects, IxbeDor.CallState.ERINGING);

                        if (null != hActiveCall)
                        {
                            hActiveCall.setCallState(IxbeDor.CallState.ECS_CONNECTED);
                        }

                        /// The call is accepted by this off-hook, so update state to offhook
                        if (SDKCoreState.ERinging == getAppState())
                        {
                            setAppState(SDKCoreState.EOffhook);

                        }

                        hLastEvent = String.Empty;
                        CSDKCoreAuxFuncns.sendCallEventForDevChange("EvtInCallAcceptedOnOffhook",
                            hActiveCall.getSoftphoneID(), hActiveCall.getCallID(), hActiveCall.isConferenceCall(), hActiveCall.getConfCallID(), m_hlstRegisteredSF, ref hLastEvent, m_hHSManager.getActiveDevice());
                    }
                }
                else
                {
                    //in dev change scenarios , bring ringing to idle
                    boRingStatus = true;
                }
            }
            else
            {
                // With no ringing call, an off-hook mode sends an off-hook event to the softphone
                // in m_hStrOffHookSFID with the next response ID.
                if (DeviceChangeReqMode.EUnknownEvent != f_eIsOffhookEvent)
                {
                    hLastEvent = String.Empty;
                    ackBytes = CSDKCoreAuxFuncns.sendOffHookEvent(m_hStrOffHookSFID, getNextResponseID(),
                        m_hlstRegisteredSF, ref hLastEvent, m_hHSManager.getActiveDevice());
                }
            }

            if (SDKCoreState.EOffhook == getAppState())
            {
                boCallStatus = true;
                boMuteStatus = getMuteStatusAsPerSoftPhone(f_hStrSFId);
            }
            /// this function needs to be called here as it has a check for 
            /// current headset status 1 and sets the new status of the headset
            /// accordingly.
            m_hHSManager.setDeviceState(boMuteStatus, boHoldStatus, boRingStatus, boCallStatus, false);

            return;
        }

        private void writeActiveDevicePIDForHSU(String f_hStrDevicePID)
        {
            String hTargetDirectoryPath = null;
            String hTargetfilePath = null;
            System.IO.StreamWriter file = null;

            // The file is created or overwritten with one line: the device path, or an empty line
            // when no device is active. A missing folder makes the StreamWriter constructor throw,
            // which handleCallEvents turns into EFAILURE.
            hTargetDirectoryPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CPeltezaStrings.ORGANIZATION_FOLDER_NAME + "\\" + IxbeDor.CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME + "\\";
            hTargetfilePath = String.Format("{0}\\{1}", hTargetDirectoryPath, IxbeDor.CSDKStringDefines.ACTIVE_DEVICE_INFO_FILENAME);

            file = new System.IO.StreamWriter(hTargetfilePath);
            file.WriteLine(f_hStrDevicePID);
            file.Close();
        }

        /// <summary>
        /// Gives the current mute status based on soft phone ID
        /// </summary>
        /// <param name="f_hStrSFID">SF ID to be used to find it in
        /// the list of SFs.
        /// </param>
        private bool getMuteStatusAsPerSoftPhone(String f_hStrSFID)
        {
            // Linear search by softphone ID. The first match's mute status is returned, and false
            // when there is no match or no list.
            CVSFInfo hVSFInfo = null;
            bool boMuteStatus = false;
            bool boRetVal = false;

            hVSFInfo = null;

            if (null != m_hlstRegisteredSF)
            {
                foreach (CVSFInfo hTempVSFInfo in m_hlstRegisteredSF)
                {
                    if (hTempVSFInfo.getSoftphoneID() == f_hStrSFID)
                    {
                        boMuteStatus = hTempVSFInfo.getMuteStatus();
                        break;
                    }
                }
            }

            boRetVal = boMuteStatus;

            return boRetVal;
        }

        private void setDeviceAsActiveForDNDCall()
        {
            // Only the call flag is set: not muted, nothing held or ringing, final flag false.
            this.m_hHSManager.setDeviceState(false, false, false, true, false);
        }

        /// <summary>
        /// This function will do the HS settings initialization from the HS manager.
        /// </summary>
        private void initializeHSSettings()
        {
            // Asks the headset manager to fill a fresh paired list and logs when it succeeds. A
            // null headset manager skips the call.
            List<CHeadsetInfo> hPairedList = null;

            /// check for the validation of the CHSManager
            if (null == m_hHSManager)
            {
                goto FUNC_END;
            }

            /// Get the paired headset list from the HS manager
            hPairedList = new List<CHeadsetInfo>();
            if (true == m_hHSManager.getPairedHeadsetList(hPairedList))
            {
                writeToLog("Update the paired headset list");
            }
            
            FUNC_END:
            return;
        }

        private void CleanUpCallList(String f_hStrSFID)
        {
            // Ends this softphone's calls the way cleanUpSFConnection does, but leaves the
            // softphone registered. It does nothing when the call list is empty, or when no call
            // is held and the app is Idle. handleCallEvents calls it before a first incoming call,
            // and processMessage on logout.
            List<int> nCallsToRemove = null;
            CVSFInfo hVSFInfo = null;
            int nCallID = 0;

            hVSFInfo = null;
            

            if (m_hlstCallObjects.Count > 0)
            {
                nCallsToRemove = new List<int>();

                if ((m_nHeldCallCount > 0) || (SDKCoreState.EIdle != m_eCoreState))
                {
                    hVSFInfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, m_hlstRegisteredSF);
                    foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                    {
                        nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                        if (hCalls.getSoftphoneID() == f_hStrSFID)
                        {
                            nCallsToRemove.Add(nCallID);

                            if (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState())
                            {
                                m_nHeldCallCount--;
                                if (m_hlstCallObjects.Count > 1)
                                {
                                    m_hHSManager.callOnHoldEnded();

                                }
                                else
                                {
                                    m_hHSManager.unHoldCall(m_nHeldCallCount);
                                    m_hHSManager.endCall();
                                }

                            }
                            else
                            {
                                if ((SDKCoreState.EOffhook == getAppState()) || (SDKCoreState.ERinging == getAppState()))
                                {
                                    m_hHSManager.endCall();
                                }
                                if ((true == informHeadsetOfEvent())
                                    && (SDKCoreState.EOffhook == getAppState()))
                                {
                                    m_hHSManager.rejectCall();
                                }
                            }

                            manageAppState();

                            if (true == informHeadsetOfEvent())
                            {
                                this.writeToLog("Inform headset of event");
                            }
                            else
                            {
                                this.writeToLog("Inform HSU of event");

                                /// Report disconnection according to call status
                                if (IxbeDor.CallState.ERINGING == hCalls.getCallState())
                                {
                                    hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_REJNOANS, false, nCallID);
                                }
                                else if ((IxbeDor.CallState.ECS_CONNECTED == hCalls.getCallState()) || (IxbeDor.CallState.ECS_ON_HOLD == hCalls.getCallState()))
                                {
                                    hVSFInfo.sendEventToHSU(IxbeDor.SFCallEvents.EEVT_LST_CALL_ENDED, hCalls.isConferenceCall(), nCallID);
                                }
                            }
                            hVSFInfo.setMuteStatus(false);
                            getMuteStateOfAllVSF();
                        }
                    }

                    foreach (int Ids in nCallsToRemove)
                    {
                        foreach (CVSFCall hCalls in m_hlstCallObjects.ToArray())
                        {
                            nCallID = Convert.ToInt32(hCalls.isConferenceCall() ? hCalls.getConfCallID() : hCalls.getCallID());
                            if (nCallID == Ids)
                            {
                                m_hlstCallObjects.Remove(hCalls);
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            this.Name = "CSDKCore";
            this.Text = "Fenlanix Softphone SDK";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ResumeLayout(false);
        }
        protected override void Dispose(bool f_hDisposing_boo)
        {
            // With disposing true, doClassCleanUp runs and the finally block makes sure
            // base.Dispose(true) runs even if clean-up throws. With false, the finalizer path,
            // only the base form is disposed.
            if (true == f_hDisposing_boo)
            {
                try
                {
                    this.doClassCleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }

            return;
        }
        #endregion
    }
}

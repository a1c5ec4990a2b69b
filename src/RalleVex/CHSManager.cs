using System;
using System.IO;
using System.Collections.Generic;
using PeltezaHeadset;
using PeltezaLogManager;
using TortaDex;
using ZalveLin;

namespace RalleVex
{
    /// <summary>
    /// This class provides intellegent abstraction for the applications which accesses the headsets
    /// There are different types of connectivities
    /// 1. USB Path
    /// 2. Bluetooth Multi Point
    /// 3. Bluetooth Single Point
    /// 4. WLAN
    /// 5. DECT
    /// 
    /// For the activities done in one headset, if error comes the apps do not know how to handle/open it!!!
    /// This layer will act as an interface for the applications to access the headset devices
    /// Applications can take a call on what to do during error scenario
    /// It could be an audio error Or connectivity Error
    /// Initial release has only USB support
    /// </summary>
    public partial class CHSManager : IDisposable, IHSEventListener
    {
        /// <summary>
        /// Headset status when no headset is connected
        /// </summary>
        private const int HSSTATUS_NOT_CONNECTED = 0;

        /// <summary>
        /// Headset status when a headset is connected
        /// </summary>
        private const int HSSTATUS_CONNECTED = 1;

        /// <summary>
        /// Return value when the headset is not connected
        /// </summary>
        private const int HS_NOT_CONNECTED = 1;

        /// <summary>
        /// Return value when the headset handled the call request
        /// </summary>
        private const int HS_CALL_HANDLED = 1;

        /// <summary>
        /// Return value when the headset did not handle the call request
        /// </summary>
        private const int HS_CALL_NOT_HANDLED = 0;

        /// <summary>
        /// Log manager used for logging
        /// </summary>
        public CLogManager m_hLogManager = null;

        /// <summary>
        /// Hold Active Instance of HSManager Class
        /// </summary>
        static CHSManager ms_hActiveInstance = null;

        /// <summary>
        /// Hold handle for default headset
        /// </summary>
        private CHeadsetInfo m_hDefaultHeadset = null;

        /// <summary>
        /// Hold headset status
        /// </summary>
        private int m_nHSStatus = HSSTATUS_CONNECTED;

        /// <summary>
        /// Hold pointer to upper layer for events
        /// </summary>
        private IHSEventListener m_hHSEventListener = null;

        /// <summary>
        /// Hold Active Instance of HSManager Class
        /// </summary>
        static CHSManager m_hActiveInstance = null;

        /// <summary>
        /// Hold headset list
        /// </summary>
        private List<CHeadsetInfo> m_hlstUSBHS = null;

        /// <summary>
        /// Hold pointer to abstracted usb stack layer
        /// </summary>
        private HSStackInterface.IStackInterface m_hUSBStack = null;

        /// <summary>
        /// Hold count of connected headsets
        /// </summary>
        private int m_nConnectedHSCount = 0;

        /// <summary>
        /// Flag which indicates if HS manager should ignore input reports to get it processed
        /// </summary>
        private bool m_boIgnoreInputReport = false;
        
        /// <summary>
        /// This function releases the resources of this class
        /// </summary>
        private void releaseResources()
        {
            //Free resources
            freeAllResources();
        }

        /// <summary>
        /// This function gets class instance for accessing all the APIs exported
        /// </summary>
        public static CHSManager getInstance(object f_hHSEventListener)
        {
            //Local variable
            CHSManager hInstance = null;

            // The instance is created once, and again only after freeAllResources; the listener
            // passed on later calls is ignored and the first one stays.
            if (null == m_hActiveInstance)
            {
                m_hActiveInstance = new CHSManager(f_hHSEventListener);
            }

            hInstance = m_hActiveInstance;

            return (hInstance);
        }

        /// <summary>
        /// Only the stored state is checked here, not the new value; the default headset is put on
        /// hook when leaving the not-connected state.
        /// </summary>
        public void setHeadsetStatus(int f_nHSStatus)
        {
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                if (null != m_hDefaultHeadset)
                {
                    if (null != m_hDefaultHeadset.m_hHeadset)
                    {
                        m_hDefaultHeadset.m_hHeadset.onHook();
                    }
                }
            }

            // The new state is stored after the on-hook step, so that step sees the previous
            // status.
            m_nHSStatus = f_nHSStatus;
        }

        public int getHeadsetStatus()
        {
            return (m_nHSStatus);
        }

        /// <summary>
        /// This function releases both low level and high level resources
        /// </summary>
        public void freeAllResources()
        {
            // Release order matters: the default headset first, then the list that may still
            // reference it, then the USB stack last.
            writeToLog("Freeing headset resources");

            if (null != m_hDefaultHeadset)
            {
                writeToLog("Delete default headset");
                // The default headset is also an entry in the headset list, so it is disposed here
                // while the list still holds a reference to it.
                m_hDefaultHeadset.Dispose();
                m_hDefaultHeadset = null;
            }

            if (null != m_hlstUSBHS)
            {
                writeToLog("Delete list of USB headset");
                foreach (CHeadsetInfo hHeadset in m_hlstUSBHS)
                {
                    hHeadset.Dispose();
                }
                // A generic List does not implement IDisposable, so this cast gives null; the
                // entries themselves are disposed above.
                IDisposable hDisposableList = m_hlstUSBHS as IDisposable;
                if (null != hDisposableList)
                {
                    hDisposableList.Dispose();
                }
                m_hlstUSBHS = null;
            }

            if (null != m_hUSBStack)
            {
                writeToLog("Delete USB stack");
                // The stack is disposed only if it implements IDisposable; either way the
                // reference is dropped so later calls skip it.
                IDisposable hDisposableStack = m_hUSBStack as IDisposable;
                if (null != hDisposableStack)
                {
                    hDisposableStack.Dispose();
                }
                m_hUSBStack = null;
            }

            m_hActiveInstance = null;

            writeToLog("Completed freeing headset resources");
        }

        /// <summary>
        /// This function send the mute command to the headset for applying mute on/off
        /// </summary>
        public int mute(bool f_bMuteStatus)
        {
            writeToLog("mute API");

            //Local variables
            int nRetValue = 0;

            // With no headset connected this returns HS_NOT_CONNECTED, which has the same value as
            // HS_CALL_HANDLED, so callers cannot tell the two apart.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            // With no default headset, 0 is returned; it is the only way to see that nothing was
            // sent.
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.mute(f_bMuteStatus);
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles outgoing call from PC
        /// </summary>
        public int outGoingCall()
        {
            writeToLog("outgoing call API");

            //Local variables
            int nRetValue = 0;

            // Every call-control method below starts with this early return, so none of them touch
            // the device while it is marked not connected.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            // Calls are only ever routed to the default headset, never to the other connected
            // ones.
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.outGoingCall();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles hold call from PC
        /// </summary>
        public int holdCall()
        {
            //Local variables
            int nRetValue = 0;

            // holdCall writes no log entry, unlike the other call-control methods.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            // With no default headset the result stays 0.
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.holdCall();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles unhold call from PC
        /// </summary>
        public int unHoldCall(int f_nHoldCallCount)
        {
            writeToLog("unhold call API");

            //Local variables
            int nRetValue = 0;

            // The early return comes before any device access, so the hold count is never checked
            // in this case.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            // The hold count is passed through unchanged; this class does not check its range.
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.unHoldCall(f_nHoldCallCount);
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles incoming call
        /// </summary>
        public int inComingCall()
        {
            writeToLog("incoming call API");

            //Local variables
            int nRetValue = 0;

            // The early return means the headset is never marked active while in the not-connected
            // state.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                // The device must be marked active before the incoming call is signalled, so the
                // headset takes the ring.
                m_hDefaultHeadset.m_hHeadset.setThisDeviceAsActive(true);
                nRetValue = m_hDefaultHeadset.m_hHeadset.inComingCall();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function ends call
        /// </summary>
        public int endCall()
        {
            writeToLog("endCall API");

            //Local variables
            int nRetValue = 0;

            // The result is 1 when not connected and 0 when there is no default headset.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.endCall();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// End call in case another is ringing
        /// </summary>
        public int endCallWhenAnotherRinging()
        {
            writeToLog("endCallWhenAnotherRinging API");

            //Local variables
            int nRetValue = 0;

            // This follows the same return rules as endCall.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.endCallWhenAnotherRinging();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// End active call when another is on HS hold
        /// </summary>
        public int endActiveWhenCallOnHold()
        {
            writeToLog("endActiveWhenCallOnHold API");

            //Local variables
            int nRetValue = 0;

            // This follows the same return rules as endCall.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.endActiveWhenCallOnHold();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles ending of the call when there is waiting call
        /// </summary>
        public int callOnHoldEnded()
        {
            writeToLog("callOnHoldEnded API");

            //Local variables
            int nRetValue = 0;

            // This follows the same return rules as endCall.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.callOnHoldEnded();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles rejecting incoming call
        /// </summary>
        public int rejectCall()
        {
            writeToLog("reject call API");

            //Local variables
            int nRetValue = HS_NOT_CONNECTED;

            // The result starts as HS_NOT_CONNECTED, so a missing default headset also reports 1,
            // unlike the other call methods.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.rejectCall();
            }

            return (nRetValue);
        }

        /// <summary>
        /// This function handles accepting of incoming call
        /// </summary>
        public int acceptIncomingCall()
        {
            writeToLog("accept incoming API");

            //Local variables
            int nRetValue = 0;
            bool boRetStatus = false;

            // Here 1 means both "not connected" and "handled", because both constants share the
            // value 1.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                // Any device result other than 1 becomes HS_CALL_NOT_HANDLED (0).
                if ((HS_CALL_HANDLED) == m_hDefaultHeadset.m_hHeadset.acceptIncomingCall())
                {
                    boRetStatus = true;
                }
            }

            nRetValue = (boRetStatus) ? (HS_CALL_HANDLED) : (HS_CALL_NOT_HANDLED);

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles accepting of outgoing call when HS microphone is off
        /// </summary>
        public int acceptOutgoingCall()
        {
            writeToLog("accept outgoing API");

            //Local variables
            int nRetValue = 0;

            // This follows the same return rules as endCall.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                nRetValue = m_hDefaultHeadset.m_hHeadset.acceptOutgoingCall();
            }

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles hook event from PC. It can be either ring/accept or reject depending on current state of headset
        /// </summary>
        public bool onHook()
        {
            bool boRetValue = true;

            // Not connected counts as success (true) for the hook methods.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (true);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetValue = m_hDefaultHeadset.m_hHeadset.onHook();
            }

            return (boRetValue);
        }

        /// <summary>
        /// This function handles hook event from PC when there is a call on HS hold
        /// </summary>
        public bool onHookWhenCallOnHold()
        {
            // This follows the same not-connected rule as onHook.
            bool boRetValue = true;

            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (true);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetValue = m_hDefaultHeadset.m_hHeadset.onHookWhenCallOnHold();
            }

            return (boRetValue);
        }

        /// <summary>
        /// This function creats audio link if there is voip application is running
        /// </summary>
        public bool createAudioLink()
        {
            writeToLog("create audio link API");

            //Local variable
            bool boRetStatus = false;

            // Not connected reports true, but a missing default headset reports false.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (true);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetStatus = m_hDefaultHeadset.m_hHeadset.createAudioLink();
            }

            return (boRetStatus);
        }

        /// <summary>
        /// This function removes audio link for voip applications
        /// </summary>
        public bool removeAudioLink()
        {
            writeToLog("remove audio link API");

            //Local variable
            bool boRetStatus = false;

            // This follows the same rules as createAudioLink.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (true);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetStatus = m_hDefaultHeadset.m_hHeadset.removeAudioLink();
            }

            return (boRetStatus);
        }

        /// <summary>
        /// This function makes all connected headsets ignore their input reports
        /// </summary>
        public void disconnectUSBAsHSUConnected()
        {
            //Local variables
            CHeadsetInfo hHeadset = null;

            // The flag is stored so that headsets added later start out ignoring input reports
            // too, via addHeadsetToList.
            m_boIgnoreInputReport = true;

            // This throws if the list is null, for example after freeAllResources, or if any entry
            // has a null device.
            foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
            {
                hHeadset = hLoopHeadset;

                //Update the connect state as disconnected
                hHeadset.m_hHeadset.setIgnoreInputReportState(true);
            }
        }

        /// <summary>
        /// This function makes all connected headsets process their input reports again
        /// </summary>
        public void connectToUSBStack()
        {
            //Local variables
            CHeadsetInfo hHeadset = null;

            // This clears the flag for future headsets before re-enabling the ones already
            // connected.
            m_boIgnoreInputReport = false;

            foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
            {
                hHeadset = hLoopHeadset;

                //Update the connect state as connected
                hHeadset.m_hHeadset.setIgnoreInputReportState(false);
            }
        }

        /// <summary>
        /// This function sets supported headset vendor ids
        /// </summary>
        public void setSupportedHSVID(List<string> f_hlstStrVIDSupportedHS)
        {
            // This does nothing once the stack has been released.
            if (null != m_hUSBStack)
            {
                m_hUSBStack.setSupportedHSVID(f_hlstStrVIDSupportedHS);
            }
        }

        /// <summary>
        /// This function handles accepting of incoming call when there is a call in progress
        /// when user got another incoming call, this API is used to accept the new incoming call
        /// it ends the current active call
        /// </summary>
        public int acceptIncomingButEndActive()
        {
            //Local variables
            int nRetValue = 0;
            bool boRetStatus = false;

            // The result is 1 when not connected, otherwise 1 or 0 from the device.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                if ((HS_CALL_HANDLED) == m_hDefaultHeadset.m_hHeadset.acceptIncomingButEndActive())
                {
                    boRetStatus = true;
                }
            }

            nRetValue = (boRetStatus) ? (HS_CALL_HANDLED) : (HS_CALL_NOT_HANDLED);

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles accepting of incoming call when there is a call in progress
        /// when user got another incoming call, this API is used to accept the new incoming call
        /// it hold the current active call
        /// </summary>
        public int acceptIncomingAndHoldActive()
        {
            //Local variables
            int nRetValue = 0;
            bool boRetStatus = false;

            // This follows the same return rules as acceptIncomingButEndActive.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                if ((HS_CALL_HANDLED) == m_hDefaultHeadset.m_hHeadset.acceptIncomingAndHoldActive())
                {
                    boRetStatus = true;
                }
            }

            nRetValue = (boRetStatus) ? (HS_CALL_HANDLED) : (HS_CALL_NOT_HANDLED);

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles swapping held and active calls
        /// </summary>
        public int swapActiveAndHeldCall()
        {
            //Local variables
            int nRetValue = 0;
            bool boRetStatus = false;

            // This follows the same return rules as acceptIncomingButEndActive.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                if ((HS_CALL_HANDLED) == m_hDefaultHeadset.m_hHeadset.swapActiveAndHeldCall())
                {
                    boRetStatus = true;
                }
            }

            nRetValue = (boRetStatus) ? (HS_CALL_HANDLED) : (HS_CALL_NOT_HANDLED);

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This function handles activating held call when swapping when there could be just one active call
        /// or held call with surface devices
        /// </summary>
        public int activateHeldCallWhenSwapping()
        {
            //Local variables
            int nRetValue = 0;
            bool boRetStatus = false;

            // This follows the same return rules as acceptIncomingButEndActive.
            if (HSSTATUS_NOT_CONNECTED == m_nHSStatus)
            {
                return (HS_NOT_CONNECTED);
            }

            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                if ((HS_CALL_HANDLED) == m_hDefaultHeadset.m_hHeadset.activateHeldCallWhenSwapping())
                {
                    boRetStatus = true;
                }
            }

            nRetValue = (boRetStatus) ? (HS_CALL_HANDLED) : (HS_CALL_NOT_HANDLED);

            //Return the status
            return (nRetValue);
        }

        /// <summary>
        /// This is an optional function to be used when customer has different usage pages for vendor defined page
        /// </summary>
        public void setPrimaryUsagePageforHeadset(int f_boVendorDefinedSupport)
        {
            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                m_hDefaultHeadset.m_hHeadset.setPrimaryUsagePageforHeadset(f_boVendorDefinedSupport);
            }
        }

        /// <summary>
        /// This function returns whether the connected headset supports vendor defined usage page
        /// </summary>
        public bool isDeviceVendorDefinedUsageSupported()
        {
            //Local variables
            bool boRetValue = false;

            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetValue = m_hDefaultHeadset.m_hHeadset.isDeviceVendorDefinedUsageSupported();
            }

            //Return the status
            return(boRetValue);
        }

        /// <summary>
        /// This function returns whether the given headset supports vendor defined usage page
        /// </summary>
        public bool isThisDeviceVendorDefinedUsageSupported(CHeadsetInfo f_hHeadset)
        {
            //Local variables
            bool boRetValue = false;

            // This works on any headset the caller passes in, not only the default one; null input
            // gives false.
            if ((null != f_hHeadset) && (null != f_hHeadset.m_hHeadset))
            {
                boRetValue = f_hHeadset.m_hHeadset.isDeviceVendorDefinedUsageSupported();
            }

            //Return the status
            return(boRetValue);
        }

        /// <summary>
        /// This is an optional function to be used when customer has different usage pages for vendor defined page
        /// </summary>
        public void setPrimaryUsagePageforConnectedHeadset(CHeadsetInfo f_hHeadset, int f_boVendorDefinedSupport)
        {
            if ((null != f_hHeadset) && (null != f_hHeadset.m_hHeadset))
            {
                f_hHeadset.m_hHeadset.setPrimaryUsagePageforHeadset(f_boVendorDefinedSupport);
            }
        }

        /// <summary>
        /// This function returns the list of connected headsets as list
        /// </summary>
        public List<CHeadsetInfo> getHeadsetList()
        {
            // The live internal list is returned, so callers that change it change the manager's
            // state; it is null after freeAllResources.
            return (m_hlstUSBHS);
        }

        /// <summary>
        /// This function is to enable check for usb usage pages before HS stack connects
        /// </summary>
        public virtual void enableCheckForUSBUsagePages()
        {
            if (null != m_hUSBStack)
            {
                m_hUSBStack.enableCheckForUSBUsagePages();
            }

            return;
        }

        /// <summary>
        /// This function is to check whether connected to SDK
        /// It is a required method, but with no implementation
        /// </summary>
        public virtual bool isConnectedToSDK()
        {
            // This always returns true.
            return(true);
        }

        /// <summary>
        /// This function sets audio mode supported headset models only
        /// </summary>
        public virtual void setAudioModeSupportedDevices(List<string> f_hlstStrHSModels)
        {
            if (null != m_hUSBStack)
            {
                m_hUSBStack.setAudioModeSupportedDevices(f_hlstStrHSModels);
            }
        }

        /// <summary>
        /// These listener callbacks have empty bodies here, so stack events reaching them are
        /// dropped.
        /// </summary>
        public virtual void usbReports(PelteZaHSDefines.USBReportType f_eReportType, UInt16 f_usUsageReport,
                                        UInt16 f_usUsageValue, bool f_boValueSetOrUnset)
        {
        }


        public virtual void productInformation(String f_hStrModelName, String f_hStrDeviceName, bool f_boIsAbsoluteDevice,
                                        bool f_boIsFFFFUsagePage,
                                        String f_hStrDevicePath, String f_hStrVID, String f_hStrPID)
        {
        }

        public virtual void informationOfHSState(int f_nHeadsetState)
        {
        }

        /// <summary>
        /// This function gets list of paired headsets among the connected usb device as list
        /// </summary>
        public bool getPairedHeadsetList(List<CHeadsetInfo> f_hlstHSList)
        {
            // Rebuilds the headset list from the stack and fills the caller's list as a side
            // effect; returns false only on a null list or a released stack.
            bool boRetVal = false;
            CHeadsetInfo hHeadset = null;

            if (null == f_hlstHSList)
            {
                return (boRetVal);
            }

            if (null != m_hUSBStack)
            {
                // The caller's list is filled first, so the old entries can be released before the
                // new ones are taken in.
                m_hUSBStack.getPairedHeadsetList(f_hlstHSList);

                foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
                {
                    hHeadset = hLoopHeadset;

                    // The old default headset is in this list too, so it is disposed here and
                    // m_hDefaultHeadset is let go below.
                    if (null != hHeadset)
                    {
                        (hHeadset as IDisposable).Dispose();
                    }
                }

                //Clear the contents since, we are replacing it
                m_hlstUSBHS.Clear();
                m_hDefaultHeadset = null;

                // The count is reset so the next headset added counts as the first and becomes the
                // new default.
                m_nConnectedHSCount = 0;

                //Add it to our list
                manageConnectedHSList(f_hlstHSList);

                boRetVal = true;
            }
            else
            {
                boRetVal = false;
            }

            //Return the status
            return(boRetVal);
        }


        /// <summary>
        /// This function returns active headset count
        /// </summary>
        public int getHeadsetCount()
        {
            //Local variables
            int nCount = 0;

            if (null != m_hlstUSBHS)
            {
                nCount = m_hlstUSBHS.Count;
            }

            //Return the status
            return(nCount);
        }

        /// <summary>
        /// This function returns the model of the default headset
        /// </summary>
        public string getDefaultHeadsetModel()
        {
            //Local variable
            string hStrModel = null;

            if (null != m_hDefaultHeadset)
            {
                hStrModel = m_hDefaultHeadset.m_hStrModel;
            }

            return(hStrModel);
        }

        /// <summary>
        /// This function returns whether this is a capricorn device or not
        /// </summary>
        public bool isThisCapricornDevice()
        {
            //Local variables
            bool boRetValue = false;

            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetValue = m_hDefaultHeadset.m_hHeadset.isThisCapricornDevice();
            }

            //Return the status
            return(boRetValue);
        }

        /// <summary>
        /// This function set the headset with the following path as default headset
        /// </summary>
        public bool setThisHeadsetPathAsDefault(string f_hHeadsetPath)
        {
            //Local variables
            CHeadsetInfo hHeadset = null;
            // This returns false when the list is empty or missing, or no headset has the path.
            bool boRetValue = false;

            //Check the validity
            if ((null == m_hlstUSBHS) || (m_hlstUSBHS.Count <= 0))
            {
                return(boRetValue);
            }

            bool nFound = false;

            foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
            {
                hHeadset = hLoopHeadset;

                // Unlike isSameHeadset, this compares paths exactly and is case-sensitive.
                if (hHeadset.m_hStrUSBHSPath == f_hHeadsetPath)
                {
                    m_hDefaultHeadset = hHeadset;
                    nFound = true;
                    break;
                }
            }

            // When no path matched, the default stays unchanged.
            boRetValue = nFound;

            return (boRetValue);
        }

        /// <summary>
        /// This function returns path of default headset
        /// </summary>
        public string getDefaultHeadsetPath()
        {
            //Local variable
            string hStrPath = null;

            if (null != m_hDefaultHeadset)
            {
                hStrPath = m_hDefaultHeadset.m_hStrUSBHSPath;
            }

            return(hStrPath);
        }

        /// <summary>
        /// This function returns the path of the headset from its PID
        /// </summary>
        public string getHSPathFromPID(string f_hStrPID)
        {
            //Local variable
            string hStrHSPath = null;
            CHeadsetInfo hHeadset = null;

            hHeadset = null;
            hStrHSPath = string.Empty;

            // A PID matches as a case-insensitive substring of the device path, so "0a1" also
            // matches "...pid_0a12..."; the first hit wins.
            if (!string.IsNullOrEmpty(f_hStrPID))
            {
                foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
                {
                    hHeadset = hLoopHeadset;

                    if (hHeadset.m_hStrUSBHSPath.ToLower().Contains(f_hStrPID.ToLower()))
                    {
                        hStrHSPath = hHeadset.m_hStrUSBHSPath;
                        break;
                    }
                }
            }

            // An empty string, not null, is returned when there is no match.
            return(hStrHSPath);
        }

        /// <summary>
        /// This function sets this device as selected
        /// </summary>
        public void setThisDeviceAsActive(bool f_boActiveState)
        {
            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                m_hDefaultHeadset.m_hHeadset.setThisDeviceAsActive(f_boActiveState);
            }
        }

        /// <summary>
        /// This function returns the active state of this headset
        /// </summary>
        public bool getThisDeviceState()
        {
            //Local variables
            bool boRetValue = true;

            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                boRetValue = m_hDefaultHeadset.m_hHeadset.getThisDeviceState();
            }

            //Return the status
            return (boRetValue);
        }

        /// <summary>
        /// This function returns this device as active
        /// </summary>
        public CHeadsetInfo getActiveDevice()
        {
            return (m_hDefaultHeadset);
        }

        /// <summary>
        /// This function returns CHeadsetInfo structure info if it is existing
        /// using headset path
        /// </summary>
        public CHeadsetInfo getHeadsetInfoFromPath(string f_hStrHSPath)
        {
            //Local variables
            CHeadsetInfo hHeadset = null;
            CHeadsetInfo hRetHeadset = null;

            hHeadset = null;
            hRetHeadset = null;

            // This uses substring matching, so a partial path can match a longer one; the first
            // hit is returned and null means no match.
            if (!string.IsNullOrEmpty(f_hStrHSPath))
            {
                foreach (CHeadsetInfo hLoopHeadset in m_hlstUSBHS)
                {
                    hHeadset = hLoopHeadset;

                    if (hHeadset.m_hStrUSBHSPath.ToLower().Contains(f_hStrHSPath.ToLower()))
                    {
                        hRetHeadset = hHeadset;
                        break;
                    }
                }
            }

            return (hRetHeadset);
        }

        /// <summary>
        /// This function sets the state of the default headset
        /// </summary>
        public void setDeviceState(bool f_boMuteState, bool f_boHoldState, bool f_boRingState, bool f_boActiveState,
                                    bool f_boSetToIdleState)
        {
            //Only for default headset
            if ((null != m_hDefaultHeadset) && (null != m_hDefaultHeadset.m_hHeadset))
            {
                m_hDefaultHeadset.m_hHeadset.setDeviceState(f_boMuteState, f_boHoldState, f_boRingState, f_boActiveState, f_boSetToIdleState);
            }
        }

        /// <summary>
        /// This function is to check if it is the default headset
        /// </summary>
        public bool isDefaultHS(CHeadsetInfo f_hHeadset)
        {
            //Local variable
            bool boRetValue = false;

            // This is false when either headset is null or not USB.
            boRetValue = CCommonUtilities.isSameHeadset(m_hDefaultHeadset, f_hHeadset);

            //Return status
            return(boRetValue);
        }

        /// <summary>
        /// This function handles the HS manager initialization activities
        /// </summary>
        private CHSManager(object f_hHSEventListener)
        {
            //Local variables
            List<CHeadsetInfo> hlstUSBHS = null;
            // Takes the shared USB HID adapter instance, registers as its listener, and loads the
            // headsets already attached.
            object hObjectUsbStack = null;
            string hStrLogFileName = null;

            hlstUSBHS = null;

            m_boIgnoreInputReport = false;

            //Init HS stacks
            hObjectUsbStack = PeltezaUsbHidAdapterImpl.CUsbHidImpl.getInstance();
            m_hUSBStack = null;
            m_hUSBStack = ((HSStackInterface.IStackInterface)(hObjectUsbStack));
            // The listener is registered before the list is built, so stack callbacks can run
            // against a manager that is not yet fully set up.
            m_hUSBStack.setEventListener(this);

            m_hlstUSBHS = null;
            m_hlstUSBHS = new List<CHeadsetInfo>();

            m_nHSStatus = HSSTATUS_CONNECTED;

            m_nConnectedHSCount = 0;
            m_hDefaultHeadset = null;

            // This cast throws if the object passed in does not implement IHSEventListener.
            m_hHSEventListener = ((IHSEventListener)(f_hHSEventListener));

            //Init Log
            hStrLogFileName = string.Format("{0}Logs\\HSManagerDeveloper", CCommonUtilities.getApplicationExecutablePath());

            //Allocate memory to headset list
            hlstUSBHS = new List<CHeadsetInfo>();

            //Get the paired headsets from the USB stack
            (m_hUSBStack as HSStackInterface.IStackInterface).getPairedHeadsetList(hlstUSBHS);

            //Identify the list of paired headsets from this list
            manageConnectedHSList(hlstUSBHS);

            // A List is not IDisposable, so this never disposes anything; the headsets have
            // already been copied into m_hlstUSBHS.
            IDisposable hDisposableList = hlstUSBHS as IDisposable;
            if (null != hDisposableList)
            {
                hDisposableList.Dispose();
            }
        }

        /// <summary>
        /// This function handles writeToLog to LOG file
        /// </summary>
        private void writeToLog(string f_hStrMessage)
        {
            // No log manager is ever assigned in this class, so logging stays off until a caller
            // sets the public field.
            if (null == m_hLogManager)
            {
                return;
            }

            if (null != f_hStrMessage)
            {
                m_hLogManager.writeLog(PeltezaLogManager.LogTypes.LOG_VERBOSE_API_TRACE, f_hStrMessage);
            }


            return;
        }

        /// <summary>
        /// This function adds headset to list
        /// </summary>
        private bool addHeadsetToList(CHeadsetInfo f_hHeadsetInfo)
        {
            // Returns false for a null headset or a headset with no device; a non-USB headset is
            // skipped but still returns true.
            bool boRetValue = true;

            if (null == f_hHeadsetInfo)
            {
                return(false);
            }
            
            if (null == f_hHeadsetInfo.m_hHeadset)
            {
                return(false);
            }

            writeToLog("Connect SUCCEEDED " + f_hHeadsetInfo.m_hStrHSName);

            //Add acceptable USB headset to the list
            if (true == f_hHeadsetInfo.m_boIsUsb)
            {
                // The counter, not the list size, decides the default, so it must stay equal to
                // the list length.
                m_nConnectedHSCount++;

                m_hlstUSBHS.Add(f_hHeadsetInfo);

                // A new headset takes on the current ignore-input state.
                f_hHeadsetInfo.m_hHeadset.setIgnoreInputReportState(m_boIgnoreInputReport);

                //If this is the first headset, make it as default
                if (1 == m_nConnectedHSCount)
                {
                    // Only the first headset becomes the default automatically; later headsets
                    // leave the existing default alone.
                    set1stHeadsetAsDefault();
                }
            }

            return (boRetValue);
        }

        /// <summary>
        /// This function manages connected headset list and finds connected paired headsets
        /// </summary>
        private bool manageConnectedHSList(List<CHeadsetInfo> f_hlstHSList)
        {
            //Local variables
            CHeadsetInfo hHSInfo = null;
            // Only the first headset in the batch is added to the list; each later one is only
            // announced through InformHSConnected.
            bool boRetStatus = true;
            bool boIsFirst = true;

            if (null == f_hlstHSList)
            {
                return (false);
            }

            boRetStatus = true;
            boIsFirst = true;

            foreach (CHeadsetInfo hLoopHeadset in f_hlstHSList)
            {
                hHSInfo = hLoopHeadset;

                if (true == boIsFirst)
                {
                    // The result reflects only the first headset's add; an empty list returns
                    // true.
                    boRetStatus = addHeadsetToList(hHSInfo);
                    boIsFirst = false;
                }
                else
                {
                    InformHSConnected(hHSInfo);
                }
            }

            return(boRetStatus);
        }

        /// <summary>
        /// This function receives Dispose from client
        /// </summary>
		protected virtual void Dispose(bool Disposing_)
        {
            // Only managed cleanup exists; there is no finalizer path, so a false argument does
            // nothing.
            if(Disposing_) {
                this.releaseResources();
            }
        }
	
        /// <summary>
        /// This function reveives Dispose from client
        /// </summary>
        public void Dispose()
        {
            //Call Dispose
            Dispose(true);

            //Tell GC to Ignore Finalize
            System.GC.SuppressFinalize(this);
        }
    }
}

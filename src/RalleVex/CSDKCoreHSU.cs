/*
 * Links the SDK core to HeadSetup and the USB headset manager. The headset plug and unplug
 * callbacks store the headset and post a message to the core's own window, so the work happens on
 * that window's thread. handleEventsFromHSU turns each headset event HeadSetup reports for a
 * registered softphone into the matching XML event. It also updates the core's redial, off-hook
 * and mute state, and sends any bytes built to that softphone's socket. On connected reports it
 * hands the registered softphones to HeadSetup one at a time.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using PeltezaHeadset;
using AlviVioHSUDefs;

namespace RalleVex
{
    public partial class CSDKCore
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Registers a window message by name; every process gets the same ID for one name
        /// </summary>
        private void registerWindowsMessage(String f_hStrMessageName, ref int f_nMessageID)
        {
            // RegisterWindowMessage returns a value from 0xC000 to 0xFFFF, so the cast to int
            // stays positive; 0 means registration failed.
            f_nMessageID = (int)RegisterWindowMessage(f_hStrMessageName);
        }

        /// <summary>
        /// This event is raised when a headset is plugged in; it is handled on the window's thread
        /// </summary>
        public virtual void InformHSConnected(CHeadsetInfo f_hHeadset)
        {
            // The posted message carries no data, since both parameters are 0, so the window's
            // handler must read the headset from this field.
            m_hConnectedHeadset = f_hHeadset;
            PostMessage(m_hwndSelfHandle, 1334, 0, 0);
        }

        /// <summary>
        /// This event is raised when a headset is unplugged; it is handled on the window's thread
        /// </summary>
        public virtual void InformHSDisconnected(CHeadsetInfo f_hHeadset)
        {
            // Uses the same field as a connect; the posted message number tells the handler which
            // of the two happened.
            m_hConnectedHeadset = f_hHeadset;
            PostMessage(m_hwndSelfHandle, 1335, 0, 0);
        }

        /// <summary>
        /// Tells HSU that this softphone is gone
        /// </summary>
        private void disconnectVSFToHSU(String f_hStrSFID)
        {
            // An empty ID sends nothing, and a non-numeric one makes Convert.ToInt32 throw.
            if (!String.IsNullOrEmpty(f_hStrSFID))
            {
                sendMessageToHSU((int)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_DISCONNECTED, Convert.ToInt32(f_hStrSFID));
            }
        }

        /// <summary>
        /// Turns the headset events HSU reports for a softphone into XML events for it
        /// </summary>
        public void handleEventsFromHSU(HSUEvents f_eHSEvent, int f_nSFID, int f_nCallID, bool f_boConfCall)
        {
            String hStrSFID = f_nSFID.ToString();
            String hStrCallID = f_nCallID.ToString();
            String hLastEvent = String.Empty;
            String hStrNextSFID = null;
            byte[] hEventBytes = null;
            // Looked up once; if the softphone is not registered, the method ends after the log
            // line.
            CVSFInfo hClient = CSDKCoreAuxFuncns.getSoftphoneFromID(hStrSFID, m_hlstRegisteredSF);

            this.writeToLog(String.Format("HSU event {0} for softphone {1}, call {2}", f_eHSEvent, hStrSFID, hStrCallID));

            if (null == hClient)
            {
                return;
            }

            switch (f_eHSEvent)
            {
                case HSUEvents.HSU_EVENT_CONNECTED:
                    // Hand the next softphone over, until all are connected to HSU
                    hStrNextSFID = CSDKCoreAuxFuncns.getVSFIDNotConnectedToHSU(m_hlstRegisteredSF);
                    // Null or empty means no softphone is left, so the connecting flag is cleared
                    // and the connected flag set. Otherwise the next softphone is handed over, and
                    // the same step follows on HeadSetup's next connected report.
                    if (String.IsNullOrEmpty(hStrNextSFID))
                    {
                        m_boConnectingToHSU = false;
                        m_boConnectedToHSU = true;
                    }
                    else
                    {
                        sendMessageToHSU(hStrNextSFID, (int)PelteZaHSDefines.HSUMessageCodes.EHSU_VSF_CONNECTED, 0, 0);
                    }
                    break;

                case HSUEvents.HSU_EVENT_DISCONNECTED:
                    this.writeToLog("Softphone " + hStrSFID + " disconnected from HSU");
                    break;

                // The call-event cases leave hEventBytes null, so the send at the end skips them;
                // any sending for them happens inside sendCallEvent.
                case HSUEvents.HSU_EVENT_ACCEPTED:
                    CSDKCoreAuxFuncns.sendCallEvent("EvtInCallAccepted", hStrSFID, hStrCallID, false, String.Empty, m_hlstRegisteredSF, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_ACCEPTFAILED:
                    CSDKCoreAuxFuncns.sendCallEvent("EvtInCallRejected", hStrSFID, hStrCallID, false, String.Empty, m_hlstRegisteredSF, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_CALLENDED:
                    // Only call ended passes the conference flag, and it also passes the call ID
                    // as the conference ID.
                    CSDKCoreAuxFuncns.sendCallEvent("EvtCallEnded", hStrSFID, hStrCallID, f_boConfCall, hStrCallID, m_hlstRegisteredSF, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_HOLDCALL:
                    CSDKCoreAuxFuncns.sendCallEvent("EvtCallOnHold", hStrSFID, hStrCallID, false, String.Empty, m_hlstRegisteredSF, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_RESUMECALL:
                    CSDKCoreAuxFuncns.sendCallEvent("EvtHeldCallResumed", hStrSFID, hStrCallID, false, String.Empty, m_hlstRegisteredSF, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_MUTECALL:
                    hEventBytes = CSDKCoreAuxFuncns.sendMuteSFEvent(hStrSFID, m_hlstRegisteredSF, String.Empty);
                    // The mute state is recorded after the event bytes are built, and it is set
                    // even when no bytes come back.
                    CSDKCoreAuxFuncns.setVSFMuteStatus(hStrSFID, m_hlstRegisteredSF, true);
                    break;

                case HSUEvents.HSU_EVENT_UNMUTECALL:
                    hEventBytes = CSDKCoreAuxFuncns.sendUnmuteSFEvent(hStrSFID, m_hlstRegisteredSF, ref hLastEvent);
                    CSDKCoreAuxFuncns.setVSFMuteStatus(hStrSFID, m_hlstRegisteredSF, false);
                    break;

                case HSUEvents.HSU_EVENT_REDIALCALL:
                    // The core records that a redial is pending, and for which softphone, before
                    // it builds the event.
                    m_boRedial = true;
                    m_hStrRedialSFID = hStrSFID;
                    // Takes an ID from getNextResponseID for the event's IDForResponse element.
                    hEventBytes = CSDKCoreAuxFuncns.redialLastUser(hStrSFID, getNextResponseID(), m_hlstRegisteredSF, ref hLastEvent, String.Empty);
                    break;

                case HSUEvents.HSU_EVENT_OFFHOOK:
                    // Records which softphone went off hook before the event is built.
                    m_hStrOffHookSFID = hStrSFID;
                    hEventBytes = CSDKCoreAuxFuncns.sendOffHookEvent(hStrSFID, getNextResponseID(), m_hlstRegisteredSF, ref hLastEvent, null);
                    break;

                case HSUEvents.HSU_EVENT_ONHOOK:
                    hEventBytes = CSDKCoreAuxFuncns.sendOnHookEvent(hStrSFID, getNextResponseID(), m_hlstRegisteredSF, ref hLastEvent);
                    break;

                case HSUEvents.HSU_EVENT_ACCEPTCALL_ON_OFFHOOK:
                    // Passes the headset manager's active device with the event; like the other
                    // call events, it leaves hEventBytes null.
                    CSDKCoreAuxFuncns.sendCallEventForDevChange("EvtInCallAcceptedOnOffhook", hStrSFID, hStrCallID, false, String.Empty, m_hlstRegisteredSF, ref hLastEvent, m_hHSManager.getActiveDevice());
                    break;
            }

            Socket hClientSocket = hClient.getClientSocket();
            // Sends only when bytes were built and the socket exists and is connected.
            if ((null != hEventBytes) && (null != hClientSocket) && (true == hClientSocket.Connected))
            {
                // Locking the socket keeps this send from interleaving with other sends that lock
                // the same socket.
                lock (hClientSocket)
                {
                    hClientSocket.Send(hEventBytes);
                }
            }
        }
    }
}

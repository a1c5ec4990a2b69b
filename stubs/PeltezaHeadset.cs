// Stand-in for the maker's headset stack interfaces and headset device (a device these machines
// lack). Each device command prints one line naming the headset, the command and the resulting
// state, and answers from that state.
using System;
using System.Collections.Generic;

namespace PelteZaHSDefines
{
    public enum USBReportType
    {
        EUSBREP_IN = 0,
        EUSBREP_OUT
    }

    /// <summary>
    /// Window messages the core posts to HeadSetup's listener window (WM_APP range).
    /// </summary>
    public enum HSUMessageCodes
    {
        EHSU_VSF_CONNECTED = 0x8000 + 0x200,
        EHSU_VSF_CAPABILITIES,
        EHSU_VSF_DISCONNECTED
    }

    public enum HSState
    {
        EHSS_NOT_CONNECTED = 0,
        EHSS_CONNECTED = 1
    }
}

namespace PeltezaHeadset
{
    /// <summary>
    /// Callbacks from the headset stack to the layer above it.
    /// </summary>
    public interface IHSEventListener
    {
        bool isConnectedToSDK();
        void usbReports(PelteZaHSDefines.USBReportType f_eReportType, UInt16 f_usUsageReport, UInt16 f_usUsageValue, bool f_boValueSetOrUnset);
        void productInformation(String f_hStrModelName, String f_hStrDeviceName, bool f_boIsAbsoluteDevice, bool f_boIsFFFFUsagePage, String f_hStrDevicePath, String f_hStrVID, String f_hStrPID);
        void informationOfHSState(int f_nHeadsetState);
        void InformHSConnected(CHeadsetInfo f_hHeadset);
        void InformHSDisconnected(CHeadsetInfo f_hHeadset);
    }

    /// <summary>
    /// One attached headset.
    /// </summary>
    public class CHeadsetInfo : IDisposable
    {
        public CHeadset m_hHeadset;
        public string m_hStrHSName;
        public string m_hStrModel;
        public string m_hStrUSBHSPath;
        public bool m_boIsUsb;

        public CHeadsetInfo(string f_hStrHSName, string f_hStrModel, string f_hStrUSBHSPath)
        {
            m_hStrHSName = f_hStrHSName;
            m_hStrModel = f_hStrModel;
            m_hStrUSBHSPath = f_hStrUSBHSPath;
            m_boIsUsb = true;
            m_hHeadset = new CHeadset(f_hStrHSName);
        }

        public void Dispose()
        {
            m_hHeadset = null;
        }
    }

    /// <summary>
    /// The headset device: keeps ringing, off-hook, mute, held calls and active state.
    /// </summary>
    public class CHeadset
    {
        string m_hStrName;
        bool m_boRinging, m_boOffHook, m_boMuted, m_boActive, m_boIgnoreInput;
        int m_nHeldCalls;

        public CHeadset(string f_hStrName)
        {
            m_hStrName = f_hStrName;
        }

        /// <summary>
        /// Prints the command and the state it left, and answers 1 where the device acted.
        /// </summary>
        int report(string f_hStrCommand, bool f_boActed)
        {
            Console.Out.WriteLine("HS {0}: {1} -> ringing={2} offhook={3} muted={4} held={5} active={6}",
                m_hStrName, f_hStrCommand, m_boRinging, m_boOffHook, m_boMuted, m_nHeldCalls, m_boActive);
            Console.Out.Flush();
            return f_boActed ? 1 : 0;
        }

        public int inComingCall() { m_boRinging = true; return report("inComingCall", true); }
        public int acceptIncomingCall() { bool l_boActed = m_boRinging; m_boRinging = false; m_boOffHook |= l_boActed; return report("acceptIncomingCall", l_boActed); }
        public int rejectCall() { bool l_boActed = m_boRinging; m_boRinging = false; return report("rejectCall", l_boActed); }
        public int outGoingCall() { m_boOffHook = true; return report("outGoingCall", true); }
        public int acceptOutgoingCall() { m_boOffHook = true; return report("acceptOutgoingCall", true); }
        public int endCall() { m_boOffHook = m_boRinging = m_boMuted = false; return report("endCall", true); }
        public int endCallWhenAnotherRinging() { m_boOffHook = false; m_boRinging = true; return report("endCallWhenAnotherRinging", true); }
        public int endActiveWhenCallOnHold() { m_boOffHook = false; return report("endActiveWhenCallOnHold", m_nHeldCalls > 0); }
        public int callOnHoldEnded() { bool l_boActed = m_nHeldCalls > 0; m_nHeldCalls -= l_boActed ? 1 : 0; return report("callOnHoldEnded", l_boActed); }
        public int holdCall() { bool l_boActed = m_boOffHook; m_nHeldCalls += l_boActed ? 1 : 0; m_boOffHook = false; return report("holdCall", l_boActed); }
        public int unHoldCall(int f_nCallCount) { bool l_boActed = m_nHeldCalls > 0; m_nHeldCalls -= l_boActed ? 1 : 0; m_boOffHook |= l_boActed; return report("unHoldCall", l_boActed); }
        public int acceptIncomingButEndActive() { bool l_boActed = m_boRinging; m_boRinging = false; m_boOffHook = true; return report("acceptIncomingButEndActive", l_boActed); }
        public int acceptIncomingAndHoldActive() { bool l_boActed = m_boRinging; m_boRinging = false; m_nHeldCalls += m_boOffHook ? 1 : 0; m_boOffHook = true; return report("acceptIncomingAndHoldActive", l_boActed); }
        public int swapActiveAndHeldCall() { return report("swapActiveAndHeldCall", m_boOffHook && m_nHeldCalls > 0); }
        public int activateHeldCallWhenSwapping() { bool l_boActed = m_nHeldCalls > 0; m_nHeldCalls -= l_boActed ? 1 : 0; m_boOffHook |= l_boActed; return report("activateHeldCallWhenSwapping", l_boActed); }
        public bool onHook() { m_boOffHook = m_boRinging = false; return 1 == report("onHook", true); }
        public bool onHookWhenCallOnHold() { m_boOffHook = false; return 1 == report("onHookWhenCallOnHold", true); }
        public int mute(bool f_boMute) { m_boMuted = f_boMute; return report(f_boMute ? "mute" : "unmute", true); }
        public bool createAudioLink() { return 1 == report("createAudioLink", true); }
        public bool removeAudioLink() { return 1 == report("removeAudioLink", true); }
        public void setIgnoreInputReportState(bool f_boIgnore) { m_boIgnoreInput = f_boIgnore; }
        public void setThisDeviceAsActive(bool f_boActive) { m_boActive = f_boActive; report("setThisDeviceAsActive", true); }
        public bool getThisDeviceState() { return m_boActive; }
        public void setPrimaryUsagePageforHeadset(int f_nUsagePage) { }
        public bool isDeviceVendorDefinedUsageSupported() { return true; }
        public bool isThisCapricornDevice() { return false; }

        public void setDeviceState(bool f_boMute, bool f_boHold, bool f_boRing, bool f_boActive, bool f_boSetToIdle)
        {
            m_boMuted = f_boMute && !f_boSetToIdle;
            m_nHeldCalls = (f_boHold && !f_boSetToIdle) ? Math.Max(1, m_nHeldCalls) : 0;
            m_boRinging = f_boRing && !f_boSetToIdle;
            m_boOffHook = f_boActive && !f_boSetToIdle;
            report("setDeviceState", true);
        }
    }
}

namespace HSStackInterface
{
    using PeltezaHeadset;

    /// <summary>
    /// What the headset manager asks of a headset stack.
    /// </summary>
    public interface IStackInterface
    {
        void setEventListener(IHSEventListener f_hListener);
        bool getPairedHeadsetList(List<CHeadsetInfo> f_hlstHSList);
        void setSupportedHSVID(List<string> f_hlstStrVID);
        void enableCheckForUSBUsagePages();
        void setAudioModeSupportedDevices(List<string> f_hlstStrHSModels);
    }
}

namespace AlviVioHSUDefs
{
    /// <summary>
    /// Headset events that a softphone's plug-in window passes to the core.
    /// </summary>
    public enum HSUEvents
    {
        HSU_EVENT_CONNECTED = 1,
        HSU_EVENT_DISCONNECTED,
        HSU_EVENT_ONHOOK,
        HSU_EVENT_OFFHOOK,
        HSU_EVENT_REDIALCALL,
        HSU_EVENT_MUTECALL,
        HSU_EVENT_UNMUTECALL,
        HSU_EVENT_CALLENDED,
        HSU_EVENT_ACCEPTFAILED,
        HSU_EVENT_ACCEPTED,
        HSU_EVENT_HOLDCALL,
        HSU_EVENT_RESUMECALL,
        HSU_EVENT_ACCEPTCALL_ON_OFFHOOK
    }

    /// <summary>
    /// Window messages HeadSetup posts to a softphone's plug-in window (WM_APP range).
    /// </summary>
    public enum HSUMessageEventofInterest
    {
        HSU_CONNECTED = 0x8000 + 1,
        HSU_DISCONNECTED,
        HSU_CALLACCEPTED,
        HSU_REJECTED,
        HSU_CALLENDED,
        HSU_MUTE,
        HSU_REDIAL,
        HSU_CONNECTIONCLEARED,
        HSU_CALLFAILED,
        HSU_CONFIGFAILED,
        HSU_ACTIVEDEVICECHANGED,
        HSU_OFFHOOK,
        HSU_ONHOOK,
        HSU_ENABLE_LOGGING,
        HSU_DISABLE_LOGGING,
        HSU_HOLDCALL,
        HSU_RESUMECALL,
        HSU_AOFFHOOK
    }

    /// <summary>
    /// Window messages a plug-in window posts to HeadSetup's adapter window (WM_APP range).
    /// </summary>
    public enum SFSDKHSUCustomMsgIDs
    {
        SDKHSUMSGS_CEEOFFERING = 0x8000 + 0x100,
        SDKHSUMSGS_CEETALKING,
        SDKHSUMSGS_CEEREMOTEHELD,
        SDKHSUMSGS_CEEREMOTERESUMED,
        SDKHSUMSGS_CEEHELD,
        SDKHSUMSGS_CEERESUMED,
        SDKHSUMSGS_CEETRANSFERRED,
        SDKHSUMSGS_CEECONFERENCED,
        SDKHSUMSGS_CEECALLCLEARED,
        SDKHSUMSGS_CEECONNECTIONCLEARED,
        SDKHSUMSGS_CEEDELIVERED,
        SDKHSUMSGS_CEEFAILED,
        SDKHSUMSGS_CALLEVENT_NETWORKREACHED,
        SDKHSUMSGS_CEEDIVERTED,
        SDKHSUMSGS_CEEORIGINATED,
        SDKHSUMSGS_ACTIVEDEVICECHANGED,
        SDKHSUMSGS_AGENTLOGIN,
        SDKHSUMSGS_AGENTLOGOUT
    }

    /// <summary>
    /// Features a softphone supports, OR-ed into one mask for HeadSetup.
    /// </summary>
    [System.Flags]
    public enum SoftphoneCapability
    {
        SoftphoneCapability_Mute = 0x1,
        SoftphoneCapability_Redial = 0x2,
        SoftphoneCapability_OffHook = 0x4,
        SoftphoneCapability_Hold = 0x8
    }
}

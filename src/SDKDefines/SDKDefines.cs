namespace PeltezaSFSDKCommonDefs.SDKDefines
{
    /// <summary>
    /// State of the application as a whole: no call, a call ringing, or a call off hook.
    /// </summary>
    public enum SDKCoreState
    {
        EIdle = 0,
        ERinging,
        EOffhook
    }

    /// <summary>
    /// What asked for an active device change: a softphone's request, or the headset going off
    /// hook.
    /// </summary>
    public enum DeviceChangeReqMode
    {
        EUnknownEvent = 0,
        EOffhookEvent
    }
}

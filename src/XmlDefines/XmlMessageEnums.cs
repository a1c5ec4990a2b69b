namespace XmlDefines
{
    /// <summary>
    /// Category of an XML message. A request is 0, which CSDKCore checks before it stores the
    /// softphone's current request ID.
    /// </summary>
    public enum XmlMessageCategory
    {
        XmlTypeMsgReq = 0,
        XmlTypeMsgAck = 1,
        XmlTypeMsgResp = 2,
        Event = 3,
        NO_CATEGORY = 4
    }

    /// <summary>
    /// Kind of a received message, set by the listener from its root name.
    /// </summary>
    public enum XMLMessageType
    {
        UNKNOWN_MESSAGE = 0,
        ECLIENTCONTROL = 1,
        ECALLEVENTS = 2,
        EHEADSETCONTROL = 3,
        ELOGEVENTS = 4
    }
}

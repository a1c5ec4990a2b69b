namespace XmlDefines
{
    /// <summary>
    /// Category of an XML message. The message classes name the same category in several ways,
    /// so each family below shares one value; a request is 0, which CSDKCore checks before it
    /// stores the softphone's current request ID.
    /// </summary>
    public enum XmlMessageCategory
    {
        XmlTypeMsgReq = 0,
        eXML_MSG_CAT_REQ = XmlTypeMsgReq,
        XB_XML_MSGCAT_CALL_REQUEST = XmlTypeMsgReq,
        XmlTypeMsgAck = 1,
        kCATEGORY_ACKNOWLEDGESERVER = XmlTypeMsgAck,
        ACK_XML_MESSAGE = XmlTypeMsgAck,
        XMC_RESPONSE = XmlTypeMsgAck,
        XMLMSG_CATEGORY_COMMAND = XmlTypeMsgAck,
        ResSuccessful = XmlTypeMsgAck,
        ResError = XmlTypeMsgAck,
        XmlTypeMsgResp = 2,
        RESPONSE_NO_OVERFLOW = XmlTypeMsgResp,
        Event = 3,
        MsgCatEvtNotif = Event,
        EVENT_XML_MESSAGE = Event,
        NO_CATEGORY = 4
    }

    /// <summary>
    /// Kind of a received message, set by the listener from its root name. CSDKCore and
    /// getAckString name the same kinds differently, so each pair shares one value.
    /// </summary>
    public enum XMLMessageType
    {
        UNKNOWN_MESSAGE = 0,
        ECLIENTCONTROL = 1,
        SFSetup = ECLIENTCONTROL,
        ECALLEVENTS = 2,
        SFCallControl = ECALLEVENTS,
        EHEADSETCONTROL = 3,
        SFAudioControl = EHEADSETCONTROL,
        ELOGEVENTS = 4,
        SFDebugControl = ELOGEVENTS
    }
}

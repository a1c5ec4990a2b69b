namespace IxbeDor
{
    /// <summary>
    /// Return codes put into the ReturnCode element of every acknowledgement; 0 is success.
    /// </summary>
    public enum ReturnCode
    {
        SUCCESS = 0,
        EFAILURE = 1,
        EINVALID_PARAMETER = 2,
        EINVALID_CLIENTID = 3,
        EINVALID_REQID = 4,
        EINVALID_CALLID = 5,
        ECLIENT_ID_FULL = 6
    }

    /// <summary>
    /// State of a softphone call; EINVALID is a call with no state yet.
    /// </summary>
    public enum CallState
    {
        EINVALID = 0,
        ERINGING = 1,
        ECS_CONNECTED = 2,
        ECS_ON_HOLD = 3,
        ECS_REJECTED = 4,
        EENDED = 5
    }

    /// <summary>
    /// Call events passed on to HeadSetup. The core names them EEVT_LST_*, and each of those is
    /// the CE_* event whose HeadSetup message it means; mute, unmute and redial have none.
    /// </summary>
    public enum SFCallEvents
    {
        CE_Offering = 1,
        CE_Talking,
        CE_RemoteHeld,
        CE_RemoteResumed,
        CE_Held,
        CE_Resumed,
        CE_Transferred,
        CE_Conferenced,
        CE_CallCleared,
        CE_ConnectionCleared,
        CE_Delivered,
        CE_Failed,
        CE_Queued,
        CE_NetworkReached,
        CE_Diverted,
        CE_NetworkTranslation,
        CE_Originated,
        EEVT_LST_INCOMINGCALL = CE_Offering,
        EEVT_LST_INCOMING_CALL_ACCEPTED = CE_Talking,
        EEVT_LST_DND_INCOMINGCALL_ACCEPTED = CE_Talking,
        EEVT_LST_INCOMING_CALL_REJECTED = CE_CallCleared,
        EEVT_LST_CALL_ENDED = CE_CallCleared,
        EEVT_LST_CALL_REJNOANS = CE_ConnectionCleared,
        EEVT_LST_CALL_ONHOLD = CE_Held,
        EEVT_LST_RESUMED = CE_Resumed,
        EEVT_LST_NEWOUTGOINGCALL = CE_Originated,
        EEVT_LST_CALL_FAILED = CE_Failed,
        EEVT_LST_MUTE = 100,
        EEVT_LST_UNMUTE,
        EEVT_LST_REDIAL
    }

    /// <summary>
    /// Private window messages of the core: a received XML message posted to its own window, and
    /// the core's window handed to HeadSetup's listener.
    /// </summary>
    public static class CWinMsgDef
    {
        public const int WM_SFSDK_XML_RECV = 0x0400 + 300;
        public const int WM_SFSDK_HSU_CONNECTED = 0x8000 + 0x300;
    }
}

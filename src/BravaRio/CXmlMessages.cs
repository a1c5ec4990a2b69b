namespace BravaRio
{
    /// <summary>
    /// Root and element names shared by the XML messages. They are constants because attributes
    /// name them, and they must match the tags the classes' write() prints.
    /// </summary>
    public static class CXmlMessages
    {
        public const string ciAckCallEnded = "AckCallEnded";
        public const string ciAckCallFailed = "AckCallFailed";
        public const string ciAckCallHeld = "AckCallHeld";
        public const string ciAckConfCallOnHold = "AckConfCallOnHold";
        public const string ciAckDisableLogging = "AckDisableLogging";
        public const string ciSoftPhoneId = "SFID";
        public const string ciRequestId = "ReqID";
        public const string ciCallID = "CallID";
        public const string ciConfID = "ConfID";
        public const string ciReturnCode = "ReturnCode";
    }
}

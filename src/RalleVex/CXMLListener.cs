/*
 * Accepts TCP connections on the loopback address, gives each client its own background reader
 * thread, and cuts the byte stream into NUL-ended UTF-8 XML documents. Each document's root
 * element name picks the message class. These classes are found once by scanning this assembly for
 * types that carry XmlRootAttribute and implement IXMLMessageInterface. The deserialized object is
 * bundled with the socket, the raw XML, the root name and a category from fixed name lists, then
 * passed to the server event listener. The instance lives in a static field that the first
 * getInstance call with arguments fills and starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using PeltezaLogManager;

namespace RalleVex
{
    /// <summary>
    /// TCP listener for the softphones on the loopback address. Each message is one XML document
    /// ended by a NUL byte; it is deserialized into the message class with that root name and
    /// handed to the server event listener.
    /// </summary>
    public class CXMLListener
    {
        /// <summary>
        /// While this is null, writeToLog writes nothing, so all of the class's failures go
        /// unrecorded.
        /// </summary>
        public static CLogManager m_hLogManager = null;

        /// <summary>
        /// Stays null until getInstance with arguments has run; stopListener does not clear it, so
        /// a stopped instance keeps being returned and is never restarted.
        /// </summary>
        static CXMLListener ms_hActiveInstance = null;

        /// <summary>
        /// Message classes by their XML root name.
        /// </summary>
        static Dictionary<string, Type> ms_hMessageTypes = null;

        /// <summary>
        /// Read only by getXMLMessageType; names match exactly and case-sensitively, and a root
        /// found in no list gets UNKNOWN_MESSAGE.
        /// </summary>
        static readonly string[] ms_arConnectionMsgs = { "ReqEstablishConnection", "ReqTerminateConnection", "ReqSFLoggedIn", "ReqSFLoggedOut" };
        static readonly string[] ms_arHeadsetMsgs = { "ReqMuteHeadset", "ReqUnmuteHeadset", "RespOffHook", "RespRedialLastUser" };
        static readonly string[] ms_arLogMsgs = { "ReqEnableLogging", "ReqDisableLogging" };
        static readonly string[] ms_arCallMsgs = { "ReqIncomingCall", "ReqFirstIncomingCall", "ReqInCallAccepted",
            "ReqDNDIncomingCallAccepted", "ReqInCallRejected", "ReqCallEnded", "ReqCallHeld", "ReqHeldCallResumed",
            "ReqOutgoingCall", "ReqOutCallAccepted", "ReqOutCallRejected", "ReqCallFailed", "ReqStartConfCall",
            "ReqConfCallOnHold", "ReqHeldConfCallResumed", "ReqEndConfCall", "ReqActiveDeviceChanged" };

        /// <summary>
        /// Receives every callback: port opened or changed, client connected or terminated, and
        /// each deserialized message.
        /// </summary>
        IXMLServerEventListener m_hServerEventListener;
        Socket m_hListenerSocket;

        /// <summary>
        /// Once an instance exists, both arguments are ignored, so a second call with another
        /// listener or port returns the first instance unchanged.
        /// </summary>
        public static CXMLListener getInstance(IXMLServerEventListener f_hServerEventListener, int f_nPortNumber)
        {
            if (null == ms_hActiveInstance)
            {
                ms_hActiveInstance = new CXMLListener(f_hServerEventListener);
                // The instance is stored before listening starts, so an exception from
                // startListener leaves it stored.
                ms_hActiveInstance.startListener(f_nPortNumber);
            }
            return ms_hActiveInstance;
        }

        /// <summary>
        /// Returns null if the overload with arguments has not run yet.
        /// </summary>
        public static CXMLListener getInstance()
        {
            return ms_hActiveInstance;
        }

        private CXMLListener(IXMLServerEventListener f_hServerEventListener)
        {
            m_hServerEventListener = f_hServerEventListener;
        }

        private static void writeToLog(String f_hStrMessage)
        {
            // The static field is read once, so the null check and the call use the same object.
            CLogManager hLogManager = m_hLogManager;
            if (null != hLogManager)
            {
                hLogManager.writeLog(LogTypes.EINFO, "CXMLListener: " + f_hStrMessage);
            }
        }

        /// <summary>
        /// Binds the port, or a free one when it is taken, and starts accepting clients
        /// </summary>
        private void startListener(int f_nPortNumber)
        {
            // IPAddress.Parse throws on text that is not an address.
            IPAddress hAddress = IPAddress.Parse(IxbeDor.CSDKStringDefines.LOCALHOST_IP_ADDRESS);

            m_hListenerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                m_hListenerSocket.Bind(new IPEndPoint(hAddress, f_nPortNumber));
            }
            catch (SocketException eBind)
            {
                writeToLog(String.Format("Port {0} not available: {1}", f_nPortNumber, eBind.Message));
                // Port 0 lets the system pick a free port, read back from LocalEndPoint after
                // binding. An exception from this second Bind is not caught and leaves
                // startListener.
                m_hListenerSocket.Bind(new IPEndPoint(hAddress, 0));
                m_hServerEventListener.informTCPPortModified(((IPEndPoint)m_hListenerSocket.LocalEndPoint).Port);
            }
            // Up to 10 connections may wait to be accepted.
            m_hListenerSocket.Listen(10);

            // As a background thread it does not keep the process alive.
            Thread hAcceptThread = new Thread(acceptClients);
            hAcceptThread.IsBackground = true;
            hAcceptThread.Start();

            // In the fallback case informTCPPortModified has already been called before this.
            m_hServerEventListener.informTCPPortOpened();
        }

        public void stopListener()
        {
            if (null != m_hListenerSocket)
            {
                // Closing makes the blocked Accept in acceptClients throw, which ends its loop
                // through the catch. Clients already connected keep their reader threads.
                m_hListenerSocket.Close();
                m_hListenerSocket = null;
            }
        }

        /// <summary>
        /// Loops until something throws: Accept after stopListener, the null field it leaves, or an
        /// exception from clientSocketConnected. Any of these ends accepting for good.
        /// </summary>
        private void acceptClients()
        {
            try
            {
                while (true)
                {
                    Socket hClientSocket = m_hListenerSocket.Accept();
                    m_hServerEventListener.clientSocketConnected(hClientSocket);

                    Thread hReadThread = new Thread(readClient);
                    hReadThread.IsBackground = true;
                    // The socket is passed as the thread's start argument because readClient takes
                    // an object.
                    hReadThread.Start(hClientSocket);
                }
            }
            catch (Exception eAccept)
            {
                writeToLog("Listener stopped: " + eAccept.Message);
            }
        }

        /// <summary>
        /// Reads a client until it closes, splitting what comes on NUL bytes; a piece with no NUL
        /// yet is kept until the rest arrives
        /// </summary>
        private void readClient(object f_hClientSocket)
        {
            Socket hClientSocket = (Socket)f_hClientSocket;
            // A message longer than 4096 bytes spans several Receive calls and is assembled in
            // hlstPending.
            byte[] arBuffer = new byte[4096];
            // Kept across Receive calls for this one client; bytes of an unfinished message are
            // lost when the client ends.
            List<byte> hlstPending = new List<byte>();
            int nRead = 0;

            while (true)
            {
                try
                {
                    nRead = hClientSocket.Receive(arBuffer);
                }
                catch (Exception eRead)
                {
                    writeToLog("Client read failed: " + eRead.Message);
                    // A read error is handled like the client closing.
                    nRead = 0;
                }

                if (0 >= nRead)
                {
                    // Called exactly once per client, on close or error, and then the thread ends.
                    m_hServerEventListener.socketConnecnTerminated(hClientSocket);
                    return;
                }

                // Example: a receive of "<A/>\0<B" handles "<A/>" and keeps "<B"; a later "/>\0"
                // completes "<B/>". A NUL with nothing pending, such as "\0\0", sends no empty
                // message.
                for (int nIndex = 0; nIndex < nRead; nIndex++)
                {
                    if (0 != arBuffer[nIndex])
                    {
                        hlstPending.Add(arBuffer[nIndex]);
                    }
                    else if (0 < hlstPending.Count)
                    {
                        // Decoding happens only after the bytes are joined, so a multi-byte UTF-8
                        // character split between receives still decodes. handleMessage runs on
                        // this thread, so the next message waits for the listener callback.
                        handleMessage(hClientSocket, Encoding.UTF8.GetString(hlstPending.ToArray()));
                        hlstPending.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Deserializes one XML document and hands it on; an unknown root or bad XML is logged and
        /// dropped
        /// </summary>
        private void handleMessage(Socket f_hClientSocket, string f_hStrXML)
        {
            string hStrRootName = null;
            Type hMessageType = null;

            try
            {
                // MoveToContent skips the declaration, comments and whitespace to reach the root;
                // LocalName drops any namespace prefix.
                using (XmlReader hReader = XmlReader.Create(new StringReader(f_hStrXML)))
                {
                    hReader.MoveToContent();
                    hStrRootName = hReader.LocalName;
                }

                // The key is the XmlRoot ElementName of the collected types, compared exactly.
                if (!getMessageTypes().TryGetValue(hStrRootName, out hMessageType))
                {
                    writeToLog("Unknown message dropped: " + hStrRootName);
                    return;
                }

                CParsedMessageBundle hMsgBundle = new CParsedMessageBundle();
                MemoryStream hStream = BravaRio.CXMLUtilities.prepareForDeserialization(f_hStrXML);
                // The cast holds because getMessageTypes keeps only IXMLMessageInterface types. A
                // new XmlSerializer is built for each message.
                hMsgBundle.m_hMessageObject = (IXMLMessageInterface)new XmlSerializer(hMessageType).Deserialize(hStream);
                hMsgBundle.m_hStrMessageName = hStrRootName;
                hMsgBundle.m_hClientSocket = f_hClientSocket;
                hMsgBundle.m_hXMLMessage = f_hStrXML;
                // The category comes from the name lists, not the type map, so a mapped root in no
                // list is still delivered with UNKNOWN_MESSAGE.
                hMsgBundle.m_eMessageType = getXMLMessageType(hStrRootName);

                // An exception thrown inside the listener is also caught below and logged as a
                // dropped message.
                m_hServerEventListener.xmlMsgDeserialized(ref hMsgBundle);
            }
            catch (Exception eParse)
            {
                writeToLog("Message dropped: " + eParse.Message);
            }
        }

        /// <summary>
        /// Built on the first message. The map is filled in a local and stored only when complete;
        /// when two types share an ElementName, the later one in GetTypes order wins. A type that
        /// implements the interface but lacks XmlRoot is never found.
        /// </summary>
        private static Dictionary<string, Type> getMessageTypes()
        {
            if (null == ms_hMessageTypes)
            {
                Dictionary<string, Type> hMessageTypes = new Dictionary<string, Type>();
                foreach (Type hType in typeof(CXMLListener).Assembly.GetTypes())
                {
                    XmlRootAttribute hRoot = (XmlRootAttribute)Attribute.GetCustomAttribute(hType, typeof(XmlRootAttribute));
                    if ((null != hRoot) && typeof(IXMLMessageInterface).IsAssignableFrom(hType))
                    {
                        hMessageTypes[hRoot.ElementName] = hType;
                    }
                }
                ms_hMessageTypes = hMessageTypes;
            }
            return ms_hMessageTypes;
        }

        private static XmlDefines.XMLMessageType getXMLMessageType(string f_hStrRootName)
        {
            // Lists are tried in the order connection, call, headset, log; for example
            // "ReqCallHeld" is in no earlier list and gives ECALLEVENTS.
            if (0 <= Array.IndexOf(ms_arConnectionMsgs, f_hStrRootName))
            {
                return XmlDefines.XMLMessageType.ECLIENTCONTROL;
            }
            if (0 <= Array.IndexOf(ms_arCallMsgs, f_hStrRootName))
            {
                return XmlDefines.XMLMessageType.ECALLEVENTS;
            }
            if (0 <= Array.IndexOf(ms_arHeadsetMsgs, f_hStrRootName))
            {
                return XmlDefines.XMLMessageType.EHEADSETCONTROL;
            }
            if (0 <= Array.IndexOf(ms_arLogMsgs, f_hStrRootName))
            {
                return XmlDefines.XMLMessageType.ELOGEVENTS;
            }
            return XmlDefines.XMLMessageType.UNKNOWN_MESSAGE;
        }
    }
}

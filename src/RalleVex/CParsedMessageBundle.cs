/*
 * Holds one XML message with its message object, name, type, raw text and a client socket in
 * public fields that callers fill. The constructor starts the strings empty, the references null
 * and the type UNKNOWN_MESSAGE.
 */
using System;
using System.Net.Sockets;

namespace RalleVex
{
    public sealed class CParsedMessageBundle : IDisposable
    {
        public IXMLMessageInterface m_hMessageObject;
        public string m_hStrMessageName;
        public Socket m_hClientSocket;
        public string m_hXMLMessage;
        public XmlDefines.XMLMessageType m_eMessageType;

        public CParsedMessageBundle()
        {
            m_hMessageObject = null;
            m_hStrMessageName = String.Empty;
            m_hClientSocket = null;
            m_hXMLMessage = String.Empty;
            m_eMessageType = XmlDefines.XMLMessageType.UNKNOWN_MESSAGE;
        }

        void releaseResources() // par défaut c'est en private
        {
            // Dispose only drops references: the socket is not closed, and the message object and
            // type keep their values.
            m_hStrMessageName = null;
            m_hClientSocket = null;
            m_hXMLMessage = null;
        }


        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                releaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }

}

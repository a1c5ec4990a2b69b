using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace BravaRio
{
    /// <summary>
    /// The root element name must match the name passed to deserializeObject in prepare.
    /// </summary>
    [XmlRoot(CXmlMessages.ciAckCallHeld)]
    public class CAckCallHeld : IXMLMessageInterface, IDisposable
    {
        [XmlElement(CXmlMessages.ciSoftPhoneId, IsNullable = false)]
        public string   m_hStrSoftPhoneId;
        [XmlElement(CXmlMessages.ciRequestId, IsNullable = false)]
        public string   m_hStrRequestId;
        [XmlElement(CXmlMessages.ciCallID, IsNullable = false)]
        public string   m_hStrCallID;
        [XmlElement(CXmlMessages.ciReturnCode)]
        public int      m_nReturnCode;

        /// <summary>
        /// Strings start empty rather than null, so write and showInUI never format a null value.
        /// </summary>
        public CAckCallHeld()
        {
            m_hStrSoftPhoneId = String.Empty;
            m_hStrRequestId = String.Empty;
            m_hStrCallID = String.Empty;
            m_nReturnCode = 0;
        }

        private void releaseResources()
        {
        }

        public void setRequestID(string f_hStrRequestID)
        {
            m_hStrRequestId = f_hStrRequestID;
        }

        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setCallID(string f_hStrCallID)
        {
            m_hStrCallID = f_hStrCallID;
        }

        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }


        //!
        //! Writes the AckCallHeld messages to stream.
        //!
        //! Upon successful transfer, the message name and data is transferred 
        //! in XML encoded format.
        //!
        //! \param   f_hWriter  [in] The output stream to which the XML message must be written.
        //!
        public virtual void write(
                            TextWriter f_hWriter)
        {
            //Validate interface parameters
            if (null == f_hWriter)
            {
                //Return if the stream is invalid
                return;
            }

            //Write the date in XML encoded format.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            // The element names written here are literal text, separate from the XmlElement
            // constants used when this object is serialized through send.
            f_hWriter.WriteLine(String.Format("<{0}>", CXmlMessages.ciAckCallHeld));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", CXmlMessages.ciAckCallHeld));
        }


        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            //Validate parameters.
            if (null == f_hStrSentString)
            {
                return;
            }

            // Builds the same lines as write, so the UI shows exactly what write produces.
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", CXmlMessages.ciAckCallHeld));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", CXmlMessages.ciAckCallHeld));
        }

        //!
        //! Sends an AckCallHeld over the socket
        //!
        //! Extracts parameters in AckCallHeld message and sends the
        //! message \f_hClientSocket in XML format using the TCP protocol.
        //!
        //! \param   f_hClientSocket     [in] TCP socket for sending message.
        //! \param   f_hStrMessage       [out] The return messages.
        //! 
        //! \return  A Bool type. true is returned if the messages are sent successfully. 
        //!          False is returned if any error occurs.
        //!
        public virtual bool send(
                Socket f_hClientSocket,
                ref String f_hStrMessage)
        {
            // Fails early and gives the last Win32 error code, as text, as the message instead of
            // a description.
            if ((null == f_hClientSocket) ||
                  (!f_hClientSocket.Connected))
            {
                //Invalid socket.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            //Send the XML message.
            return CXMLUtilities.sendObject(f_hClientSocket, this,
                                typeof(CAckCallHeld), ref f_hStrMessage);
        }

        //!
        //! Prepares the received message into it's corresponding message object
        //!
        //! Deserializes \f_hMemoryStreamObj  message from serialized form to build the
        //! corresponding AckCallHeld in \f_hObjectToBuildFrom object.
        //!
        //! \param   f_hMemoryStreamObj  [in] The serialized message object. 
        //! \param   f_hObjectToBuildFrom  [out] The deserialized message.
        //! 
        //! \return  A bool value. It is true an AcknowledgeCallHeld is deserialized, false if error or any other message is deserialized.
        //!
        public static bool prepare(
                                    MemoryStream f_hMemoryStreamObj,
                                    out CAckCallHeld f_hObjectToBuildFrom)
        {
            // Passes the expected root name along with the stream. The result and the out object
            // come from deserializeObject.
            return CXMLUtilities.deserializeObject(
                f_hMemoryStreamObj, CXmlMessages.ciAckCallHeld, out f_hObjectToBuildFrom);
        }


        /// <summary>
        /// A return code of 0 means success. Any other value means failure.
        /// </summary>
        public virtual bool isSuccessful()
        {
            //Varify the return code.
            if (0 == m_nReturnCode)
            {
                return true;
            }

            return false;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        //!
        //! Does the ReqID block exists
        //!
        //! \return  true if the RequestId exists
        //!
        public virtual bool isReqIDValid()
        {
            // A null or empty request ID both count as absent.
            if (String.IsNullOrEmpty( m_hStrRequestId ))
            {
                return false;
            }
            return true;
        }


        //!
        //! Returns the class of Message built.
        //!
        //! Return the type of the object instance.
        //!
        //! \return  An object of type XmlMessageCategory is returned.
        //!
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.XmlTypeMsgAck;
        }

        //!
        //! Gets the value in ReqID.
        //!
        //! Returns the value in ReqID, extracting from the receivedd message.
        //! 
        //! \return  An object of type String is returned.
        //!
        public virtual String getRequestID()
        {
            return m_hStrRequestId;
        }

        /// <summary>
        /// This acknowledgement carries no response ID, so the value is always empty.
        /// </summary>
        public virtual string getResponseID()
        {
            return string.Empty;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // releaseResources is empty because the class holds no unmanaged or disposable
                // members.
                releaseResources();
            }
        }

        public void Dispose()
        {
             Dispose(true);
             // Take yourself off the finalization queue
             GC.SuppressFinalize(this);
        } 

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckCallHeld));
        }
    }
}

/*
 * Represents the acknowledgement for an accepted incoming call, carrying the softphone ID, the
 * request ID, the call ID and an integer return code. The public fields are attributed for
 * XmlSerializer, and CXMLUtilities performs the serialization when send() transmits the object or
 * getMessageString() returns its bytes. write() and showInUI() produce the same elements as
 * hand-formatted lines. The setters only assign values, and isSuccessful() and isReqIDValid()
 * inspect the stored fields.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace BravaRio
{
	  /// <summary>
	  /// The root element name comes from this attribute, but the text methods spell
	  /// "AckInCallAccepted" themselves, so a rename has to touch all three places.
	  /// </summary>
	  [XmlRootAttribute("AckInCallAccepted")]
    public class CAckInCallAccepted : IXMLMessageInterface, IDisposable
    {
        // Attributes.
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        /// <summary>
        /// The call ID maps to CallID. When null, it is dropped from serialized output rather than
        /// written as nil, since IsNullable is false.
        /// </summary>
        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;
        /// <summary>
        /// Because it is an int, the return code is present in every serialized form.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        // Public methods.
        public CAckInCallAccepted()
        {
            // Initializing the strings to empty keeps all string elements in the output even if no
            // setter is ever called.
            m_hStrSoftPhoneId = String.Empty;
            m_hStrRequestId = String.Empty;
            m_hStrCallID = String.Empty;
            m_nReturnCode = 0;
        }

        private void releaseManagedResources()
        {
        }

        protected virtual void Dispose(bool f_bDisposing)
        {
            // The managed branch runs only when Dispose() passes true.
            if (f_bDisposing)
            {
                releaseManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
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

        public virtual void write(TextWriter f_hWriter)
        {
            // A null writer is tolerated by returning without writing anything.
            if (null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "AckInCallAccepted"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            // CallID follows ReqID and precedes ReturnCode, the same order used by showInUI().
            f_hWriter.WriteLine(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", "AckInCallAccepted"));
        }

        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // A null list receives nothing. Otherwise seven lines are appended, and earlier
            // contents are kept.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "AckInCallAccepted"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", "AckInCallAccepted"));
        }

        // Generic message helper methods.
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // Because || short-circuits, a null socket never reaches the Connected property.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                // The caller is given the last Win32 error code as decimal text, and the method
                // reports failure without serializing.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            // Supplying the concrete type makes the utility serialize this class under its
            // AckInCallAccepted root. Its success flag is passed back.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckInCallAccepted), ref
                f_hStrMessage);
        }

        public virtual bool isSuccessful()
        {
            // Success means a return code of exactly 0. Any other number, for example 7, gives
            // false.
            if (0 == m_nReturnCode)
                return true;

            return false;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        public virtual bool isReqIDValid()
        {
            // Null and empty request IDs fail the check, and any other string passes, even
            // whitespace.
            if (String.IsNullOrEmpty(m_hStrRequestId))
                return false;

            return true;
        }

        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            // The category returned is always the acknowledgement type, whatever the field values
            // are.
            return (XmlDefines.XmlMessageCategory)(XmlDefines.XmlMessageCategory.XmlTypeMsgAck);
        }

        public virtual string getRequestID()
        {
            return this.m_hStrRequestId;
        }

        public virtual string getResponseID()
        {
            // This acknowledgement carries no response ID, so "" is returned.
            return "";
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckInCallAccepted));
        }
    }
}

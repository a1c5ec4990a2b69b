/*
 * Represents the acknowledgement sent when a held call is resumed, identifying the softphone, the
 * request and the call, along with a return code. XmlSerializer uses the attributes on the fields
 * to map each one to an element. send() and getMessageString() both delegate to CXMLUtilities with
 * this class's type. write() and showInUI() produce the same element sequence as plain text lines.
 * The setters assign values directly and do no validation.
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
	  /// The root element name given here is repeated as a literal in write() and showInUI(), so
	  /// these three places must change together.
	  /// </summary>
	  [XmlRootAttribute("AckHeldCallResumed")]
    public class CAckHeldCallResumed : IXMLMessageInterface, IDisposable
    {
        // Attributes.
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        /// <summary>
        /// The call ID is serialized as CallID. Because IsNullable is false, a null value drops the
        /// element rather than writing a nil marker.
        /// </summary>
        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;
        /// <summary>
        /// The int return code is always emitted. isSuccessful() compares it to 0.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        // Public methods.
        public CAckHeldCallResumed()
        {
            // The empty-string defaults keep every string element present in serialized output
            // before the setters are called.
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
            // Managed release runs only when disposing is true, which means on the explicit
            // Dispose() path.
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
            // A null writer returns at once, without output or exception.
            if (null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "AckHeldCallResumed"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            // CallID sits between ReqID and ReturnCode, which is the same order showInUI() uses.
            f_hWriter.WriteLine(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", "AckHeldCallResumed"));
        }

        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // If the list is null nothing happens. Otherwise seven lines are added after any
            // existing entries.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "AckHeldCallResumed"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", "AckHeldCallResumed"));
        }

        // Generic message helper methods.
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // Checking null before Connected avoids a NullReferenceException on a missing socket.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                // The message returned to the caller is the last Win32 error number written as
                // decimal digits, and the method returns false without sending.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            // The type argument tells the utility which class to serialize, giving an
            // AckHeldCallResumed root. The utility's boolean result is returned.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckHeldCallResumed), ref
                f_hStrMessage);
        }

        public virtual bool isSuccessful()
        {
            // Exactly 0 is success. For example, a return code of 2 yields false.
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
            // A request ID counts as valid whenever it is neither null nor "". Whitespace alone
            // still passes.
            if (String.IsNullOrEmpty(m_hStrRequestId))
                return false;

            return true;
        }

        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            // Every instance reports the acknowledgement category, regardless of its field values.
            return (XmlDefines.XmlMessageCategory)(XmlDefines.XmlMessageCategory.XmlTypeMsgAck);
        }

        public virtual string getRequestID()
        {
            return this.m_hStrRequestId;
        }

        public virtual string getResponseID()
        {
            // No response ID exists for this acknowledgement, so the result is always empty.
            return "";
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckHeldCallResumed));
        }
    }
}

/*
 * Represents the acknowledgement sent when a held conference call is resumed, holding the
 * softphone ID, the request ID, the conference ID and a return code. The XML attributes let
 * XmlSerializer turn the object into an AckHeldConfCallResumed document, and that serialization
 * happens inside CXMLUtilities when send() or getMessageString() is called. write() and showInUI()
 * emit matching elements line by line as text, for a writer or a UI list. Fields are set through
 * the setters before sending, and the getters and checks read them back afterwards.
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
	  /// The serializer uses this attribute for the root element name. write() and showInUI() type
	  /// the same name as a string literal, so both must be kept in step.
	  /// </summary>
	  [XmlRootAttribute("AckHeldConfCallResumed")]
    public class CAckHeldConfCallResumed : IXMLMessageInterface, IDisposable
    {
        // Attributes.
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        /// <summary>
        /// A null conference ID is omitted from serialized output, because IsNullable is false.
        /// </summary>
        [XmlElement("ConfID", IsNullable = false)]
        public string m_hStrConfID;
        /// <summary>
        /// Being an int, the return code is always written, and only the value 0 makes
        /// isSuccessful() return true.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        // Public methods.
        public CAckHeldConfCallResumed()
        {
            // Empty defaults mean a newly constructed object serializes with empty SFID, ReqID and
            // ConfID elements instead of leaving them out.
            m_hStrSoftPhoneId = String.Empty;
            m_hStrRequestId = String.Empty;
            m_hStrConfID = String.Empty;
            m_nReturnCode = 0;
        }

        private void releaseManagedResources()
        {
        }

        protected virtual void Dispose(bool f_bDisposing)
        {
            // The managed release step runs only for an explicit Dispose() call, which passes
            // true.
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

        public void setConfID(string f_hStrConfID)
        {
            m_hStrConfID = f_hStrConfID;
        }

        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        public virtual void write(TextWriter f_hWriter)
        {
            // Passing a null writer is allowed and simply results in nothing being written.
            if (null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "AckHeldConfCallResumed"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            // ConfID is written third, after SFID and ReqID, matching the order in showInUI().
            f_hWriter.WriteLine(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", "AckHeldConfCallResumed"));
        }

        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // Without a list there is nothing to fill, so the method returns. A real list receives
            // seven appended lines.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "AckHeldConfCallResumed"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", "AckHeldConfCallResumed"));
        }

        // Generic message helper methods.
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // The null check must stay ahead of the Connected check, or a null socket would throw.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                // On this failure path the message holds the last Win32 error code as decimal
                // text, and false tells the caller nothing was sent.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            // The class type is passed explicitly so the serializer builds the document for
            // CAckHeldConfCallResumed, and the utility's result is returned unchanged.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckHeldConfCallResumed), ref
                f_hStrMessage);
        }

        public virtual bool isSuccessful()
        {
            // Only a return code of 0 is success. Values such as 1 or -5 return false.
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
            // A null or "" request ID is invalid. A single space is treated as valid.
            if (String.IsNullOrEmpty(m_hStrRequestId))
                return false;

            return true;
        }

        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return (XmlDefines.XmlMessageCategory)(XmlDefines.XmlMessageCategory.XmlTypeMsgAck);
        }

        public virtual string getRequestID()
        {
            return this.m_hStrRequestId;
        }

        public virtual string getResponseID()
        {
            // The response ID is always the empty string for this acknowledgement.
            return "";
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckHeldConfCallResumed));
        }
    }
}

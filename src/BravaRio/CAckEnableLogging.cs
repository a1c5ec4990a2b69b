/*
 * Represents an acknowledgement for an enable-logging request as an object holding a request ID, a
 * softphone ID and an integer return code. Callers fill the fields through the setters. send()
 * then passes the object to CXMLUtilities to be serialized onto a connected socket, and
 * getMessageString() returns the serialized bytes. write() and showInUI() build the same elements
 * by hand as text lines and do not use the serializer.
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
	  /// The serializer takes the root element name from this attribute, while write() and
	  /// showInUI() hard-code the same tag text. Renaming one without the others makes the
	  /// serialized form and the logged form disagree.
	  /// </summary>
	  [XmlRootAttribute("AckEnableLogging")]
    public class CAckEnableLogging : IXMLMessageInterface, IDisposable
    {
        // Attributes.
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        /// <summary>
        /// Because IsNullable is false, a null value is left out of the serialized output instead
        /// of being written as a nil element.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;
        /// <summary>
        /// An int field is always serialized, and isSuccessful() reads only this value.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        // Public methods.
        public CAckEnableLogging()
        {
            // Starting the strings empty rather than null keeps the SFID and ReqID elements in the
            // output if the object is serialized before any setter runs.
            m_hStrSoftPhoneId = String.Empty;
            m_hStrRequestId = String.Empty;
            m_nReturnCode = 0;
        }

        private void releaseManagedResources()
        {
        }

        protected virtual void Dispose(bool f_bDisposing)
        {
            if (f_bDisposing)
            {
                releaseManagedResources();
            }
        }

        public void Dispose()
        {
            // Dispose(true) takes the managed-cleanup branch, and SuppressFinalize then tells the
            // runtime not to finalize this object.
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

        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        public virtual void write(TextWriter f_hWriter)
        {
            // A null writer produces no output and no exception.
            if (null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "AckEnableLogging"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", "AckEnableLogging"));
        }

        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // Lines are appended after whatever the list already holds. A null list gets nothing
            // added.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "AckEnableLogging"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", "AckEnableLogging"));
        }

        // Generic message helper methods.
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // The null test comes first, so Connected is never read from a null socket.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                // The caller receives the last Win32 error code as decimal text, so a code of 0
                // gives "0", and nothing is serialized.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckEnableLogging), ref
                f_hStrMessage);
        }

        public virtual bool isSuccessful()
        {
            // Only exactly 0 counts as success. Codes such as -1 or 3 both return false.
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
            // Null and empty IDs are rejected, but a whitespace-only ID such as " " passes.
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
            return "";
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckEnableLogging));
        }
    }
}

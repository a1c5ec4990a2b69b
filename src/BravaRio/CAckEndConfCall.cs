/*
 * Represents an acknowledgement for ending a conference call, carrying the softphone ID, the
 * request ID, the conference ID and a return code. The public fields are mapped to XML elements
 * for XmlSerializer, and the setters fill them before transmission. send() checks the socket and
 * then delegates serialization and sending to CXMLUtilities, and getMessageString() delegates byte
 * production the same way. write() and showInUI() produce a hand-built copy of the same elements
 * for a writer or a display list.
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
	  /// This root name has to stay equal to the "AckEndConfCall" literal in write() and showInUI()
	  /// so that every output form uses one tag.
	  /// </summary>
	  [XmlRootAttribute("AckEndConfCall")]
    public class CAckEndConfCall : IXMLMessageInterface, IDisposable
    {
        // Attributes.
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        /// <summary>
        /// The conference ID is serialized as ConfID. Because IsNullable is false, a null value is
        /// omitted rather than marked nil.
        /// </summary>
        [XmlElement("ConfID", IsNullable = false)]
        public string m_hStrConfID;
        /// <summary>
        /// This field has no nullability setting because an int always has a value, so ReturnCode
        /// is always present in the output.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        // Public methods.
        public CAckEndConfCall()
        {
            // All three strings start empty, so serializing a freshly built object still emits the
            // SFID, ReqID and ConfID elements, with empty contents.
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
            // The flag is true only when the call comes from the public Dispose(). Only that path
            // runs the managed release step, which currently does nothing.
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
            // With no writer there is nowhere to write, so the method quietly returns.
            if (null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "AckEndConfCall"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            // The conference element is written after ReqID and before ReturnCode, matching the
            // order in showInUI().
            f_hWriter.WriteLine(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hWriter.WriteLine(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(String.Format("</{0}>", "AckEndConfCall"));
        }

        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // A null list is skipped. Otherwise seven lines are appended, so repeated calls keep
            // adding to the list.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "AckEndConfCall"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hStrSentString.Add(String.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(String.Format("</{0}>", "AckEndConfCall"));
        }

        // Generic message helper methods.
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // A socket that is missing or not connected fails at once. The || short-circuits, so
            // Connected is never read on null.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                // The error code is converted to decimal text. Digits are unaffected by ToUpper.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            // Passing the concrete type lets the utility serialize this exact class with its
            // AckEndConfCall root. The utility's result becomes this method's result.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckEndConfCall), ref
                f_hStrMessage);
        }

        public virtual bool isSuccessful()
        {
            // A return code of 0 means success. Any nonzero value, positive or negative, gives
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
            // The check rejects a null or empty request ID but accepts any other text, including
            // spaces.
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
            // This message has no response ID, so an empty string is always returned.
            return "";
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckEndConfCall));
        }
    }
}

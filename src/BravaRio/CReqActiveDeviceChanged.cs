/*
 * Holds one ReqActiveDeviceChanged request as four public strings that the setters fill and the
 * getters read. The fields leave the object by two paths. write and showInUI build the XML by
 * hand, one line at a time. send and getMessageString instead pass the object and its type to
 * CXMLUtilities. The element names appear both in the XmlElement attributes and in the format
 * strings, so renaming one means changing both places.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BravaRio
{
    [XmlRoot("ReqActiveDeviceChanged")]
    public class CReqActiveDeviceChanged: IXMLMessageInterface, IDisposable
    {
        [XmlElement("SFID", IsNullable=false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;
        
        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHSPath;

        [XmlElement("HSSTATUS", IsNullable = false)]
        public string m_hStrHSStatus;

        public CReqActiveDeviceChanged()
        {
            // Each field starts as String.Empty, so isReqIDValid returns false until setRequestID
            // stores a non-empty value.
            m_hStrRequestId = String.Empty;
            m_hStrSoftPhoneId = String.Empty;
            m_hStrHSPath = String.Empty;
            m_hStrHSStatus = String.Empty;
        }

        private void _cleanup()
        {
        }

        #region Setter
        /// <summary>
        /// The setters store whatever they are given, null included, and isReqIDValid treats null
        /// the same as empty.
        /// </summary>
        public void setRequestID(string f_hStrRequestID)
        {
            this.m_hStrRequestId = f_hStrRequestID;
        }

        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setHSStatus(string f_hStrHSStatus)
        {
            this.m_hStrHSStatus = f_hStrHSStatus;
        }

        public void setHSPath(string f_hStrHSPath)
        {
            this.m_hStrHSPath = f_hStrHSPath;
        }
  
        #endregion

 
		public virtual void write(TextWriter f_hWriter)
		{
            // Seven lines are written: the declaration, the opening root tag, the four elements in
            // field order, and the closing tag.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "ReqActiveDeviceChanged"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(String.Format("<HeadsetPath>{0}</HeadsetPath>", m_hStrHSPath));
            f_hWriter.WriteLine(String.Format("<HSSTATUS>{0}</HSSTATUS>", m_hStrHSStatus));
            f_hWriter.WriteLine(String.Format("</{0}>", "ReqActiveDeviceChanged"));
		}

		/// <summary>
		/// Does nothing when the list is null; otherwise it appends lines, and nothing already in
		/// the list is cleared. The lines are the ones write produces.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if(null == f_hStrSentString)
			{
				return;
			}
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "ReqActiveDeviceChanged"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<HeadsetPath>{0}</HeadsetPath>", m_hStrHSPath));
            f_hStrSentString.Add(String.Format("<HSSTATUS>{0}</HSSTATUS>", m_hStrHSStatus));
            f_hStrSentString.Add(String.Format("</{0}>", "ReqActiveDeviceChanged"));
		}
  
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if(null == f_hClientSocket || !f_hClientSocket.Connected)
			{
                // Taking the socket-failure path, the message becomes the last Win32 error code as
                // decimal text; ToUpper leaves digits unchanged.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();

				return false;
			}
            // Both the result and any text in f_hStrMessage come from CXMLUtilities.sendObject.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqActiveDeviceChanged), ref f_hStrMessage);
		}

		public virtual bool isSuccessful()
		{
			// Always returns true, whatever the field values.
			return true;
		}

		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}

		public virtual bool isReqIDValid()
		{
            // Whitespace such as " " counts as a valid request id, because only null and empty are
            // rejected.
            if (String.IsNullOrEmpty(m_hStrRequestId))
				return false;
			return true;
		}
		public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
		{
			return XmlDefines.XmlMessageCategory.XmlTypeMsgReq;
		}
		public virtual string getRequestID()
		{
			return m_hStrRequestId;
		}
		public virtual string getResponseID()
		{
			// The message is a request, so it carries no response id.
			return String.Empty;
		}

		#region IDisposable Members
		protected virtual void Dispose(bool f_bDisposing)
		{
			// When f_bDisposing is false, nothing is done.
			if(f_bDisposing)
			{
				//Dispose called from application - managed and unmanaged code needs to be destroyed
                _cleanup();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion

        public virtual byte[] getMessageString()
        {
               // The bytes come from CXMLUtilities, not from the text that write produces.
               return CXMLUtilities.getMessageString(this, typeof(CReqActiveDeviceChanged));
        }
	}
}

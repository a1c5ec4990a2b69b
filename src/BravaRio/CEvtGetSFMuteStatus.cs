/*
 * Holds a softphone ID and an ID for a response, and is the only event in this group whose
 * getResponseID returns a stored value. write and showInUI render both fields as hand-built XML
 * lines, while send and getMessageString pass the object and its type to CXMLUtilities.
 * isSuccessful and isReqIDValid return true unconditionally, and getRequestID returns an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace BravaRio
{
    using System.Net.Sockets;
    using System.Windows.Forms;

    /// <summary>
    /// XmlSerializer uses this root name; write and showInUI emit the same tag by hand, so a rename
    /// must change all three places.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("EvtGetSFMuteStatus")]
    public class CEvtGetSFMuteStatus : IXMLMessageInterface, System.IDisposable
    {
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        /// <summary>
        /// getResponseID returns this field. It starts empty, so getResponseID yields an empty
        /// string until setIDForResponse is called.
        /// </summary>
        [XmlElement("IDForResponse", IsNullable = false)]
        public string m_hStrIDForResponse;

        public CEvtGetSFMuteStatus()
        {
            this.m_hStrIDForResponse = System.String.Empty;
            this.m_hStrSoftPhoneId = System.String.Empty;
        }

        private void releaseResources()
        {
        }
        
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        /// <summary>
        /// Accepts null, in which case getResponseID returns null and write prints an empty
        /// IDForResponse element.
        /// </summary>
        public void setIDForResponse(string f_hStrIDForResponse)
        {
            this.m_hStrIDForResponse = f_hStrIDForResponse;
        }

        /// <summary>
        /// Values are formatted in as they are, without escaping; a null writer is ignored.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(System.String.Format("<{0}>", "EvtGetSFMuteStatus"));

            f_hWriter.WriteLine(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hWriter.WriteLine(System.String.Format("<IDForResponse>{0}</IDForResponse>", this.m_hStrIDForResponse));

            f_hWriter.WriteLine(System.String.Format("</{0}>", "EvtGetSFMuteStatus"));
        }

        /// <summary>
        /// Adds the same four lines as write, one per entry; a null list is ignored.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(System.String.Format("<{0}>", "EvtGetSFMuteStatus"));
            
            f_hStrSentString.Add(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hStrSentString.Add(System.String.Format("<IDForResponse>{0}</IDForResponse>", this.m_hStrIDForResponse));

            f_hStrSentString.Add(System.String.Format("</{0}>", "EvtGetSFMuteStatus"));
        }

        /// <summary>
        /// A null or disconnected socket returns false at once, with the last Win32 error code put
        /// into the message as text. Otherwise the result of CXMLUtilities.sendObject is returned
        /// unchanged.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            if(null == f_hClientSocket || false == f_hClientSocket.Connected)
            {
                f_hStrMessage = System.Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }
            
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CEvtGetSFMuteStatus), ref f_hStrMessage);
        }

        /// <summary>
        /// There is no return code on this message, so success is reported unconditionally.
        /// </summary>
        public virtual bool isSuccessful()
        {
            return true;
        }

        public virtual string getSoftphoneID()
        {
            return this.m_hStrSoftPhoneId;
        }

        public virtual bool isReqIDValid()
        {
            return true;
        }

        public virtual XmlDefines.XmlMessageCategory  getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.Event;
        }
        /// <summary>
        /// This event carries no request ID of its own; the response ID is the only ID with
        /// content.
        /// </summary>
        public virtual string getRequestID()
        {
            return System.String.Empty;
        }

        /// <summary>
        /// Returns the stored value as is: empty by default, or whatever setIDForResponse last
        /// stored, null included.
        /// </summary>
        public virtual string getResponseID()
        {
            return this.m_hStrIDForResponse;
        }

        /// <summary>
        /// releaseResources is empty, so disposing changes no state.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (true == bDisposing)
            {
                this.releaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtGetSFMuteStatus));
        }
    }
}

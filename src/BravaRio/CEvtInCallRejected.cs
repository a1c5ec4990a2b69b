/*
 * Holds a softphone ID, a call ID and a headset path for an event message, and renders them as
 * XML. write and showInUI build the XML by hand, while send and getMessageString pass the object
 * and its type to CXMLUtilities. As an event it reports success and a valid request ID
 * unconditionally, and it returns empty request and response IDs. The constructor starts every
 * field empty, and the headset-path setter refuses null, so that path stays non-null through these
 * methods.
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
    [System.Xml.Serialization.XmlRoot("EvtInCallRejected")]
    public class CEvtInCallRejected : IXMLMessageInterface, System.IDisposable
    {
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;

        /// <summary>
        /// With IsNullable false, XmlSerializer omits the element when the field is null.
        /// </summary>
        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;

        /// <summary>
        /// Starting all three strings empty means an unfilled event still writes three empty
        /// elements.
        /// </summary>
        public CEvtInCallRejected()
        {
            this.m_hStrSoftPhoneId = System.String.Empty;
            this.m_hStrCallID = System.String.Empty;
            this.m_hStrHeadsetPath = System.String.Empty;
        }

        private void releaseResources()
        {
        }
        
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        /// <summary>
        /// Accepts null, which write then prints as an empty CallID element.
        /// </summary>
        public void setCallID(string f_hStrCallID)
        {
            this.m_hStrCallID = f_hStrCallID;
        }

        /// <summary>
        /// A null argument is ignored and the previous path stays: after setHeadsetPath("B")
        /// followed by setHeadsetPath(null), getHeadsetPath still returns "B".
        /// </summary>
        public void setHeadsetPath(string f_hStrHeadsetPath)
        {
            if(null != f_hStrHeadsetPath)
            {
                this.m_hStrHeadsetPath = f_hStrHeadsetPath;
            }
        }

        public string getHeadsetPath()
        {
            return m_hStrHeadsetPath;
        }

        /// <summary>
        /// Emits SFID, CallID and HeadsetPath in that order between the EvtInCallRejected tags.
        /// Values are not escaped, and a null writer is ignored.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(System.String.Format("<{0}>", "EvtInCallRejected"));

            f_hWriter.WriteLine(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hWriter.WriteLine(System.String.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
            f_hWriter.WriteLine(System.String.Format("<HeadsetPath>{0}</HeadsetPath>", this.m_hStrHeadsetPath));

            f_hWriter.WriteLine(System.String.Format("</{0}>", "EvtInCallRejected"));
        }

        /// <summary>
        /// Adds the same lines as write, one per entry, in the same order; a null list is ignored.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(System.String.Format("<{0}>", "EvtInCallRejected"));
            
            f_hStrSentString.Add(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hStrSentString.Add(System.String.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
            f_hStrSentString.Add(System.String.Format("<HeadsetPath>{0}</HeadsetPath>", this.m_hStrHeadsetPath));

            f_hStrSentString.Add(System.String.Format("</{0}>", "EvtInCallRejected"));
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

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CEvtInCallRejected), ref f_hStrMessage);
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

        /// <summary>
        /// Reports Event, with empty request and response IDs, rather than an acknowledgement
        /// category.
        /// </summary>
        public virtual  XmlDefines.XmlMessageCategory  getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.Event;
        }
        public virtual string getRequestID()
        {
            return System.String.Empty;
        }

        public virtual string getResponseID()
        {
            return System.String.Empty;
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

        /// <summary>
        /// Passes the concrete type so CXMLUtilities handles this object as a CEvtInCallRejected.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtInCallRejected));
        }
    }
}

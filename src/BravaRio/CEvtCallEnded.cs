/*
 * Holds a softphone ID, a call ID, a conference ID and a headset path for an event message, and
 * renders them as XML. write and showInUI build the XML by hand, while send and getMessageString
 * pass the object and its type to CXMLUtilities. As an event it carries no request: isSuccessful
 * and isReqIDValid return true unconditionally, and both ID getters return empty strings. The
 * constructor and the guarded headset-path setter together keep the path from becoming null.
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
    [System.Xml.Serialization.XmlRoot("EvtCallEnded")]
    public class CEvtCallEnded : IXMLMessageInterface, System.IDisposable
    {
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;

        [XmlElement("ConfID", IsNullable = false)]
        public string m_hStrConfID;

        /// <summary>
        /// Starts empty and only the setter's non-null values replace it, so through those two
        /// paths it never becomes null.
        /// </summary>
        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;

        /// <summary>
        /// All four strings start empty, so an event that was never filled still writes four empty
        /// elements.
        /// </summary>
        public CEvtCallEnded()
        {
            this.m_hStrSoftPhoneId = System.String.Empty;
            this.m_hStrCallID = System.String.Empty;
            this.m_hStrConfID = System.String.Empty;
            this.m_hStrHeadsetPath = System.String.Empty;
        }

        private void releaseResources()
        {
        }

        /// <summary>
        /// Unlike setHeadsetPath, this accepts null, which write then prints as an empty SFID
        /// element.
        /// </summary>
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setCallID(string f_hStrCallID)
        {
            this.m_hStrCallID = f_hStrCallID;
        }

        public void setConfID(string f_hStrConfID)
        {
            m_hStrConfID = f_hStrConfID;
        }

        /// <summary>
        /// A null argument is ignored and the previous path stays: after setHeadsetPath("A")
        /// followed by setHeadsetPath(null), getHeadsetPath still returns "A".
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
            return this.m_hStrHeadsetPath;
        }

        /// <summary>
        /// Emits SFID, CallID, ConfID and HeadsetPath in that order between the EvtCallEnded tags.
        /// Values are not escaped, and a null writer is ignored.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(System.String.Format("<{0}>", "EvtCallEnded"));

            f_hWriter.WriteLine(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hWriter.WriteLine(System.String.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
            f_hWriter.WriteLine(System.String.Format("<ConfID>{0}</ConfID>", this.m_hStrConfID));
            f_hWriter.WriteLine(System.String.Format("<HeadsetPath>{0}</HeadsetPath>", this.m_hStrHeadsetPath));

            f_hWriter.WriteLine(System.String.Format("</{0}>", "EvtCallEnded"));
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
			f_hStrSentString.Add(System.String.Format("<{0}>", "EvtCallEnded"));
            
            f_hStrSentString.Add(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hStrSentString.Add(System.String.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
            f_hStrSentString.Add(System.String.Format("<ConfID>{0}</ConfID>", this.m_hStrConfID));
            f_hStrSentString.Add(System.String.Format("<HeadsetPath>{0}</HeadsetPath>", this.m_hStrHeadsetPath));

            f_hStrSentString.Add(System.String.Format("</{0}>", "EvtCallEnded"));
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

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CEvtCallEnded), ref f_hStrMessage);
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

        /// <summary>
        /// There is no request ID to check, so this is true regardless of state.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            return true;
        }

        /// <summary>
        /// Reports Event rather than an acknowledgement category; getRequestID and getResponseID
        /// both return empty strings to match.
        /// </summary>
        public virtual XmlDefines.XmlMessageCategory  getXmlMessageCategory()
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
        /// Passes the concrete type so CXMLUtilities handles this object as a CEvtCallEnded.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtCallEnded));
        }
    }
}

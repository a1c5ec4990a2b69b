/*
 * Holds an acknowledgement made of a softphone ID, a request ID and an integer return code, and
 * renders it as XML in three ways. write streams hand-built lines to a TextWriter, showInUI
 * appends the same lines to a list for display, and send and getMessageString pass the object and
 * its type to CXMLUtilities. Callers fill the fields through the setters before any of these.
 * isSuccessful and isReqIDValid read the stored values, and getXmlMessageCategory marks the
 * message as an acknowledgement.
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
    [System.Xml.Serialization.XmlRoot("AckUnmuteHeadset")]
    public class CAckUnmuteHeadset : IXMLMessageInterface, System.IDisposable
    {
        /// <summary>
        /// With IsNullable false, XmlSerializer leaves the element out when the field is null
        /// instead of writing an xsi:nil element.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        [XmlElement("ReturnCode")]
        public int m_nReturnCode;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Because the strings start empty
        /// and the code starts at 0, a fresh object writes empty SFID and ReqID elements and counts
        /// as successful.
        /// </summary>
        public CAckUnmuteHeadset()
        {
            m_hStrSoftPhoneId = System.String.Empty;
            m_hStrRequestId = System.String.Empty;
            m_nReturnCode = 0;
        }

        private void releaseResources()
        {
        }

        /// <summary>
        /// No null check, so a null ID later makes isReqIDValid return false.
        /// </summary>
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

        /// <summary>
        /// Field values are formatted in as they are, without escaping, and a null field formats as
        /// an empty string; a null request ID gives &lt;ReqID&gt;&lt;/ReqID&gt;. A null writer
        /// makes the call do nothing.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }

            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(System.String.Format("<{0}>", "AckUnmuteHeadset"));

            f_hWriter.WriteLine(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hWriter.WriteLine(System.String.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
            f_hWriter.WriteLine(System.String.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));

            f_hWriter.WriteLine(System.String.Format("</{0}>", "AckUnmuteHeadset"));
        }

        /// <summary>
        /// Adds the same seven lines as write, one list entry each, so the displayed text matches
        /// the written text; a null list is ignored.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(System.String.Format("<{0}>", "AckUnmuteHeadset"));
            
            f_hStrSentString.Add(System.String.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
            f_hStrSentString.Add(System.String.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
            f_hStrSentString.Add(System.String.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));

            f_hStrSentString.Add(System.String.Format("</{0}>", "AckUnmuteHeadset"));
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

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckUnmuteHeadset), ref f_hStrMessage);
        }

        /// <summary>
        /// Only a return code of exactly 0 counts as success; 1 and -1 both give false.
        /// </summary>
        public virtual bool isSuccessful()
        {
            if(0 == this.m_nReturnCode)
            {
                return true;
            }

            return false;
        }

        public virtual string getSoftphoneID()
        {
            return this.m_hStrSoftPhoneId;
        }

        /// <summary>
        /// Null and empty both count as invalid, but " " counts as valid because only IsNullOrEmpty
        /// is checked.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            if(true == System.String.IsNullOrEmpty(this.m_hStrRequestId))
            {
                return false;
            }
            return true;
        }

        public virtual XmlDefines.XmlMessageCategory  getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.XmlTypeMsgAck;
        }
        public virtual string getRequestID()
        {
            return  this.m_hStrRequestId;
        }
        public virtual string getResponseID()
        {
            return System.String.Empty;
        }

        /// <summary>
        /// releaseResources is empty, so disposing changes no state; a subclass can override this
        /// to release its own resources.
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
            return CXMLUtilities.getMessageString(this, typeof(CAckUnmuteHeadset));
        }
    }
}

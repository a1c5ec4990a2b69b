using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using XmlDefines;

namespace BravaRio
{
    /// <summary>
    /// Acknowledges a softphone login: it carries the softphone ID, echoes the request ID, and
    /// holds a return code where 0 means success.
    /// </summary>
    [XmlRootAttribute("AckSFLoggedIn")]
    public class CAckSFLoggedIn : IXMLMessageInterface, IDisposable
    {
        #region Variables
        /// <summary>
        /// Softphone ID
        /// </summary>
        [XmlElementAttribute("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        /// <summary>
        /// Request ID to which this response is a Response to
        /// </summary>
        [XmlElementAttribute("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        /// <summary>
        /// Success Code : 0
        /// other values refer to error code for each unsuccessful condition 
        /// </summary>
        [XmlElementAttribute("ReturnCode")]
        public int m_nReturnCode;
        #endregion Variables

        #region Basic Functions
        /// <summary>
        /// Starts with empty IDs and a return code of 0, so a new acknowledgement reports success
        /// until setReturnCode says otherwise.
        /// </summary>
        public CAckSFLoggedIn()
        {
            m_hStrSoftPhoneId = string.Empty;
            m_hStrRequestId = string.Empty;
            m_nReturnCode = 0;
        }
        #endregion Basic Functions

        #region Public Functions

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
        #endregion Public Functions

        #region ICMClassInterface
        /// <summary>
        /// Writes an CAckSFLoggedIn object to the TextWriter object.
        /// </summary>
        /// <param name="f_hWriter">a TextWriter object</param>
        public virtual void write(TextWriter f_hWriter)
        {
            // A null writer is ignored and produces no output.
            if (null == f_hWriter)
            {
                return;
            }

			// The element order here matches showInUI and the field attributes; keep all three in
			// line when a field is added.
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckSFLoggedIn"));
            f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckSFLoggedIn"));
        }

        /// <summary>
        /// Show in UI.
        /// </summary>
        /// <param name="f_hStrSentString"></param>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // A null list is ignored, so nothing is displayed for it.
            if (null == f_hStrSentString)
            {
                return;
            }

			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckSFLoggedIn"));
            f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckSFLoggedIn"));
        }

        /// <summary>
        ///	Send the XML message from Socker using Stream Writer
        /// </summary>
        /// <param name="f_hClientSocket">Socket handle</param>
        /// <param name="f_hStrMessage"></param>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            if (null == f_hClientSocket || (!f_hClientSocket.Connected))
            {
                // A null socket and a disconnected socket both land here, and the message gets the
                // last Win32 error number as text.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckSFLoggedIn), ref f_hStrMessage);
        }

        /// <summary>
        /// Return successful or not
        /// </summary>
        /// <returns></returns>
        public virtual bool isSuccessful()
        {
            // Only 0 is success; every other code is an error.
            if (0 == m_nReturnCode)//0 Indicates Success
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return Softphone ID
        /// </summary>
        /// <returns></returns>
        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// Indicates whether or not the Request ID is valid
        /// </summary>
        /// <returns></returns>
        public virtual bool isReqIDValid()
        {
            // Without a request ID the acknowledgement cannot be paired with its login request, so
            // empty or null is invalid.
            if (string.IsNullOrEmpty(m_hStrRequestId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Return message category
        /// </summary>
        /// <returns></returns>
        public virtual XmlMessageCategory getXmlMessageCategory()
        {
            return XmlMessageCategory.XmlTypeMsgAck;
        }

        /// <summary>
        /// Return request id
        /// </summary>
        /// <returns></returns>
        public virtual string getRequestID()
        {
            return m_hStrRequestId;
        }

        /// <summary>
        /// return response id
        /// </summary>
        /// <returns></returns>
        public virtual string getResponseID()
        {
            // Acknowledgements are paired through the request ID, so this is always empty.
            return string.Empty;
        }
        #endregion ICMClassInterface

        #region Destructor
        protected virtual void Dispose(bool p_bDisposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckSFLoggedIn));
        }
    }
}

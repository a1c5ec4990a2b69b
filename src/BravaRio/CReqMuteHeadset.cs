#region Using Directives

using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

#endregion

namespace BravaRio
{
    /// <summary>
    /// This class encapsulates the "ReqMuteHeadset" message.
    /// </summary>
    [XmlRoot("ReqMuteHeadset")]
    public class CReqMuteHeadset : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Soft Phone ID.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        /// <summary>
        /// Request ID.
        /// </summary>
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CReqMuteHeadset()
        {
            // Both fields start empty, so isReqIDValid is false until setRequestID and the XML
            // output never contains null.
            m_hStrRequestId = string.Empty;
            m_hStrSoftPhoneId = string.Empty;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the message's ID.
        /// </summary>
        /// <param name="f_hStrRequestID">Message ID.</param>
        public void setRequestID(
            string f_hStrRequestID)
        {
            m_hStrRequestId = f_hStrRequestID;
        }

        /// <summary>
        /// Set the Soft Phone ID.
        /// </summary>
        /// <param name="f_hStrSoftPhoneId">Soft Phone ID.</param>
        public void setSoftphoneID(
            string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        /// <summary>
        /// Writes the request to the output stream.
        /// </summary>
        /// <param name="f_hWriter">Target output stream.</param>
        public virtual void write(
            TextWriter f_hWriter)
        {
            // The XML is hand-built and values go in unescaped, so '<' or '&' in an ID yields
            // malformed text. send serializes the object instead.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(string.Format("<{0}>", "ReqMuteHeadset"));
            // SFID is printed before ReqID, which matches the declaration order the serializer
            // follows in send.
            f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(string.Format("</{0}>", "ReqMuteHeadset"));
        }

        /// <summary>
        /// Displays the message exchanged with the server in the UI.
        /// </summary>
        /// <param name="f_hStrSentString">Contains the message exchanged with the server..</param>
        public virtual void showInUI(
                    ref List<string> f_hStrSentString)
        {
            // A null list is ignored. Otherwise lines are appended, not replaced.
            if (null == f_hStrSentString)
            {
                return;
            }

            // These entries mirror write line for line.
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(string.Format("<{0}>", "ReqMuteHeadset"));
            f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(string.Format("</{0}>", "ReqMuteHeadset"));
        }

        /// <summary>
        /// Sends the request to the server.
        /// </summary>
        /// <param name="f_hClientSocket">Handle to server's socket.</param>
        /// <param name="f_hStrMessage">[out] Message indicating request's results.</param>
        /// <returns>true if the request was sent successfully and false if not.</returns>
        public virtual bool send(
            Socket f_hClientSocket,
            ref string f_hStrMessage)
        {
            bool bnRetVal = false;

            // A null or disconnected socket gives false without sending, with the last Win32 error
            // code as text in f_hStrMessage.
            if (null == f_hClientSocket
                || false == f_hClientSocket.Connected)
            {
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
            }
            else
            {
                // The concrete type is passed so serialization uses the ReqMuteHeadset root.
                bnRetVal = CXMLUtilities.sendObject(
                f_hClientSocket,
                    this,
                    typeof(CReqMuteHeadset),
                    ref f_hStrMessage);
            }

            return bnRetVal;
        }

        /// <summary>
        /// Determines if the request was successful.
        /// </summary>
        /// <returns>true if the request was successful and false if not.</returns>
        public virtual bool isSuccessful()
        {
            // This request has no return code, so success is always reported.
            return true;
        }

        /// <summary>
        /// Gets the current Soft Phone ID.
        /// </summary>
        /// <returns>The current Soft Phone ID.</returns>
        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// Determines if the request's ID is valid.
        /// </summary>
        /// <returns>true if the request's ID is valid and false if not .</returns>
        public virtual bool isReqIDValid()
        {
            bool bnRetVal;

            // Null and empty are invalid. Whitespace counts as valid.
            if (string.IsNullOrEmpty(m_hStrRequestId))
            {
                bnRetVal = false;
            }
            else
            {
                bnRetVal = true;
            }

            return bnRetVal;
        }

        /// <summary>
        /// Determines the messages's category.
        /// </summary>
        /// <returns>the message's category.</returns>
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            // This request is always reported as NO_CATEGORY.
            return XmlDefines.XmlMessageCategory.NO_CATEGORY;
        }

        /// <summary>
        /// Gets the request's ID.
        /// </summary>
        /// <returns>the request's ID</returns>
        public virtual string getRequestID()
        {
            return m_hStrRequestId;
        }

        /// <summary>
        /// Gets the response's ID.
        /// </summary>
        /// <returns>the response's ID</returns>
        public virtual string getResponseID()
        {
            return String.Empty;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases managed resources.
        /// </summary>
        private void releaseManagedResources()
        {
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        /// <param name="f_bnDisposing">true when called from Dispose().</param>
        protected virtual void Dispose(
            bool f_bnDisposing)
        {
            // Nothing is held, so disposing only follows the standard pattern.
            if (f_bnDisposing)
            {
                releaseManagedResources();
            }
        }

        /// <summary>
        /// Dispose allocated resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CReqMuteHeadset));
        }
    }
}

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
    /// This class encapsulates the "ReqTerminateConnection" message.
    /// </summary>
    [XmlRoot("ReqTerminateConnection")]
    public class CReqTerminateConnection : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Request ID.
        /// </summary>
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        /// <summary>
        /// Soft Phone ID.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CReqTerminateConnection()
        {
            // Both IDs start empty rather than null, so write and showInUI print empty elements
            // and isReqIDValid stays false until setRequestID is called.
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
            // The XML is built by hand, and values go in without escaping. A soft phone ID holding
            // '<' or '&' produces malformed text here, while send goes through the serializer
            // instead.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(string.Format("<{0}>", "ReqTerminateConnection"));
            // SFID is printed before ReqID. The serializer used by send follows field declaration
            // order (ReqID first), so this text and the bytes sent can differ in element order.
            f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(string.Format("</{0}>", "ReqTerminateConnection"));
        }

        /// <summary>
        /// Displays the message exchanged with the server in the UI.
        /// </summary>
        /// <param name="f_hStrSentString">Contains the message exchanged with the server..</param>
        public virtual void showInUI(
                    ref List<string> f_hStrSentString)
        {
            // A null list is silently ignored. Otherwise lines are appended to whatever the list
            // already holds and nothing is cleared.
            if (null == f_hStrSentString)
            {
                return;
            }

            // These are the same five lines that write produces, one list entry each, so the
            // display matches the text form line for line.
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(string.Format("<{0}>", "ReqTerminateConnection"));
            f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(string.Format("</{0}>", "ReqTerminateConnection"));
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

            // The socket is checked first, so a null or disconnected socket never reaches
            // sendObject. The result is false, with the last Win32 error code as text in
            // f_hStrMessage.
            if (null == f_hClientSocket
                || false == f_hClientSocket.Connected)
            {
                // The number is converted to text and upper-cased; it is whatever error code the
                // thread last recorded.
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
            }
            else
            {
                // typeof(CReqTerminateConnection) is passed so serialization uses this class's
                // XmlRoot name and element attributes.
                bnRetVal = CXMLUtilities.sendObject(
                f_hClientSocket,
                    this,
                    typeof(CReqTerminateConnection),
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
            // This request carries no return code, so success is always reported.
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

            // Both null and empty count as invalid. Any other text, even whitespace, is valid.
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
            // There is nothing to release. The pattern is kept so derived classes can override
            // Dispose(bool).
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
            // The class has no finalizer, so this call only follows the standard pattern.
            GC.SuppressFinalize(this);
        }

        #endregion

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CReqTerminateConnection));
        }
    }
}

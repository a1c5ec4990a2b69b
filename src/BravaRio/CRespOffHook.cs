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
    /// Encapsulates the "RespOffHook" message.
    /// </summary>
    [XmlRoot("RespOffHook")]
    public class CRespOffHook : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Soft Phone ID.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        /// <summary>
        /// Request ID corresponding to this response.
        /// </summary>
        [XmlElement("IDForResponse", IsNullable = false)]
        public string m_hStrIDForResponse;

        /// <summary>
        /// Response's return code.
        /// </summary>
        [XmlElement("ReturnCode")]
        public Int32 m_nReturnCode;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CRespOffHook()
        {
            // The defaults are empty IDs and return code 0. An unset response therefore reads as
            // successful in isSuccessful.
            m_hStrIDForResponse = string.Empty;
            m_hStrSoftPhoneId = string.Empty;
            m_nReturnCode = 0;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Set the Response ID.
        /// </summary>
        /// <param name="f_hStrIDForResponse">Response ID.</param>
        public void setIDForResponse(
            string f_hStrIDForResponse)
        {
            // This holds the ID of the request being answered, and getResponseID returns it.
            m_hStrIDForResponse = f_hStrIDForResponse;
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
        /// Sets the Return Code.
        /// </summary>
        /// <param name="f_nReturnCode">Return Code</param>
        public void setReturnCode(
            Int32 f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        /// <summary>
        /// Writes the response to the output stream.
        /// </summary>
        /// <param name="f_hWriter">Target output stream.</param>
        public virtual void write(
            TextWriter f_hWriter)
        {
            // Unlike the request classes, a null writer is ignored here instead of throwing.
            if (null == f_hWriter)
            {
                return;
            }

            // The XML is hand-built and values go in unescaped. The return code is printed with
            // the current culture's integer format, so a negative code keeps its sign, e.g. -5
            // prints as -5.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(string.Format("<{0}>", "RespOffHook"));
            // The order SFID, IDForResponse, ReturnCode matches the field declaration order the
            // serializer uses in send.
            f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(string.Format("<IDForResponse>{0}</IDForResponse>", m_hStrIDForResponse));
            f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(string.Format("</{0}>", "RespOffHook"));
        }

        /// <summary>
        /// Displays the message exchanged with the server in the UI.
        /// </summary>
        /// <param name="f_hStrSentString">Contains the message exchanged with the server..</param>
        public virtual void showInUI(
                    ref List<string> f_hStrSentString)
        {
            // A null list is ignored. Otherwise lines are appended to the existing contents.
            if (null == f_hStrSentString)
            {
                return;
            }

            // These entries mirror write line for line, return code included.
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(string.Format("<{0}>", "RespOffHook"));
            f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(string.Format("<IDForResponse>{0}</IDForResponse>", m_hStrIDForResponse));
            f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(string.Format("</{0}>", "RespOffHook"));
        }

        /// <summary>
        /// Sends the response to the rest of the PeltezaSC.
        /// </summary>
        /// <param name="f_hClientSocket">Handle to the server's socket.</param>
        /// <param name="f_hStrMessage">[out] Message indicating request's results.</param>
        /// <returns>true if the response was sent successfully and false if not.</returns>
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
                // The concrete type is passed so serialization uses the RespOffHook root and
                // writes ReturnCode as an integer element.
                bnRetVal = CXMLUtilities.sendObject(
                    f_hClientSocket,
                    this,
                    typeof(CRespOffHook),
                    ref f_hStrMessage);

            }

            return bnRetVal;
        }

        /// <summary>
        /// Determines if the response was successful.
        /// </summary>
        /// <returns>true if the response was successful and false if not.</returns>
        public virtual bool isSuccessful()
        {
            bool bnRetVal;

            // Only 0 counts as success. Any other value, negative included, is a failure; for
            // example 3 gives false.
            if (0 == m_nReturnCode)
            {
                bnRetVal = true;
            }
            else
            {
                bnRetVal = false;
            }

            return bnRetVal;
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
        /// Determines if the response's ID is valid.
        /// </summary>
        /// <returns>true if the response's ID is valid and false if not.</returns>
        public virtual bool isReqIDValid()
        {
            // A response carries IDForResponse, not ReqID, so this check always passes.
            return true;
        }

        /// <summary>
        /// Determines the response's category.
        /// </summary>
        /// <returns>the response's category.</returns>
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            // Unlike the requests, this message is reported in the response category.
            return XmlDefines.XmlMessageCategory.XmlTypeMsgResp;
        }

        /// <summary>
        /// Gets the request's ID.
        /// </summary>
        /// <returns>the request's ID</returns>
        public virtual string getRequestID()
        {
            // A response has no request ID of its own, so this is always empty. Use getResponseID
            // for the ID being answered.
            return String.Empty;
        }

        /// <summary>
        /// Gets the response's ID.
        /// </summary>
        /// <returns>the response's ID</returns>
        public virtual string getResponseID()
        {
            return m_hStrIDForResponse;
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
            return CXMLUtilities.getMessageString(this, typeof(CRespOffHook));
        }
    }
}

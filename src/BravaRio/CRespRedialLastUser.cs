using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Xml.Serialization;
using XmlDefines;

namespace BravaRio
{
    /// <summary>
    /// this message definition is for Redial operation
    /// </summary>
    [XmlRootAttribute("RespRedialLastUser")]
    public class CRespRedialLastUser : IXMLMessageInterface, IDisposable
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
        [XmlElementAttribute("IDForResponse", IsNullable = false)]
        public string m_hStrIDForResponse;

        /// <summary>
        /// User to whom the Redial was intended to be done
        /// </summary>
        [XmlElementAttribute("CallPlacedTo", IsNullable = false)]
        public string m_hStrCallPlacedTo;
        
        /// <summary>
	    /// Return Code when Successful / UnSuccessful
		/// Success Code - 0, other values refer to error code for each unsuccessful condition 
	    /// </summary>
	    [XmlElementAttribute("ReturnCode")]
	    public int m_nReturnCode;
        #endregion

        #region Basic Functions
        /// <summary>
        /// Constructor
        /// </summary>
        public CRespRedialLastUser()
        {
            // Fields start empty rather than null so write and showInUI never print a missing
            // value, and the object can be sent before every setter has been called.
            m_hStrIDForResponse = string.Empty;
            m_hStrSoftPhoneId = string.Empty;
            m_hStrCallPlacedTo = string.Empty;
            // A new response therefore reports success until setReturnCode is given a non-zero
            // value.
            m_nReturnCode = 0;//0 Indicates Success
        }
        #endregion

        #region ICMClassInterface
        /// <summary>
        /// Write Sequence
        /// </summary>
        /// <param name="f_hWriter"></param>
        public virtual void write(TextWriter f_hWriter)
        {
            // write and showInUI must emit the same element names, in the same order, as the
            // XmlElement attributes above, so that the displayed text matches what is sent.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            // Field values are inserted as they are, with no XML escaping, so a value containing
            // '<' or '&' will not be well-formed in this text form.
            f_hWriter.WriteLine(string.Format("<{0}>", "RespRedialLastUser"));
            f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(string.Format("<IDForResponse>{0}</IDForResponse>", m_hStrIDForResponse));
            f_hWriter.WriteLine(string.Format("<CallPlacedTo>{0}</CallPlacedTo>", m_hStrCallPlacedTo));
            f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hWriter.WriteLine(string.Format("</{0}>", "RespRedialLastUser"));
        }

        /// <summary>
        /// Show in UI
        /// </summary>
        /// <param name="f_hStrSentString"></param>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            // A null list is ignored rather than raising an exception, so the caller gets no lines
            // added.
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(string.Format("<{0}>", "RespRedialLastUser"));
            f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(string.Format("<IDForResponse>{0}</IDForResponse>", m_hStrIDForResponse));
            f_hStrSentString.Add(string.Format("<CallPlacedTo>{0}</CallPlacedTo>", m_hStrCallPlacedTo));
            f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", m_nReturnCode));
            f_hStrSentString.Add(string.Format("</{0}>", "RespRedialLastUser"));
        }

        /// <summary>
        /// Send the XML message from Socker using Stream Writer
        /// </summary>
        /// <param name="f_hClientSocket">Socket handle</param>
        /// <param name="f_hStrMessage"></param>
        /// <returns></returns>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // A null or disconnected socket is rejected before serialisation, and the reason is
            // returned through f_hStrMessage.
            if ((null == f_hClientSocket) || (!f_hClientSocket.Connected))
            {
                f_hStrMessage = "Invalid parameters";
                return false;
            }

            // The type passed here must be this class so the serializer uses the
            // RespRedialLastUser root and element names declared on it.
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CRespRedialLastUser), ref f_hStrMessage);
        }

        /// <summary>
        /// Indicates whether or not Redialing succeeded
        /// </summary>
        /// <returns></returns>
        public virtual bool isSuccessful()
        {

            // Only a return code of 0 counts as success; any other value, negative or positive, is
            // treated as failure.
            if (0 == m_nReturnCode)
            {
                return true;
            }

            return false;
        }
        #endregion ICMClassInterface

        #region PublicFunctions
        /// <summary>
        /// get Softphone ID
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
            // A response carries no request ID of its own, so this check always passes.
            return true;
        }

        /// <summary>
        /// get Message Category
        /// </summary>
        /// <returns></returns>
        public virtual XmlMessageCategory getXmlMessageCategory()
        {
            return XmlMessageCategory.XmlTypeMsgResp;
        }

        /// <summary>
        /// get Request ID
        /// </summary>
        /// <returns></returns>
        public virtual string getRequestID()
        {
            // A response is matched by getResponseID, not by a request ID, so this is always
            // empty.
            return string.Empty;
        }

        /// <summary>
        /// Get Response ID
        /// </summary>
        /// <returns></returns>
        public virtual string getResponseID()
        {
            // This is the ID of the request being answered, used to pair the response with that
            // request.
            return m_hStrIDForResponse;
        }

        /// <summary>
        /// Set ID For Response
        /// </summary>
        /// <param name="f_hStrIDForResponse"></param>
        public void setIDForResponse(string f_hStrIDForResponse)
        {
            m_hStrIDForResponse = f_hStrIDForResponse;
        }

        /// <summary>
        /// Set Soft Phone ID
        /// </summary>
        /// <param name="f_hStrSoftPhoneId"></param>
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        /// <summary>
        /// change the return code
        /// </summary>
        /// <param name="f_nReturnCode"></param>
        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        /// <summary>
        /// get the last called username
        /// </summary>
        /// <returns></returns>
        public string getCalledUserName()
        {
            return m_hStrCallPlacedTo;
        }
        #endregion PublicFunctions

        #region Desctructor
        protected virtual void Dispose(bool p_bDisposing)
        {
        }
        /// <summary>
        /// Nothing is released, but callers can still dispose this like the other messages that
        /// implement IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Desctructor

        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CRespRedialLastUser));
        }
    }
}

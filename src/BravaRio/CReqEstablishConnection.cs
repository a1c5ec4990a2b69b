using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using XmlDefines;

namespace BravaRio
{
    /// <remarks> This is a XML Message class to carry the association message.</remarks>
    [XmlRootAttribute("ReqEstablishConnection")]
    public class CReqEstablishConnection : IXMLMessageInterface, IDisposable
    {
        #region Variables
        /// <summary>
        /// Request ID is unique to every request between
        /// Softphone and Vendor-SDK.
        /// </summary>
        [XmlElementAttribute("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        /// <summary>
        /// Softphone name.
        /// </summary>
        [XmlElementAttribute("SFName", IsNullable = false)]
        public string m_hStrVendorSFName;

        /// <summary>
        /// Icon Image file path.
        /// </summary>
        [XmlElementAttribute("SFIconImage", IsNullable = false)]
        public string m_hStrSFIconImagePath;

        /// <summary>
        /// Redial
        /// </summary>
        [XmlElementAttribute("RedialSupport", IsNullable = false)]
        public string m_hStrRedialSupport;

        /// <summary>
        /// OffHook
        /// </summary>
        [XmlElementAttribute("OffHookSupport", IsNullable = false)]
        public string m_hStrOffHookSupport;

        /// <summary>
        /// Mute
        /// </summary>
        [XmlElementAttribute("MuteSupport", IsNullable = false)]
        public string m_hStrMuteSupport;

        /// <summary>
        /// Hold
        /// </summary>
        [XmlElementAttribute("HoldSupport", IsNullable = false)]
        public string m_hStrHoldSupport;
        #endregion

        #region Basic Functions
        /// <summary>
        ///	Constructor
        ///	Initialize the strings to empty and all actions to supported.
        /// </summary>
        public CReqEstablishConnection()
        {
            // Every action starts as supported, so a caller only needs to call the setters for
            // actions the softphone lacks.
            m_hStrRequestId = string.Empty;
            m_hStrVendorSFName = string.Empty;
            m_hStrSFIconImagePath = string.Empty;
            // The support flags are sent as strings from CXMLDefines, not as booleans, so both
            // ends must use the same constants.
            m_hStrRedialSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            m_hStrOffHookSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            m_hStrMuteSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            m_hStrHoldSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
        }
        #endregion

        #region public Functions
        /// <summary>
        /// Sets request id
        /// </summary>
        /// <param name="f_hStrRequestID"></param>
        public void setRequestID(string f_hStrRequestID)
        {
            m_hStrRequestId = f_hStrRequestID;
        }

        /// <summary>
        /// Set softphone name.
        /// </summary>
        /// <param name="f_hStrSoftphoneName"></param>
        public void setSoftphoneName(string f_hStrSoftphoneName)
        {
            m_hStrVendorSFName = f_hStrSoftphoneName;
        }

        /// <summary>
        /// Set the Icon Image path.
        /// </summary>
        /// <param name="f_hStrIconImagePath"></param>
        public void setIconImageFileName(string f_hStrIconImagePath)
        {
            m_hStrSFIconImagePath = f_hStrIconImagePath;
        }

        /// <summary>
        /// Set mute support state
        /// </summary>
        /// <param name="f_boSupportState"></param>
        public void setMuteSupportState(bool f_boSupportState)
        {
            // A true value writes the supported string and a false value writes the not-supported
            // string; no other value is ever assigned here.
            if (false == f_boSupportState)
            {
                m_hStrMuteSupport = CXMLDefines.ACTION_NOT_SUPPORTED_STRING;
            }
            else
            {
                m_hStrMuteSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            }
        }

        /// <summary>
        /// Indicates whether or not Mute is supported
        /// </summary>
        /// <returns></returns>
        public bool isMuteSupported()
        {
            // A null or empty value counts as supported, which matches the constructor's default
            // of supported for every action.
            if (string.IsNullOrEmpty(m_hStrMuteSupport))
            {
                return true;
            }

            // CompareTo is culture-sensitive, and any value other than the supported string,
            // including an unknown one, counts as not supported.
            if (0 == m_hStrMuteSupport.CompareTo(CXMLDefines.ACTION_SUPPORTED_STRING))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set redial support state
        /// </summary>
        /// <param name="f_boSupportState"></param>
        public void setRedialSupportState(bool f_boSupportState)
        {
            if (false == f_boSupportState)
            {
                m_hStrRedialSupport = CXMLDefines.ACTION_NOT_SUPPORTED_STRING;
            }
            else
            {
                m_hStrRedialSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            }
        }

        /// <summary>
        /// Indicates whether or not Redial is supported
        /// </summary>
        /// <returns></returns>
        public bool isRedialSupported()
        {
            // Empty or null counts as supported, the same rule used by isMuteSupported.
            if (string.IsNullOrEmpty(m_hStrRedialSupport))
            {
                return true;
            }

            if (0 == m_hStrRedialSupport.CompareTo(CXMLDefines.ACTION_SUPPORTED_STRING))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set Off Hook support state
        /// </summary>
        /// <param name="f_boSupportState"></param>
        public void setOffHookSupportState(bool f_boSupportState)
        {
            if (false == f_boSupportState)
            {
                m_hStrOffHookSupport = CXMLDefines.ACTION_NOT_SUPPORTED_STRING;
            }
            else
            {
                m_hStrOffHookSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            }
        }

        /// <summary>
        /// Indicates whether or not Off Hook is supported
        /// </summary>
        /// <returns></returns>
        public bool isOffHookSupported()
        {
            // Empty or null counts as supported, the same rule used by isMuteSupported.
            if (string.IsNullOrEmpty(m_hStrOffHookSupport))
            {
                return true;
            }

            if (0 == m_hStrOffHookSupport.CompareTo(CXMLDefines.ACTION_SUPPORTED_STRING))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set Hold support state
        /// </summary>
        /// <param name="f_boSupportState"></param>
        public void setHoldSupportState(bool f_boSupportState)
        {
            if (false == f_boSupportState)
            {
                m_hStrHoldSupport = CXMLDefines.ACTION_NOT_SUPPORTED_STRING;
            }
            else
            {
                m_hStrHoldSupport = CXMLDefines.ACTION_SUPPORTED_STRING;
            }
        }

        /// <summary>
        /// Indicates whether or not Hold is supported
        /// </summary>
        /// <returns></returns>
        public bool isHoldSupported()
        {
            // Empty or null counts as supported, the same rule used by isMuteSupported.
            if (string.IsNullOrEmpty(m_hStrHoldSupport))
            {
                return true;
            }

            if (0 == m_hStrHoldSupport.CompareTo(CXMLDefines.ACTION_SUPPORTED_STRING))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region ICMClassInterface
        /// <summary>
        /// Writes a CReqEstablishConnection object to the TextWriter object.
        /// </summary>
        /// <param name="f_hWriter">a TextWriter object</param>
        public virtual void write(TextWriter f_hWriter)
        {
            // The element order must stay in line with showInUI and the field attributes so the
            // displayed text and the sent message agree.
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(string.Format("<{0}>", "ReqEstablishConnection"));
            f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(string.Format("<SFName>{0}</SFName>", m_hStrVendorSFName));
            f_hWriter.WriteLine(string.Format("<SFIconImage>{0}</SFIconImage>", m_hStrSFIconImagePath));
            f_hWriter.WriteLine(string.Format("<RedialSupport>{0}</RedialSupport>", m_hStrRedialSupport));
            f_hWriter.WriteLine(string.Format("<OffHookSupport>{0}</OffHookSupport>", m_hStrOffHookSupport));
            f_hWriter.WriteLine(string.Format("<MuteSupport>{0}</MuteSupport>", m_hStrMuteSupport));
            f_hWriter.WriteLine(string.Format("<HoldSupport>{0}</HoldSupport>", m_hStrHoldSupport));
            f_hWriter.WriteLine(string.Format("</{0}>", "ReqEstablishConnection"));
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
            f_hStrSentString.Add(string.Format("<{0}>", "ReqEstablishConnection"));
            f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(string.Format("<SFName>{0}</SFName>", m_hStrVendorSFName));
            f_hStrSentString.Add(string.Format("<SFIconImage>{0}</SFIconImage>", m_hStrSFIconImagePath));
            f_hStrSentString.Add(string.Format("<RedialSupport>{0}</RedialSupport>", m_hStrRedialSupport));
            f_hStrSentString.Add(string.Format("<OffHookSupport>{0}</OffHookSupport>", m_hStrOffHookSupport));
            f_hStrSentString.Add(string.Format("<MuteSupport>{0}</MuteSupport>", m_hStrMuteSupport));
            f_hStrSentString.Add(string.Format("<HoldSupport>{0}</HoldSupport>", m_hStrHoldSupport));
            f_hStrSentString.Add(string.Format("</{0}>", "ReqEstablishConnection"));
        }

        /// <summary>
        ///	Send the XML message from Socker using Stream Writer
        /// </summary>
        /// <param name="f_hClientSocket">Socket handle</param>
        /// <param name="f_hStrMessage"></param>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            // On this path f_hStrMessage holds the last Win32 error number as text, not a
            // description of the problem.
            if(null == f_hClientSocket || (!f_hClientSocket.Connected))
            {
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
                return false;
            }

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqEstablishConnection), ref f_hStrMessage);
        }

        /// <summary>
        /// Returns true if the association request is successfully created.
        /// </summary>
        /// <returns></returns>
        public virtual bool isSuccessful()
        {
            // A request has no return code, so it always reports success.
            return true;
        }

        /// <summary>
        /// Return Softphone ID
        /// </summary>
        /// <returns></returns>
        public virtual string getSoftphoneID()
        {
            // A request is sent before the softphone has an ID, so this always returns an empty
            // string.
            string hStrRetString = null;
            hStrRetString = String.Empty;

            return hStrRetString;
        }

        /// <summary>
        /// Indicates whether or not the Request ID is valid
        /// </summary>
        /// <returns></returns>
        public virtual bool isReqIDValid()
        {
            // The request ID is required here, because the acknowledgement echoes it back and is
            // matched on it.
            if (string.IsNullOrEmpty(m_hStrRequestId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// get Message Category
        /// </summary>
        /// <returns></returns>
        public virtual XmlMessageCategory getXmlMessageCategory()
        {
            // This category marks the message as a request, which is why getRequestID returns a
            // value and getResponseID does not.
            return XmlMessageCategory.XmlTypeMsgReq;
        }

        /// <summary>
        /// get Request ID
        /// </summary>
        /// <returns></returns>
        public virtual string getRequestID()
        {
            return m_hStrRequestId;
        }

        /// <summary>
        /// Get Response ID
        /// </summary>
        /// <returns></returns>
        public virtual string getResponseID()
        {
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
            return CXMLUtilities.getMessageString(this, typeof(CReqEstablishConnection));
        }
    }
}

/*
 * Holds the event asking a softphone to redial the last user it called, with the softphone ID, a
 * response ID and the headset path. The core fills these through the setters. getMessageString
 * then serializes the three public fields under their XmlElement names, and write or showInUI
 * build a readable copy of the same XML line by line. The interface members return fixed event
 * values, except the softphone ID and the response ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BravaRio
{
    /// <summary>
    /// Event asking the softphone to redial its last called user, with the ID it answers with.
    /// </summary>
    [XmlRoot("EvtRedialLastUser")]
    public class CEvtRedialLastUser : IXMLMessageInterface, IDisposable
    {
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("IDForResponse", IsNullable = false)]
        public string m_hStrIDForResponse;

        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;

        /// <summary>
        /// All three start empty, so each element is written, empty, when its setter was not
        /// called.
        /// </summary>
        public CEvtRedialLastUser()
        {
            m_hStrSoftPhoneId = String.Empty;
            m_hStrIDForResponse = String.Empty;
            m_hStrHeadsetPath = String.Empty;
        }

        public void setSoftphoneID(string f_hStrValue)
        {
            m_hStrSoftPhoneId = f_hStrValue;
        }

        public void setIDForResponse(string f_hStrValue)
        {
            m_hStrIDForResponse = f_hStrValue;
        }

        public void setHeadsetPath(string f_hStrValue)
        {
            m_hStrHeadsetPath = f_hStrValue;
        }

        /// <summary>
        /// Writes showInUI's lines in order; a null writer returns at once.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if (null == f_hWriter)
            {
                return;
            }

            List<string> l_hlstLines = new List<string>();
            showInUI(ref l_hlstLines);
            foreach (string l_hStrLine in l_hlstLines)
            {
                f_hWriter.WriteLine(l_hStrLine);
            }
        }

        /// <summary>
        /// Six lines: the declaration, the root, SFID, IDForResponse, HeadsetPath and the closing
        /// tag, named as in the XmlRoot and XmlElement attributes.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "EvtRedialLastUser"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<IDForResponse>{0}</IDForResponse>", m_hStrIDForResponse));
            f_hStrSentString.Add(String.Format("<HeadsetPath>{0}</HeadsetPath>", m_hStrHeadsetPath));
            f_hStrSentString.Add(String.Format("</{0}>", "EvtRedialLastUser"));
        }

        /// <summary>
        /// Bytes for the socket: UTF-8 XML with no byte order mark, then one NUL byte; null if
        /// serialization throws.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtRedialLastUser));
        }

        public virtual bool isSuccessful()
        {
            return true;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// An event carries no request ID, so the check always passes.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            return true;
        }

        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.Event;
        }

        /// <summary>
        /// An event has no request ID of its own.
        /// </summary>
        public virtual string getRequestID()
        {
            return String.Empty;
        }

        /// <summary>
        /// The ID set by setIDForResponse, or empty if it was never set.
        /// </summary>
        public virtual string getResponseID()
        {
            return m_hStrIDForResponse;
        }

        /// <summary>
        /// There is nothing to release, so Dispose only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}

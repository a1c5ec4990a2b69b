/*
 * Holds the field-free event the core sends a softphone once its connection is open.
 * getMessageString serializes it to an empty root element plus one NUL byte. write and showInUI
 * produce the same three lines for logs and UI. Every interface member returns a fixed value, with
 * empty softphone, request and response IDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BravaRio
{
    /// <summary>
    /// Event telling a softphone that its connection to the SDK core is open; it carries no fields.
    /// </summary>
    [XmlRoot("EvtSocketConnected")]
    public class CEvtSocketConnected : IXMLMessageInterface, IDisposable
    {
        public CEvtSocketConnected()
        {
        }

        /// <summary>
        /// Writes each line from showInUI; a null writer writes nothing.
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
        /// Only three lines, the declaration and the opening and closing root tags, because there
        /// is no field.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if (null == f_hStrSentString)
            {
                return;
            }

            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "EvtSocketConnected"));
            f_hStrSentString.Add(String.Format("</{0}>", "EvtSocketConnected"));
        }

        /// <summary>
        /// UTF-8 XML followed by one NUL byte, or null when serialization fails.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtSocketConnected));
        }

        public virtual bool isSuccessful()
        {
            return true;
        }

        /// <summary>
        /// Empty, because the class has no softphone ID field.
        /// </summary>
        public virtual string getSoftphoneID()
        {
            return String.Empty;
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

        public virtual string getRequestID()
        {
            return String.Empty;
        }

        public virtual string getResponseID()
        {
            return String.Empty;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}

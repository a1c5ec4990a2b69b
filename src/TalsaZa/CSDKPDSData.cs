using System;
using System.Collections.Generic;

namespace TalsaZa
{
    /// <summary>
    /// Settings held in memory for the SDK. The lists start empty, and m_boValuesRead stays false
    /// until a read succeeds.
    /// </summary>
    public class CSDKPDSData : IDisposable
    {
        // HeadSetup listenr msg port
        public int m_nXMLMsgListenerPort;
        /// <summary>
        /// Derived from the logging text value. It is true only when that text equals "Yes"
        /// exactly.
        /// </summary>
        public bool m_boLogEntriesToFile;
        public List<string> m_hlstStrVIDSupportedHS;
        public List<string> m_hlstAMSupportedHS;
        public bool m_boValuesRead;

        /// <summary>
        /// The lists are created here before assignDefaultValues runs, so neither list is ever null
        /// after construction.
        /// </summary>
        public CSDKPDSData()
        {
            m_hlstStrVIDSupportedHS = new List<string>();
            m_hlstAMSupportedHS     = new List<string>();
            assignDefaultValues();
        }

        /// <summary>
        /// Resets everything to defaults: port 8001, logging off, both lists emptied, and the
        /// values marked as not read. The existing list objects are cleared, not replaced, so any
        /// references held elsewhere see the lists become empty.
        /// </summary>
        public void assignDefaultValues()
        {
            string f_hStrDefaultLogging = null, f_hStrLoggingEnabled = null;
            m_nXMLMsgListenerPort = Convert.ToInt32(IxbeDor.CSDKPDSStrings.DEFAULTSTRING_SFSDK_PORT_NUMBER);
            f_hStrDefaultLogging = IxbeDor.CSDKPDSStrings.DEFAULTTAG_SFSDK_LOGGING_ENABLED;
            f_hStrLoggingEnabled = IxbeDor.CSDKPDSStrings.VALUETAG_SFSDK_LOGGING_ENABLED;
            // Uses a case-sensitive ordinal-style compare, so "yes" would not turn logging on.
            // With the defaults this compares "No" with "Yes" and logging ends up off.
            if (0 == string.Compare(f_hStrDefaultLogging, f_hStrLoggingEnabled))
            {
                m_boLogEntriesToFile = true;
            }
            else
            {
                m_boLogEntriesToFile = false;
            }
            // The VID list is null after Dispose, so it is recreated here before being cleared.
            if (null == m_hlstStrVIDSupportedHS)
            {
                m_hlstStrVIDSupportedHS = new List<string>();
            }
            // remorve allocated entries and alloc fresh
            m_hlstStrVIDSupportedHS.Clear();
            if (null == m_hlstAMSupportedHS)
            {
                m_hlstAMSupportedHS = new List<string>();
            }
            // remorve allocated entries and alloc fresh
            m_hlstAMSupportedHS.Clear();
            // as config not read, after a read wil fail
            m_boValuesRead = false;
        }


        /// <summary>
        /// Releases the VID list and sets it to null. After this, the list can only be used again
        /// by calling assignDefaultValues first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release the managed resources you added in
                // this derived class here.
                if (null != m_hlstStrVIDSupportedHS)
                {
                    IDisposable f_hDisposable = m_hlstStrVIDSupportedHS as IDisposable;
                    if (null != f_hDisposable)
                    {
                        f_hDisposable.Dispose();
                    }
                    m_hlstStrVIDSupportedHS = null;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }

    /// <summary>
    /// Application-level settings. The port starts at 8001, and m_boConfigSet and m_boValuesRead
    /// both start false.
    /// </summary>
    public class CAppConfigData : IDisposable
    {
        public int m_nXMLMsgListenerPort;
        public bool m_boConfigSet;
        public bool m_boValuesRead;
        /// <summary>
        /// constructor, dafault construcor should intialize and allocate the structure for use
        /// </summary>
        public CAppConfigData()
        {

            m_boConfigSet = false;
            // as config not read, after a read wil fail
            m_nXMLMsgListenerPort = Convert.ToInt32(IxbeDor.CSDKPDSStrings.DEFAULTSTRING_SFSDK_PORT_NUMBER);
            m_boValuesRead = false;
        }
        
        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {

            if (disposing)
            {
                // Release the managed resources you added in
                // this derived class here.
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

/*
 * Keeps one shared manager that owns the PDS settings, the app config settings and the path of the
 * PDS settings file. The first getInstance call runs the private constructor, which creates the
 * PDS folder if needed, builds the file path and fills both data objects with defaults. read
 * combines the two file reads, createDefaultXmlFile writes the default file and fills the PDS
 * lists to match it, and updateConfigValues copies the app config port into the PDS data.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;
using IxbeDor;

namespace TalsaZa
{
    public partial class CSDKDataManager : IDisposable
    {
        public CSDKPDSData      m_hAppPDSData;
        public CAppConfigData   m_hAppConfigData;
        //---------------------------
        // this class is made a singleton class
        //---------------------------
        static CSDKDataManager  ms_hActiveInstance;
        /// <summary>
        /// Full path of the settings file: the PDS folder, a backslash, then PeltezaSFSDK.dat.
        /// </summary>
        string m_hStrFilePath;
        #region IDisposable Members
        /// <summary>
        /// Dispose calls this with true; with false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release the managed resources you added in
                // this derived class here.
                if (null != m_hAppPDSData)
                {
                    (m_hAppPDSData as IDisposable).Dispose();
                    // Cleared after disposal so a second Dispose call skips this block.
                    m_hAppPDSData = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// static method to get the instance of the class
        /// </summary>
        /// <returns></returns>
        public static CSDKDataManager getInstance()
        {
            // The first call builds the instance and later calls return the same one, so the
            // folder creation in the constructor happens once, on first use.
            if (null == ms_hActiveInstance)
            {
                ms_hActiveInstance = new CSDKDataManager();
            }
            return ms_hActiveInstance;
        }

        /// <summary>
        /// Read all config file stored at PDS folder
        /// </summary>
        /// <returns></returns>
        public bool read()
        {            
             // Both results are stored before they are combined, so the app config read runs even
             // when the PDS read returns false; read returns true only when both succeed.
             bool f_boRetValue = readPDSFile();
             bool f_boConfigRetValue = readAppConfigFile();
             return (f_boRetValue && f_boConfigRetValue);
        }

        private CSDKDataManager()
        {
                string f_hStrPDSFolder = null;
                f_hStrPDSFolder = CCommonUtilities.getPDSFolder();
                // Directory.CreateDirectory also creates any missing parent folders, so the folder
                // exists by the time the file at the path built below is written.
                if (!Directory.Exists(f_hStrPDSFolder))
                {
                    Directory.CreateDirectory(f_hStrPDSFolder);
                }
                m_hStrFilePath = string.Format("{0}\\{1}", f_hStrPDSFolder, CSDKPDSStrings.PDSFILENAME);
                // Both objects start from defaults, for example a listener port of 8001 parsed
                // from the default port string.
                m_hAppPDSData = new CSDKPDSData();
                m_hAppConfigData = new CAppConfigData();
        }

        void createDefaultXmlFile()
        {
            XmlTextWriter f_hTxtWrtr = null;
            string f_hStrValue = null, f_hStrVID = null, f_hStrModel = null;
            List<string>.Enumerator ef_hEnumerator;
            CSDKPDSData f_hPdsData = null;

            f_hStrModel = null;
            f_hStrVID = null;
            f_hStrValue = null;

            writeToLog("TalsaZa::CSDKDataManager::createDefaultXmlFile", "Start");

            // This constructor overwrites any file already at the path, so calling this replaces
            // existing settings with the defaults.
            f_hTxtWrtr = new XmlTextWriter(m_hStrFilePath, Encoding.UTF8);
            f_hPdsData = m_hAppPDSData;

            //Start writing in the file
            //Header line
            f_hTxtWrtr.WriteStartDocument();

            //Format the XML
            f_hTxtWrtr.Formatting = Formatting.Indented;
            // With indented formatting each nesting level adds four spaces, so a VID entry inside
            // SupportedVID inside the root starts eight spaces in.
            f_hTxtWrtr.Indentation = 4;
            //Root element of the XML
            f_hTxtWrtr.WriteStartElement(CSDKPDSStrings.XMLTAG_SFSDK_ROOT_NODE);

            f_hTxtWrtr.WriteElementString(CSDKPDSStrings.XMLTAG_SFSDK_PORT_NUMBER, CSDKPDSStrings.DEFAULTSTRING_SFSDK_PORT_NUMBER);
            f_hTxtWrtr.WriteElementString(CSDKPDSStrings.XMLTAG_SFSDK_LOGGING_ENABLED, CSDKPDSStrings.DEFAULTTAG_SFSDK_LOGGING_ENABLED);
            f_hStrValue = CSDKPDSStrings.VALUESTRING_PELTEZA_HS_VID;
            // The default VIDs are appended to the in-memory list so the data matches the written
            // file; the Count attribute is taken from the whole list, giving 2 when it started
            // empty.
            m_hAppPDSData.m_hlstStrVIDSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_VID);
            m_hAppPDSData.m_hlstStrVIDSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_BELMEREX_HS_VID);
            f_hTxtWrtr.WriteStartElement(CSDKPDSStrings.XMLTAG_SUPPORTED_VID);
            f_hTxtWrtr.WriteAttributeString(CSDKPDSStrings.XML_ATTRIBUTE_HS_VID_COUNT, Convert.ToString(m_hAppPDSData.m_hlstStrVIDSupportedHS.Count));
            ef_hEnumerator = m_hAppPDSData.m_hlstStrVIDSupportedHS.GetEnumerator();
            while (ef_hEnumerator.MoveNext())
            {
                f_hStrVID = ef_hEnumerator.Current;
                f_hTxtWrtr.WriteElementString(CSDKPDSStrings.XMLTAG_HS_VID_SUB_NODE, f_hStrVID);
            }
            f_hTxtWrtr.WriteEndElement();


            
            // Six model names go into the list in this order, which is also their order in the
            // file; with an empty list the Count attribute below reads 6.
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_D10);
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_DECT);
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_DECT_LYNC);
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_DHSG);
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_SD);
            m_hAppPDSData.m_hlstAMSupportedHS.Add(CSDKPDSStrings.VALUESTRING_PELTEZA_HS_MODEL_USB_SD_LYNC);


            f_hTxtWrtr.WriteStartElement(CSDKPDSStrings.XMLTAG_AUDIO_MODE_SUPPORTED_HS);
            f_hTxtWrtr.WriteAttributeString(CSDKPDSStrings.XML_ATTRIBUTE_HS_VID_COUNT, Convert.ToString(m_hAppPDSData.m_hlstAMSupportedHS.Count));
            ef_hEnumerator = m_hAppPDSData.m_hlstAMSupportedHS.GetEnumerator();
            while (ef_hEnumerator.MoveNext())
            {
                f_hStrModel = ef_hEnumerator.Current;
                f_hTxtWrtr.WriteElementString(CSDKPDSStrings.XMLTAG_SUBNODE_AM_SUPPORTED_HS_NAME, f_hStrModel);
            }
            f_hTxtWrtr.WriteEndElement();


            //Root  Close
            f_hTxtWrtr.WriteEndElement();
            
            // The root element is closed first so the document is complete; closing then flushes
            // the output and releases the file.
            f_hTxtWrtr.Close();

            writeToLog("TalsaZa::CSDKDataManager::createDefaultXmlFile", "End");
        }

        /// <summary>
        /// Writting the passed messages to Log file.
        /// </summary>
        /// <param name="f_hStrFuncnName">Caller function name</param>
        /// <param name="f_hStrMessage">message to log to file</param>
        void writeToLog(string f_hStrFuncnName, string f_hStrMessage)
        {
            string f_hStrMsgToLog = null;

            // A null name or message ends the call before anything is formatted.
            if ((null == f_hStrFuncnName) || (null == f_hStrMessage))
            {
                return;
            }

            f_hStrMsgToLog = string.Empty;
            f_hStrMsgToLog = string.Format("{0}: {1}", f_hStrFuncnName, f_hStrMessage);

        }



        void updateConfigValues() {
            // Overwrites the PDS port with the app config port, so afterwards both hold the same
            // value, 8001 if neither changed from its default.
            m_hAppPDSData.m_nXMLMsgListenerPort = m_hAppConfigData.m_nXMLMsgListenerPort;
        }
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}

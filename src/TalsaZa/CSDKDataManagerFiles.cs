/*
 * Loads and saves the data manager's settings as XML. readPDSFile fills m_hAppPDSData from the
 * settings file at m_hStrFilePath, readAppConfigFile takes the listener port from the enterprise
 * configuration into m_hAppConfigData, and write stores one integer element back into the settings
 * file. Each method catches and logs exceptions from loading or parsing and returns false.
 * readAppConfigFile also returns false when the root element is wrong.
 */
using System;
using System.IO;
using System.Xml;
using IxbeDor;

namespace TalsaZa
{
    public partial class CSDKDataManager
    {
        /// <summary>
        /// Reads the settings file into the PDS data, writing it with its defaults first when it
        /// is missing. The lists are emptied first, so reading again does not grow them.
        /// </summary>
        bool readPDSFile()
        {
            XmlDocument f_hXmlDoc = null;

            writeToLog("TalsaZa::CSDKDataManager::readPDSFile", "Start");
            // Only the elements found below overwrite these values, so anything absent from the
            // file keeps its default.
            m_hAppPDSData.assignDefaultValues();

            if (!File.Exists(m_hStrFilePath))
            {
                // The result of createDefaultXmlFile is not checked; the defaults set above count
                // as read.
                createDefaultXmlFile();
                m_hAppPDSData.m_boValuesRead = true;
                return true;
            }

            try
            {
                f_hXmlDoc = new XmlDocument();
                // Load throws on unreadable or malformed XML; the catch then returns false without
                // setting m_boValuesRead here.
                f_hXmlDoc.Load(m_hStrFilePath);
                XmlElement f_hRoot = f_hXmlDoc.DocumentElement;

                // The root indexer finds only the first direct child element with this name.
                XmlNode f_hNode = f_hRoot[CSDKPDSStrings.XMLTAG_SFSDK_PORT_NUMBER];
                if (null != f_hNode)
                {
                    // Text that is not a number throws and aborts the whole read. For example, a
                    // port of "abc" returns false, and the flag and lists below are not read.
                    m_hAppPDSData.m_nXMLMsgListenerPort = Convert.ToInt32(f_hNode.InnerText);
                }
                f_hNode = f_hRoot[CSDKPDSStrings.XMLTAG_SFSDK_LOGGING_ENABLED];
                if (null != f_hNode)
                {
                    // The comparison is case-sensitive, so any other text, even a different case
                    // of the enabled value, turns logging off.
                    m_hAppPDSData.m_boLogEntriesToFile = (0 == string.Compare(f_hNode.InnerText, CSDKPDSStrings.VALUETAG_SFSDK_LOGGING_ENABLED));
                }
                // GetElementsByTagName searches the whole document at any depth, unlike the root
                // indexer, and duplicates are all added.
                foreach (XmlNode f_hVID in f_hXmlDoc.GetElementsByTagName(CSDKPDSStrings.XMLTAG_HS_VID_SUB_NODE))
                {
                    m_hAppPDSData.m_hlstStrVIDSupportedHS.Add(f_hVID.InnerText);
                }
                foreach (XmlNode f_hModel in f_hXmlDoc.GetElementsByTagName(CSDKPDSStrings.XMLTAG_SUBNODE_AM_SUPPORTED_HS_NAME))
                {
                    m_hAppPDSData.m_hlstAMSupportedHS.Add(f_hModel.InnerText);
                }
            }
            catch (Exception f_hException)
            {
                writeToLog("TalsaZa::CSDKDataManager::readPDSFile", f_hException.Message);
                return false;
            }

            m_hAppPDSData.m_boValuesRead = true;
            writeToLog("TalsaZa::CSDKDataManager::readPDSFile", "End");
            return true;
        }

        /// <summary>
        /// Reads the enterprise configuration; when it sets a port, that port wins over the
        /// settings file. A missing file is no error.
        /// </summary>
        bool readAppConfigFile()
        {
            string f_hStrConfigFile = CCommonUtilities.getAppConfigurationFile();
            XmlDocument f_hXmlDoc = null;

            if (!File.Exists(f_hStrConfigFile))
            {
                // A missing file leaves m_hAppConfigData untouched, with m_boValuesRead not set.
                return true;
            }

            try
            {
                f_hXmlDoc = new XmlDocument();
                f_hXmlDoc.Load(f_hStrConfigFile);
                XmlElement f_hRoot = f_hXmlDoc.DocumentElement;
                // A wrong root returns false without a log entry.
                if ((null == f_hRoot) || (f_hRoot.Name != ZalveLin.CEnterpriseInstallnStrings.APPLICATION_CONFIGURATION_ROOT_NODE))
                {
                    return false;
                }

                XmlNode f_hNode = f_hRoot[CSDKPDSStrings.XMLTAG_SFSDK_PORT_NUMBER];
                // A blank or whitespace-only port counts as absent; Convert.ToInt32 accepts
                // surrounding whitespace such as " 5000 ".
                if ((null != f_hNode) && !string.IsNullOrEmpty(f_hNode.InnerText.Trim()))
                {
                    m_hAppConfigData.m_nXMLMsgListenerPort = Convert.ToInt32(f_hNode.InnerText);
                    m_hAppConfigData.m_boConfigSet = true;
                    updateConfigValues();
                }
                // Set whether or not a port was found.
                m_hAppConfigData.m_boValuesRead = true;
            }
            catch (Exception f_hException)
            {
                writeToLog("TalsaZa::CSDKDataManager::readAppConfigFile", f_hException.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets one element of the settings file to the value given.
        /// </summary>
        public bool write(string f_hStrTag, int f_nValue)
        {
            XmlDocument f_hXmlDoc = new XmlDocument();

            try
            {
                // A missing settings file makes Load throw, so write returns false and creates no
                // file.
                f_hXmlDoc.Load(m_hStrFilePath);
                XmlNode f_hNode = f_hXmlDoc.DocumentElement[f_hStrTag];
                if (null == f_hNode)
                {
                    // Only direct children of the root are looked up, so a nested element with the
                    // same name is ignored and a new one is appended at the end.
                    f_hNode = f_hXmlDoc.DocumentElement.AppendChild(f_hXmlDoc.CreateElement(f_hStrTag));
                }
                // Setting InnerText replaces any child nodes; for example, 5000 is written as
                // "5000".
                f_hNode.InnerText = Convert.ToString(f_nValue);
                f_hXmlDoc.Save(m_hStrFilePath);
            }
            catch (Exception f_hException)
            {
                writeToLog("TalsaZa::CSDKDataManager::write", f_hException.Message);
                return false;
            }

            return true;
        }
    }
}

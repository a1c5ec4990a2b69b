/*
 * Holds the string constants the program shares: window and message names, registry path fragments
 * and value names, file and folder names, and the element, attribute and default-value text of the
 * XML settings file. The settings writer uses the PDS strings to lay out its file, and the data
 * classes parse the default port text into a number, so several values act as a file format and a
 * startup rule rather than free labels.
 */
namespace IxbeDor
{
    static class CSDKStringDefines
    {
        public static string LOCALHOST_IP_ADDRESS = "127.0.0.1";
        public static string TCP_PORT_OPENED_MESSAGE = "PeltezaSFSDKTCPPortOpenedMsg";
        public static string VENDOR_SOFTPHONE_STARTED_MESSAGE = "PeltezaSFSDKVSFStartdMessage";
        public static string INFORM_SDK_HSU_STARTED_MESSAGE = "PeltezaSFSDK_HSU_StartedMesg";
        public static string INFORM_SDK_EXITING_HSU_MESSAGE = "PeltezaSFSDK_HSU_ExitingMesg";
        public static string SDK_NOT_SUPPORTED_BY_HSU_VERSION_MESSAGE = "Installed HeadSetup version does not support SDK. Kindly update to the latest version.";
        public static string SDK_APPLICATION_NAME = "Fenlanix Softphone SDK";
        public static string VSF_INVISIBLE_WINDOW_CLASS_NAME = "PeltezaVSFInvsWndClass";
        public static string HSU_PDS_FOLDER_NAME = "PDS";
        public static string ACTION_SUPPORTED_STRING = "Yes";
        public static string ACTION_NOT_SUPPORTED_STRING = "No";
        public static string VSF_INFO_FILENAME = "VSFInfo.dat";
        /// <summary>
        /// Base registry path; the fragments below start with a backslash so plain concatenation
        /// joins them, for example this plus HEADSETUP_REGISTRY_KEY_PATH gives the base path
        /// followed by \HeadSetup.
        /// </summary>
        public static string PELTEZA_REGISTRY_KEY_PATH = "SOFTWARE\\Fenlanix Communications";
        /// <summary>
        /// For example, the base key plus this value gives SOFTWARE\Fenlanix
        /// Communications\HeadSetup\Configs.
        /// </summary>
        public static string HSU_CONFIGS_REGISTRY_KEY_PATH = "\\HeadSetup\\Configs";
        public static string HEADSETUP_REGISTRY_KEY_PATH = "\\HeadSetup";
        public static string SFSDK_CONFIGS_REGISTRY_KEY_PATH = "\\Fenlanix Softphone SDK\\Configs";
        /// <summary>
        /// This and HSU_REGISTRY_KEY_INSTALL_PATH hold the same value name, as do the two
        /// CurrentVersion entries below; they are separate fields, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public static string SFSDK_REGISTRY_KEY_INSTALL_PATH = "DestinationDir";
        public static string HSU_REGISTRY_KEY_INSTALL_PATH = "DestinationDir";
        public static string HSU_REGISTRY_KEY_CURRENT_VERSION = "CurrentVersion";
        public static string SFSDK_REGISTRY_KEY_CURRENT_VERSION = "CurrentVersion";
        public static string SFSDK_REGISTRY_KEY_MIN_HSU_VERSION_SUPPORTED = "HSUVersionSupported";
        /// <summary>
        /// The executable name carries the .exe suffix while SFSDK_PROCESS_NAME below is the same
        /// name without it, so the two are not interchangeable.
        /// </summary>
        public static string SFSDK_APPLICATION_NAME = "AlviVio.exe";
        public static string SFSDK_PROCESS_NAME = "AlviVio";
        public static string SDK_CORE_INSTALL_FOLDER_NAME = "SDKCore";
        public static string ACTIVE_DEVICE_INFO_FILENAME = "activeDevice.txt";
        public static string DEMOAPP_INSTALL_FOLDER_NAME = "SDKDemoApp";
        public static string DEFAULT_ICON_FILE_NAME = "DefaultVSFIcon.ico";
        public static string SDK_CORE_COMMANDLINE_ARGUMENT = "-initiateListener";
        public static string HSU_MESSAGE_LISTENER_WINDOW_NAME = "SDKWMsgListener";
        public static string PDS_FOLDER_NAME = "PDS";
        public static string IMAGES_FOLDER_NAME = "Images";
        public static string LOGS_FOLDER_NAME = "Logs";
        public static string SDK_FOR_VXME_FOLDER_NAME = "SoftphoneSDK_ForVXME";
        public static string REGISTRY_KEY_CISCO_UNI_COMM = "SOFTWARE\\Cisco Systems, Inc.\\Unified Communications";
        /// <summary>
        /// Begins with a backslash like the other fragments, so appending it to
        /// REGISTRY_KEY_CISCO_UNI_COMM gives a path two levels below that key.
        /// </summary>
        public static string REGISTRY_KEY_PELTEZA_PLI_FOR_VXME = "\\VXME Accessories\\FenlanixPlugin";
    }

    static class CSDKPDSStrings
    {
        /// <summary>
        /// Kept as text because it is written as-is into the PortNumber element, while the data
        /// classes run it through Convert.ToInt32 when they are constructed, so it must stay a
        /// plain decimal integer or construction throws.
        /// </summary>
        public static string DEFAULTSTRING_SFSDK_PORT_NUMBER = "8001";
        public static string PDSFILENAME = "PeltezaSFSDK.dat";
        public static string EMPTY_STRING = "";
        /// <summary>
        /// XML element names are case-sensitive, and VSFINFO_ELEMENT_TAG holds this same text, so
        /// both must match the files they describe letter for letter.
        /// </summary>
        public static string XMLTAG_SFSDK_ROOT_NODE = "PelteZaSFSDK";
        public static string XMLTAG_SFSDK_PORT_NUMBER = "PortNumber";
        public static string XMLTAG_SFSDK_LOGGING_ENABLED = "LogToFile";
        public static string XMLTAG_SUPPORTED_VID = "SupportedVID";
        /// <summary>
        /// Both count attribute constants hold Count, and the default-file writer also uses this
        /// one for the audio-mode list, so renaming it changes two attributes in that file.
        /// </summary>
        public static string XML_ATTRIBUTE_HS_VID_COUNT = "Count";
        public static string XMLTAG_HS_VID_SUB_NODE = "VID";
        public static string XMLTAG_AUDIO_MODE_SUPPORTED_HS = "AMSupportedHS";
        public static string XML_ATTRIBUTE_AM_SUPPORTED_HS_NAME_COUNT = "Count";
        public static string XMLTAG_SUBNODE_AM_SUPPORTED_HS_NAME = "HeadsetModel";
        public static string VALUETAG_SFSDK_LOGGING_ENABLED = "Yes";
        public static string VALUETAG_SFSDK_LOGGING_NOT_ENABLED = "No";
        /// <summary>
        /// Written as-is, with its 0x prefix, into each VID element of the default file.
        /// </summary>
        public static string VALUESTRING_PELTEZA_HS_VID = "0x1395";
        public static string VALUESTRING_PELTEZA_BELMEREX_HS_VID = "0x1A17";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_DHSG = "Fenlanix USB-DHSG";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_DECT = "Fenlanix Dect";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_DECT_LYNC = "Fenlanix Dect for Lync";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_SD = "Fenlanix SD";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_D10 = "Fenlanix D 10";
        public static string VALUESTRING_PELTEZA_HS_MODEL_USB_SD_LYNC = "Fenlanix SD for Lync";
        /// <summary>
        /// Static fields initialise in textual order, so this takes No only because it comes after
        /// VALUETAG_SFSDK_LOGGING_NOT_ENABLED; placed above it, it would be null. CSDKPDSData
        /// compares it with the Yes tag, so with No, logging to file starts off.
        /// </summary>
        public static string DEFAULTTAG_SFSDK_LOGGING_ENABLED = VALUETAG_SFSDK_LOGGING_NOT_ENABLED;
        public static string VSFINFO_ELEMENT_TAG = "PelteZaSFSDK";
        public static string VSFINFO_SF_NODE = "VSFInfo";
        public static string VSFINFO_SFID_ATTRIBUTE = "SFID";
        public static string VSFINFO_SF_ICON_PATH_SUB_NODE = "IconPath";
        public static string VSFINFO_SF_NAME_SUB_NODE = "Name";
        public static string VSFINFO_LAST_CALLED_USER = "LastCallTo";
    }
}

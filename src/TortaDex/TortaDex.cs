using System;

namespace TortaDex
{
    /// <summary>
    /// Shared names for the installer packages and their icons. The fields are public static but
    /// not readonly, so any code can reassign them at runtime, and every reader then sees the new
    /// value.
    /// </summary>
    static class CPeltezaApplicationStrings
    {
        /// <summary>
        /// Application like HeadSetup
        /// </summary>
        public static string HEADSETUP_CALL_CONTROL_APPLICATION_STRING = "HeadSetup";
        /// <summary>
        /// File name of the installer package, not a window title. The matching icon name follows
        /// on the next field.
        /// </summary>
        public static string HEADSETUP_CALL_CONTROL_MSI_INSTALLER_TITLE_STRING = "Pelteza_setup.msi";
        public static string HEADSETUP_CALL_CONTROL_IMAGE_STRING = "HeadSetup.ico";
        public static string FENLANIX_UPDATER_APPLICATION_STRING = "Fenlanix Updater";
        public static string FENLANIX_UPDATER_MSI_INSTALLER_TITLE_STRING = "Fenlanix_Updater.msi";
        public static string FENLANIX_UPDATER_IMAGE_STRING = "FenlanixUpdater.ico";
        public static string SOFTPHONE_SDK_APPLICATION_STRING = "Fenlanix Softphone SDK";
        public static string SOFTPHONE_SDK_MSI_INSTALLER_TITLE_STRING = "Fenlanix_Softphone_SDK.msi";
        public static string SOFTPHONE_SDK_IMAGE_STRING = "SoftphoneSDK.ico";
        public static string MASS_DEPLOYMENT_APPLICATION_STRING = "Fenlanix Enterprise Manager";
        public static string MASS_DEPLOYMENT_IMAGE_STRING = "EnterpriseManager.ico";
        /// <summary>
        /// Fallback image. It holds the same value as DEFAULT_FENLANIX_HEADSET_IMAGE_STRING in
        /// CPeltezaStrings, so changing one does not change the other.
        /// </summary>
        public static string DEFAULT_IMAGE_STRING = "AldeZa_S.png";
        /// <summary>
        /// Name of the log file written during the installer run.
        /// </summary>
        public static string MSI_INSTALLATION_LOG_FILE_NAME_STRING = "SDKInstallLogs.txt";
    }
    /// <summary>
    /// Shared names for folders, registry keys, XML tags and softphone IDs used by the installer
    /// and update tools.
    /// </summary>
    static class CPeltezaStrings
    {
        /// <summary>
        /// folder name on the server and local that includes firmware, config and application update files. 
        /// All files are supposed to be in one folder.
        /// </summary>
        public static String ORGANIZATION_FOLDER_NAME = "\\Fenlanix\\";
       /// <summary>
       /// Image that is shown to the user while Pelteza application starts up before any headset is connected
       /// </summary>
        public static string NO_HEADSET_CONNECTED_IMAGE_NAME_STRING = "NoHeadsetSelected.png";
        /// <summary>
        /// Image that is shown to the user while Pelteza application starts up when connected 
        /// headset is not supported by Pelteza application
        /// </summary>
        public static string DEFAULT_FENLANIX_HEADSET_IMAGE_STRING = "AldeZa_S.png";
        /// <summary>
        /// Display name for a headset seen while it is in firmware-upgrade (DFU) mode.
        /// </summary>
        public static string PELTEZA_DEVICE_IN_DFU_MODE_STRING = "Fenlanix device upgrade mode";
        /// <summary>
        /// Device paths are matched as text, so the lowercase vid/pid form and the \\?\hid# prefix
        /// must stay as written. This path carries pid 000a, while PELTEZA_DEVICE_IN_DFU_MODE_PID
        /// below is 000b, so the two do not describe the same device.
        /// </summary>
        public static string PELTEZA_DEVICE_IN_DFU_MODE_PATH = @"\\?\hid#vid_1395&pid_000a"; // path we get with windows wmi api notifications after flasing the firmware image
        /// <summary>
        /// device provider name value for FWU headsets in DFU mode
        /// </summary>
        public static String PELTEZA_DEVICE_DRIVER_PROVIDER_NAME = "Fenlanix Communications A/S";
        /// <summary>
        /// VID that is used with Firmware update HID headsets in DFU mode
        /// </summary>
        public static String PELTEZA_DEVICE_IN_DFU_MODE_VID = "1395";
        /// <summary>
        /// PID that is used with Firmware update HID headsets in DFU mode
        /// </summary>
        public static String PELTEZA_DEVICE_IN_DFU_MODE_PID = "000b";
        /// <summary>
        /// Firmware update information string.(Only for headset that does not support firmware upgrade)
        /// </summary>
        public static string FWU_NO_NEW_VERSION_AVAILABLE    =   "-";

        /// <summary>
        /// Firmware update information string.(Only for headset that does not support firmware upgrade)
        /// </summary>
        public static string FWU_NEXT_HEADSET_CURRENT_VERSION =   "-";

        /// <summary>
        /// Firmware update information for test HID (Only for headset that does not support firmware upgrade)
        /// </summary>
        public static string FWU_NOT_SUPPORTED_CURRENT_VERSION = "1.0";
        
        /// <summary>
        /// File-name ending for firmware info files. A full name is this text appended to a prefix.
        /// </summary>
        public static string XMLTAG_FWU_INFO_FILENAME_SUFFIX = "FWInfo.xml";

        /// <summary>
        /// registry entry path to allow launch of HS IS at windows start, used by SFSDK setup app
        /// </summary>
        public static String LAUNCH_APP_AT_START_REGISTRY_KEY_PATH = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
        /// <summary>
        /// String to identify XML tag in firmware update file. This tag is used to store FW file URL
        /// </summary>
        public static string XMLTAG_FW_UPDATE_DFU_INFO_FILE_URL = "DFUInfoFile";

        /// <summary>
        /// Begins and ends with a backslash, so it is meant to be appended directly to a base path
        /// without adding a separator.
        /// </summary>
        public static string PELTEZA_APP_UPDATE_INFO_COMMON_FOLDER = @"\Sennheiser\";
        /// <summary>
        /// Trailing backslash only, so it goes after a path that already ends in a separator, such
        /// as the common folder above.
        /// </summary>
        public static string DRIVER_UPDATE_INFO_COMMON_FOLDER = @"CapricornUpdate\";
        /// <summary>
        /// All firmwares are under this folder on the server. 
        /// </summary>
        public static string PELTEZA_FIRMWARE_COMMON_FOLDER = @"ProductFirmware\";
        /// <summary>
        /// SDFU registry key name for SDFU application launching from HS IS UI
        /// </summary>
        public static string PELTEZA_APPLICATION_REGNAME_DESTINATION_DIRECTORY = "DestinationDir";
        /// <summary>
        /// file name to upload on server for default config files, note that when default config is 
        /// needed it is hard coded
        /// </summary>
        public static string FIRMWARE_DEFAULT_CONFIG_FILE_NAME = "Default_config.dat";
        /// <summary>
        /// config file on server for all unknow headsets received from IDT firmware
        /// </summary>
        public static string FIRMWARE_UNKNOWN_CONFIG_FILE_NAME = "Unknown_config.dat";
        /// <summary>
        /// config file suffix on the server, to check all available configs and to download the config files,
        /// file name starts with PID in HEX followed by _config.dat. for example _1_config.dat
        /// </summary>
        public static string FIRMWARE_VALID_CONFIG_FILE_SUFFIX = @"_config.dat";
        /// <summary>
        /// folder name config updates else where
        /// </summary>
        public static string FIRMWARE_UPDATE_CONFIG_FOLDER_NAME = @"ProductConfigs";
        /// <summary>
        /// String to identify XML tag in firmware update file. This tag is used to store headset name
        /// </summary>
        public static string XMLTAG_FW_UPDATE_HEADSET_MODEL = "Model";
        /// <summary>
        /// String to identify XML tag in firmware update file. This tag is used to store Firmware file URL
        /// </summary>
        public static string XMLTAG_FW_UPDATE_HEADSET_FWURL = "FirmwareURL";
        /// <summary>
        /// headset model for FWU dive straws headset
        /// </summary>
        public static string FWU_DW_OFFICE_HEADSET_MODEL = "Fenlanix DECT";
        /// <summary>
        /// VAlue for bin file FWU to show the new version and current version available on the server, for DECT office headsets
        /// </summary>
        public static string FWU_DW_OFFICE_CURRENT_VERSION = "63";
        /// <summary>
        /// This is to convert a string with single spaces to \ _ format to support mirceo soft's requirements
        /// of not allowing space character in the URL string as the file is downloaded via built in clients
        /// </summary>
        public static string FILE_NAME_PART_SPACE = " ";
        public static string FILE_NAME_PART_SPACE_AT_SERVER = "_";
        /// <summary>
        /// This is to convert a string with single spaces to \ _ format to support mirceo soft's requirements
        /// of not allowing space character in the URL string as the file is downloaded via built in clients
        /// </summary>
        public static string FILE_NAME_PART_HYPHEN = "-";
        /// <summary>
        /// Hyphen maps to three underscores and underscore maps to two. Because the two lengths
        /// differ, each original character can be recovered from the server name. Replace
        /// underscores first when encoding, or the underscores produced by the other mappings get
        /// doubled again.
        /// </summary>
        public static string FILE_NAME_PART_HYPHEN_AT_SERVER = "___";
        /// <summary>
        /// Underscore maps to "__". This mapping must run before the space and hyphen mappings,
        /// which themselves produce underscores.
        /// </summary>
        public static string FILE_NAME_PART_UNDERSCORE = "_";
        public static string FILE_NAME_PART_UNDERSCORE_AT_SERVER = "__";
        /// <summary>
        /// Strings to match to parse DEvice Update Information file and read position(index)
        /// Don't modify this string else when parsing app wont work as expected
        /// </summary>
        public static string XMLTAG_SDFU_APP_RELEASE_NOTE_URL = "ReleaseNote";
        /// <summary>
        /// String to identify XML tag node in firmware update file. This tag is used to store headset
        /// associated field
        /// </summary>
        public static string XMLTAG_FW_UPDATE_HEADSET_DATA = "Headset";
        /// <summary>
        /// String to identify XML tag in firmware update file. This tag is used to store headset name
        /// </summary>
        public static string XMLTAG_APP_UPDATE_DATA = "Application";
        /// <summary>
        /// String to identify XML tag in Application Update file. This tag is used to store Application name
        /// </summary>
        public static string XMLTAG_APP_UPDATE_APPLICATION_NAME = "Name";
        /// <summary>
        /// String to identify XML tag in Application Update file. This tag is used to store Application file URL
        /// </summary>
        public static string XMLTAG_APP_UPDATE_APPLICATION_APPURL = "AppURL";
        /// <summary>
        /// String to identify XML tag in Application Update file. This tag is used to store Application version
        /// </summary>
        public static string XMLTAG_APP_UPDATE_APPLICATION_VERSION = "AppVersion";
        /// <summary>
        /// String to identify XML tag in firmware/ driver update file.  
        /// This tag is used to store Firmware/Driver Release Note file URL
        /// </summary>
        public static string XMLTAG_APP_UPDATE_RELEASE_NOTE_URL = "ReleaseNote";
        /// <summary>
        /// Registry key name which is created by HeadSetup app with configs
        /// </summary>
        public static string HEADSETUP_INSTALLED_REGISTRY_KEY = @"SOFTWARE\Fenlanix Communications\HeadSetup\Configs";
        /// <summary>
        /// Procecss name to kill
        /// </summary>
        public static string HEADSETUP_PROCESS_NAME = "HeadSet_up";
        /// <summary>
        /// Application name registry name at registry entry
        /// </summary>
        public static string HEADSETUP_INSTALLED_DIRECTORY_REGISTRY_KEY = "DestinationDir";
        /// <summary>
        /// folder name on the local machine which holds all firmware, config and application update files. 
        /// All files are supposed to be in one folder.
        /// </summary>
        public static string SDFU_UPDATE_INFO_COMMON_FOLDER = @"\Sennheiser\";
        /// <summary>
        /// Process name of SDFU status application
        /// </summary>
        public static string SDFU_UPDATE_STATUS_APP_NAME = "SDFUUpdateStatus.exe";
        /// <summary>
        /// Wait for installer upto msi exec to complete then HSIS restart
        /// </summary>
        public static string MSI_INSTALLER_PROCESS_NAME = "msiexec";
        /// <summary>
        /// Subfolder names for the updater's data. Each ends in a backslash so they can be joined
        /// in order.
        /// </summary>
        public static string SDFU_APP_COMMON_DATA_FOLDER = @"Fenlanix Updater\";
        public static string SDFU_APP_COMMON_DATA_SUB_FOLDER = @"SDFUApp\";
        /// <summary>
        /// Contains an unexpanded environment variable. It must go through
        /// Environment.ExpandEnvironmentVariables before use as a real path.
        /// </summary>
        public static string WINDOWS_FOLDER = @"%windir%\";
        public static string SYSTEM32_FOLDER = @"system32\";
        /// <summary>
        /// Option file name in the installed location
        /// </summary>
        public static string HEADSETUP_CONFIGURATION_FILE_NAME = "HeadSetupOptions.xml";
        /// <summary>
        /// Option file name in the installed location
        /// </summary>
        public static string SDFU_CONFIGURATION_FILE_NAME = "DeviceUpdateOptions.xml";
        /// <summary>
        /// Option file name in the installed location
        /// </summary>
        public static string SPSDK_CONFIGURATION_FILE_NAME = "SoftphoneSDKOptions.xml";
        /// <summary>
        /// Softphone IDs. These strings are also reused as feature values in CFeatureStrings, so
        /// renaming one changes both.
        /// </summary>
        public static string DEFAULT_SOFTPHONE_ID           = "Softphone";
        public static string SF_NONE_SELECTED_ID            = "None";
        public static string SF_SKYPE_ID                    = "Skype";
        public static string SF_AIM_ID                      = "AIM";
        public static string SF_CISCO_ID                    = "CIPC";
        public static string SF_AVAYA_ID                    = "AvayaIP";
        public static string SF_SAMETIME_ID                 = "Sametime";
        public static string SF_AVAYAONEX_ID                = "Avaya1XC";
        /// <summary>
        /// Marks a softphone that is not in the supported list above.
        /// </summary>
        public static string SF_UNSUPPORTED_SF_ID           = "UnsupportedSF";

       
        /// <summary>
        /// msiexec switch that runs the installer with no user interface.
        /// </summary>
        public static string COMMAND_LINE_ARGS_DONT_SHOW_UI = @"/qn";
    }
}

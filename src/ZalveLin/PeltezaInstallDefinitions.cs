namespace ZalveLin
{
    /// <summary>
    /// Names for the enterprise install configuration.
    /// </summary>
    public static class CEnterpriseInstallnStrings
    {
        /// <summary>
        /// Relative folder name with a trailing backslash, meant to be appended to a base path.
        /// </summary>
        public static string APPLICATION_CONFIGURATION_FOLDER_NAME = "EnterpriseInstall\\";
        /// <summary>
        /// Root element name of the enterprise install configuration XML.
        /// </summary>
        public static string APPLICATION_CONFIGURATION_ROOT_NODE = "PeltezaEnterpriseInstall";
    }
    /// <summary>
    /// Keys and values for enterprise install features. Several softphone values are copied from
    /// CPeltezaStrings when the class is initialised.
    /// </summary>
    public static class CFeatureStrings
    {
        /// <summary>
        /// Yes and No are the values stored for boolean feature switches.
        /// </summary>
        public static string FEATURE_STRING_SUPPORTED               = "Yes";
        public static string FEATURE_STRING_NONE_NOT_SUPPORTED      = "No";
        public static string FEATURE_STRING_NONE                    = "None";
        /// <summary>
        /// These four entries copy the softphone IDs from CPeltezaStrings, so both classes carry
        /// the same text.
        /// </summary>
        public static string FEATURE_STRING_SOFTPHONE_SKYPE         = TortaDex.CPeltezaStrings.SF_SKYPE_ID;
        public static string FEATURE_STRING_SOFTPHONE_AVAYA_IP      = TortaDex.CPeltezaStrings.SF_AVAYA_ID;
        public static string FEATURE_STRING_SOFTPHONE_AVAYA1XC      = TortaDex.CPeltezaStrings.SF_AVAYAONEX_ID;
        public static string FEATURE_STRING_SOFTPHONE_IBM_SAMETIME  = TortaDex.CPeltezaStrings.SF_SAMETIME_ID;
        /// <summary>
        /// Avaya and Sametime variants that have no ID in CPeltezaStrings are listed here as
        /// literals only.
        /// </summary>
        public static string FEATURE_STRING_SOFTPHONE_AVAYA_IP_SP   = "AvayaIPSP";
        public static string FEATURE_STRING_SOFTPHONE_AVAYA_IP_AGENT = "AvayaIPAgent";
        public static string FEATURE_STRING_SOFTPHONE_AVAYA1XAGENT = "Avaya1XAgent";
        public static string FEATURE_STRING_SOFTPHONE_IBM_SAMETIME_8_0_2 = "Sametime8.0.2";
        public static string FEATURE_STRING_SOFTPHONE_IBM_SAMETIME_8_5_1 = "Sametime8.5.1";
        /// <summary>
        /// Same value as SF_CISCO_ID, which is "CIPC".
        /// </summary>
        public static string FEATURE_STRING_SOFTPHONE_CIPC = TortaDex.CPeltezaStrings.SF_CISCO_ID;
        
        /// <summary>
        /// Names of the supported media players.
        /// </summary>
        public static string FEATURE_STRING_MEDIA_PLAYER_ITUNES     = "iTunes";
        public static string FEATURE_STRING_MEDIA_PLAYER_WMP        = "WindowsMediaPlayer";
        /// <summary>
        /// Element and key names for the enterprise configuration entries that follow.
        /// </summary>
        public static string FEATURE_STRING_UPDATE_URL              = "UpdateURL";
        public static string FEATURE_STRING_LANGUAGE                = "InstallnLang";
        public static string FEATURE_STRING_RUN_AS_BACKGROUND_PROCESS        = "RunInBackground";
        public static string FEATURE_STRING_ENABLE_AUTOMATIC_UPDATES         = "SupportAutoUpdate";
        public static string FEATURE_STRING_LAUNCH_AT_WINDOWS_START          = "StartWithWindows";
        public static string FEATURE_STRING_DISABLE_CALL_CONTROL_AS_MSOC_INSTALLED = "DisableControlForMSOC";
        public static string FEATURE_STRING_UNINSTALL_PREVIOUS_APPLICATION_VERSION = "UninstallPrevVersion";
        /// <summary>
        /// Key for the listener port. Its text matches XMLTAG_SFSDK_PORT_NUMBER in CSDKPDSStrings.
        /// </summary>
        public static string FEATURE_STRING_PORT_NUMBER = "PortNumber";
        public static string FEATURE_STRING_APPLICATION_SUPPORT = "InstallApplication";
        public static string FEATURE_STRING_SUPPORTED_SOFTPHONES = "SupportedSoftphones";
        public static string FEATURE_STRING_SOFTPHONE = "Softphone";
        public static string FEATURE_STRING_SUPPORTED_MEDIA_PLAYERS = "SupportedMediaPlayers";
        public static string FEATURE_STRING_MEDIA_PLAYER = "MediaPlayer";
        public static string FEATURE_STRING_OUTPUT_FOLDER = "OutputFolder";

        ///<summary>
        ///To indicate if save configuration for future use is Readonly and not editable by external application
        ///</summary>
        public static string FEATURE_STRING_SAVE_CONFIG_AS_READONLY = "SaveConfigAsReadOnly";

        /// <summary>
        /// Key for the switch that shows the firmware-update mode options.
        /// </summary>
        public static string FEATURE_STRING_DISPLAY_FWU_MODE_OPTIONS = "ShowFWUModeOptions";
    }
}

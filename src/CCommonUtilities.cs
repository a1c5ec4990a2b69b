using System;
using System.Collections.Generic;
using PeltezaHeadset;
using System.Windows.Forms;
using TortaDex;
using ZalveLin;
using Microsoft.Win32;
using IxbeDor;

/// <summary>
/// Static helpers shared by the SDK core: headset identity checks, model lookup, and the folder and
/// file paths the SDK reads and writes.
/// </summary>
public static class CCommonUtilities
{
    /// <summary>
    /// This function gets the path where the sdk executable is launched
    /// </summary>
    public static String getApplicationExecutablePath()
    {
        //Local variables
        string hStrFilePath = null;

        //Init
        hStrFilePath = "";

        //Get the executable path
        hStrFilePath = Application.ExecutablePath;

        //Get the location of the last character of '\\'
        int lastIndexOfExeSlash = hStrFilePath.LastIndexOf('\\');

        //Get the path till this point include '\\'
        hStrFilePath = hStrFilePath.Substring(0,(lastIndexOfExeSlash+1));

        //Return the path
        return(hStrFilePath);
    }

    /// <summary>
    /// This function returns whether the given headset is valid/not based on the essential parameters being filled in for the headset structure
    /// </summary>
    public static bool isValidHeadset(CHeadsetInfo f_hstHeadset)
    {
        //Local variables
        bool boRetValue = false;

        // A null headset is never valid; the null test must come first because the later branches
        // dereference it.
        if (null == f_hstHeadset)
        {
            boRetValue = false;
        }
        else if (0 == f_hstHeadset.m_hStrHSName.Length)
        {
            // An empty name is not valid; a null name throws here.
            boRetValue = false;
        }
        else if ((true == f_hstHeadset.m_boIsUsb) && (!string.IsNullOrEmpty(f_hstHeadset.m_hStrUSBHSPath)))
        {
            // Only USB headsets with a non-empty device path count as valid; every other
            // connectivity type is rejected here.
            boRetValue = true;
        }
        else
        {
            boRetValue = false;
        }



        //Return the status
        return (boRetValue);
    }

    /// <summary>
    /// This function returns whether both the devices are same or not
    /// </summary>
    public static bool isSameHeadset(CHeadsetInfo f_hstHeadset1, CHeadsetInfo f_hstHeadset2)
    {
        //Local variables
        bool boRetValue = false;

        //Check if both headsets are present
        if ((null != f_hstHeadset1) && (null != f_hstHeadset2))
        {
            // Identity is defined only for USB headsets; two non-USB headsets never compare equal,
            // even if they are the same object.
            if ((true == f_hstHeadset1.m_boIsUsb) && (true == f_hstHeadset2.m_boIsUsb))
            {
                // Device paths compare case-insensitively, so "\\?\HID#VID_1" and "\\?\hid#vid_1"
                // name the same headset.
                if (0 == string.Compare(f_hstHeadset1.m_hStrUSBHSPath, f_hstHeadset2.m_hStrUSBHSPath, true))
                {
                    boRetValue = true;
                }
            }
        }

        //Return the status
        return (boRetValue);
    }

    /// <summary>
    /// This function returns the path of default icon
    /// </summary>
    public static string getDefaultIconPath()
    {
        //Local variable
        string hStrDefaultIconPath = null;

        //Get the path
        hStrDefaultIconPath = (string.Format("{0}\\{1}", getImagesFolder(), CSDKStringDefines.DEFAULT_ICON_FILE_NAME));

        //Return to the caller
        return(hStrDefaultIconPath);
    }

    /// <summary>
    /// This function returns the folder which has all the configurables
    /// </summary>
    public static string getConfigurablesFolder()
    {
        //Local variable
        string hStrConfigurablesFolder = null;
        // Only the machine-wide application data folder is used here, so every user on the machine
        // shares these configurables.
        string hStrCommonAppDataForComSFSDK = null;

        //Init
        hStrConfigurablesFolder = null;

        //Get the Clientpath
        hStrCommonAppDataForComSFSDK = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        // No separator is inserted between parts, so the organization and install folder names
        // must carry their own leading backslashes.
        hStrConfigurablesFolder = String.Format("{0}{1}{2}",
            hStrCommonAppDataForComSFSDK,
            CPeltezaStrings.ORGANIZATION_FOLDER_NAME,
            CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME);

        //Return to the caller
        return (hStrConfigurablesFolder);
    }

    /// <summary>
    /// This function returns the per user data folder of the sdk
    /// </summary>
    public static string getPDSFolder()
    {
        //Local variable
        string hStrConfigurablesFolder = null;
        
        //Init
        hStrConfigurablesFolder = string.Empty;

        // Unlike the configurables folder, this path is per user, separators are added here, and
        // it ends with a trailing backslash.
        hStrConfigurablesFolder = string.Format("{0}\\{1}\\{2}\\",
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            CPeltezaStrings.ORGANIZATION_FOLDER_NAME,
            CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME);

        //Return to the caller
        return (hStrConfigurablesFolder);
    }

    /// <summary>
    /// This function returns the folder which has all the images
    /// </summary>
    public static string getImagesFolder()
    {
        //Local variable
        string hStrImagesFolder = null;
        string hStrConfigurablesFolder = null;

        //Get the config folder
        hStrConfigurablesFolder = getConfigurablesFolder();

        // A backslash is added here, so the configurables folder must not already end with one or
        // the path gets a doubled separator.
        hStrImagesFolder = string.Format("{0}\\{1}", hStrConfigurablesFolder, CSDKStringDefines.IMAGES_FOLDER_NAME);

        //Return to the caller
        return (hStrImagesFolder);
    }

    /// <summary>
    /// This function returns the folder which has all the logs
    /// </summary>
    public static string getLogsFolder()
    {
        //Local variable
        string hStrLogsFolder = null;
        string hStrConfigurablesFolder = null;

        //Get the config folder
        hStrConfigurablesFolder = getConfigurablesFolder();

        // Same joining rule as the images folder; the logs sit beside the images under the
        // configurables folder.
        hStrLogsFolder = string.Format("{0}\\{1}", hStrConfigurablesFolder, CSDKStringDefines.LOGS_FOLDER_NAME);

        //Return to the caller
        return (hStrLogsFolder);
    }

    /// <summary>
    /// This function gets the application configuration file 
    /// </summary>
    public static string getAppConfigurationFile()
    {
        //Local variable
        string hStrConfigurationFile = null;
        string hStrCommonAppDataForComSFSDK = null;

        //Init
        hStrConfigurationFile = null;

        //Get the Clientpath
        hStrCommonAppDataForComSFSDK = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        
        // The first three parts are joined with no separator, as in getConfigurablesFolder; only
        // the file name gets a backslash.
        hStrConfigurationFile = string.Format("{0}{1}{2}\\{3}",
                                   hStrCommonAppDataForComSFSDK,
                                   CPeltezaStrings.ORGANIZATION_FOLDER_NAME,
                                   CEnterpriseInstallnStrings.APPLICATION_CONFIGURATION_FOLDER_NAME,
                                   CPeltezaStrings.SPSDK_CONFIGURATION_FILE_NAME);

        //Return the file path
        return (hStrConfigurationFile);
    }

    /// <summary>
    /// Returns the index of the first listed model matching the given one, or -1 when there is no
    /// match or no input to compare.
    /// </summary>
    public static int getIndexOfHeadsetModelInList(List<string> f_hlstHSModels, string f_hStrModel)
    {
	    //Local variables
	    string hStrListedModel = null;
	    bool boIsEqual = false;
        int nRetValue = -1;

	    // A null list or an empty model gives -1 straight away, so callers never see an exception
	    // for missing input.
	    if ((null == f_hlstHSModels) || (string.IsNullOrEmpty(f_hStrModel)))
	    {
		    //Nothing to compare
		    return nRetValue;
	    }

	    for(int i=0; i<f_hlstHSModels.Count; i++)
	    {
		    hStrListedModel = f_hlstHSModels[i];

		    // Surrounding spaces and letter case are ignored, so " ABC " matches "abc"; a null
		    // entry in the list throws here.
		    if(0 == string.Compare(hStrListedModel.Trim(), f_hStrModel.Trim(), true))
		    {
			    nRetValue = i;
                // Only the first match counts; with duplicates, later entries are never returned.
                break;
            }
	    }

	    return nRetValue;
    }
}

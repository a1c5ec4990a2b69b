using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace RalleVex
{
	internal static partial class CSDKCoreAuxFuncns
	{
		/// <summary>
		/// HeadSetup counts as installed when its configs key is in the registry.
		/// </summary>
		public static bool isHeadSetupInstalled()
		{
			string hStrValue = null;
			string hStrKeyPath = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.PELTEZA_REGISTRY_KEY_PATH, IxbeDor.CSDKStringDefines.HSU_CONFIGS_REGISTRY_KEY_PATH);
			return CSDKCoreAuxFuncns.getValueFromRegistry(hStrKeyPath, IxbeDor.CSDKStringDefines.HSU_REGISTRY_KEY_CURRENT_VERSION, ref hStrValue);
		}

		/// <summary>
		/// A request is valid when it comes from a registered softphone and carries a ReqID that
		/// is not the one that softphone sent last.
		/// </summary>
		public static bool isRequestValid(IXMLMessageInterface f_hMessage, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			if (null == f_hMessage || !f_hMessage.isReqIDValid())
			{
				return false;
			}
			cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hMessage.getSoftphoneID(), f_hlstRegisteredSF);
			if (null == cvsfinfo)
			{
				return false;
			}
			return f_hMessage.getRequestID() != cvsfinfo.getPrevRequestID().ToString();
		}

		/// <summary>
		/// Loads the softphone info file, creating it first when it is missing.
		/// </summary>
		private static XmlDocument loadVSFInfoFile()
		{
			XmlDocument xmlDocument = new XmlDocument();
			if (!File.Exists(CSDKCoreAuxFuncns.getVSFInfoFileName()))
			{
				CSDKCoreAuxFuncns.createDefaultVSFInfoFile();
			}
			xmlDocument.Load(CSDKCoreAuxFuncns.getVSFInfoFileName());
			return xmlDocument;
		}

		/// <summary>
		/// Adds a VSFInfo node (SFID attribute, Name, IconPath, LastCallTo) for a softphone not yet
		/// in the file.
		/// </summary>
		public static void storeVSFInfoInFile(int f_nSFID, string f_hStrSFName, string f_hStrIconPath)
		{
			XmlDocument xmlDocument = CSDKCoreAuxFuncns.loadVSFInfoFile();
			if (null != CSDKCoreAuxFuncns.isSFInfoAdded(xmlDocument, f_nSFID))
			{
				return;
			}
			XmlElement xmlElement = xmlDocument.CreateElement(IxbeDor.CSDKPDSStrings.VSFINFO_SF_NODE);
			xmlElement.SetAttribute(IxbeDor.CSDKPDSStrings.VSFINFO_SFID_ATTRIBUTE, f_nSFID.ToString());
			xmlElement.AppendChild(xmlDocument.CreateElement(IxbeDor.CSDKPDSStrings.VSFINFO_SF_NAME_SUB_NODE)).InnerText = f_hStrSFName ?? string.Empty;
			xmlElement.AppendChild(xmlDocument.CreateElement(IxbeDor.CSDKPDSStrings.VSFINFO_SF_ICON_PATH_SUB_NODE)).InnerText = f_hStrIconPath ?? string.Empty;
			xmlElement.AppendChild(xmlDocument.CreateElement(IxbeDor.CSDKPDSStrings.VSFINFO_LAST_CALLED_USER));
			xmlDocument.DocumentElement.AppendChild(xmlElement);
			xmlDocument.Save(CSDKCoreAuxFuncns.getVSFInfoFileName());
		}

		public static void removeVSFInfoFromFile(int f_nSFID)
		{
			XmlDocument xmlDocument = CSDKCoreAuxFuncns.loadVSFInfoFile();
			XmlNode xmlNode = CSDKCoreAuxFuncns.isSFInfoAdded(xmlDocument, f_nSFID);
			if (null != xmlNode)
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
				xmlDocument.Save(CSDKCoreAuxFuncns.getVSFInfoFileName());
			}
		}

		/// <summary>
		/// Sets the LastCallTo of the softphone's node; an SFID not in the file changes nothing.
		/// </summary>
		public static void storeLastCalledUser(string f_hStrSFID, string f_hStrUserName)
		{
			int nSFID = 0;
			if (!int.TryParse(f_hStrSFID, out nSFID))
			{
				return;
			}
			XmlDocument xmlDocument = CSDKCoreAuxFuncns.loadVSFInfoFile();
			XmlNode xmlNode = CSDKCoreAuxFuncns.isSFInfoAdded(xmlDocument, nSFID);
			if (null != xmlNode)
			{
				XmlNode lastCalled = xmlNode[IxbeDor.CSDKPDSStrings.VSFINFO_LAST_CALLED_USER] ?? xmlNode.AppendChild(xmlDocument.CreateElement(IxbeDor.CSDKPDSStrings.VSFINFO_LAST_CALLED_USER));
				lastCalled.InnerText = f_hStrUserName ?? string.Empty;
				xmlDocument.Save(CSDKCoreAuxFuncns.getVSFInfoFileName());
			}
		}

		public static void removeLastCalledUserName(string f_hStrSFID)
		{
			CSDKCoreAuxFuncns.storeLastCalledUser(f_hStrSFID, string.Empty);
		}
	}

	/// <summary>
	/// The kernel32 functions the helpers call.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("kernel32.dll")]
		public static extern void Sleep(uint dwMilliseconds);
	}
}

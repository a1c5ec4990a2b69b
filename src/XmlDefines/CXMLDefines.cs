using System;
using System.Xml.XPath;

namespace XmlDefines
{
    /// <summary>
    /// This class holds all the XML strings used in this project
    /// </summary>
    static class CXMLDefines
    {
        /// <summary>
        /// These are the literal values compared against action support entries in the XML;
        /// changing them changes what gets matched.
        /// </summary>
        public static String ACTION_SUPPORTED_STRING = "Yes";
        public static String ACTION_NOT_SUPPORTED_STRING = "No";
    }
}

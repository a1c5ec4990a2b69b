// Stand-in for the maker's USB HID headset stack (a device these machines lack). The attached
// headsets are read from a text file, one a line: name;model;device path (with vid_XXXX). Its
// path is the setting PELTEZA_HEADSETS_FILE (environment). A line added to or removed from the
// file later is reported as a headset plugged or unplugged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using PeltezaHeadset;

namespace PeltezaUsbHidAdapterImpl
{
    public class CUsbHidImpl : HSStackInterface.IStackInterface, IDisposable
    {
        static CUsbHidImpl ms_hInstance;
        IHSEventListener m_hListener;
        List<string> m_hlstStrVID;
        List<string> m_hlstStrLines;
        Timer m_hWatchTimer;
        readonly object m_hLock = new object();

        public static object getInstance()
        {
            if (null == ms_hInstance)
            {
                ms_hInstance = new CUsbHidImpl();
            }
            return ms_hInstance;
        }

        CUsbHidImpl()
        {
            m_hlstStrLines = readLines();
            m_hWatchTimer = new Timer(checkHeadsetsFile, null, 300, 300);
        }

        static List<string> readLines()
        {
            List<string> l_hlstStrLines = new List<string>();
            string l_hStrFile = Environment.GetEnvironmentVariable("PELTEZA_HEADSETS_FILE");
            try
            {
                if (!String.IsNullOrEmpty(l_hStrFile) && File.Exists(l_hStrFile))
                {
                    foreach (string l_hStrLine in File.ReadAllLines(l_hStrFile))
                    {
                        if (l_hStrLine.Split(';').Length >= 3 && !l_hStrLine.StartsWith("#"))
                        {
                            l_hlstStrLines.Add(l_hStrLine.Trim());
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            return l_hlstStrLines;
        }

        /// <summary>
        /// A headset is reported only when no VID list is set (or it is empty) or its path's vid_
        /// is in the list.
        /// </summary>
        bool isSupported(string f_hStrLine)
        {
            Match l_hMatch = Regex.Match(f_hStrLine, "vid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            if (null == m_hlstStrVID || 0 == m_hlstStrVID.Count)
            {
                return true;
            }
            foreach (string l_hStrVID in m_hlstStrVID)
            {
                if (l_hMatch.Success && Convert.ToInt32(l_hStrVID, 16) == Convert.ToInt32(l_hMatch.Groups[1].Value, 16))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each call opens the headset anew, as the stack does for every list it hands out.
        /// </summary>
        static CHeadsetInfo getHeadset(string f_hStrLine)
        {
            string[] l_arParts = f_hStrLine.Split(';');
            return new CHeadsetInfo(l_arParts[0].Trim(), l_arParts[1].Trim(), l_arParts[2].Trim());
        }

        void checkHeadsetsFile(object f_hState)
        {
            lock (m_hLock)
            {
                List<string> l_hlstStrLines = readLines();
                foreach (string l_hStrLine in m_hlstStrLines)
                {
                    if (!l_hlstStrLines.Contains(l_hStrLine) && isSupported(l_hStrLine) && null != m_hListener)
                    {
                        m_hListener.InformHSDisconnected(getHeadset(l_hStrLine));
                    }
                }
                foreach (string l_hStrLine in l_hlstStrLines)
                {
                    if (!m_hlstStrLines.Contains(l_hStrLine) && isSupported(l_hStrLine) && null != m_hListener)
                    {
                        m_hListener.InformHSConnected(getHeadset(l_hStrLine));
                    }
                }
                m_hlstStrLines = l_hlstStrLines;
            }
        }

        public void setEventListener(IHSEventListener f_hListener)
        {
            m_hListener = f_hListener;
        }

        public bool getPairedHeadsetList(List<CHeadsetInfo> f_hlstHSList)
        {
            lock (m_hLock)
            {
                foreach (string l_hStrLine in m_hlstStrLines)
                {
                    if (isSupported(l_hStrLine))
                    {
                        f_hlstHSList.Add(getHeadset(l_hStrLine));
                    }
                }
            }
            return true;
        }

        public void setSupportedHSVID(List<string> f_hlstStrVID)
        {
            m_hlstStrVID = new List<string>(f_hlstStrVID);
        }

        public void enableCheckForUSBUsagePages()
        {
        }

        public void setAudioModeSupportedDevices(List<string> f_hlstStrHSModels)
        {
        }

        public void Dispose()
        {
            m_hWatchTimer.Dispose();
            ms_hInstance = null;
        }
    }
}

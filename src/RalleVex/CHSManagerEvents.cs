using System;
using PeltezaHeadset;

namespace RalleVex
{
    public partial class CHSManager
    {
        /// <summary>
        /// This function makes the first headset of the list the default headset, or none when
        /// the list is empty
        /// </summary>
        private void set1stHeadsetAsDefault()
        {
            m_hDefaultHeadset = null;

            if ((null != m_hlstUSBHS) && (0 < m_hlstUSBHS.Count))
            {
                m_hDefaultHeadset = m_hlstUSBHS[0];
            }
        }

        /// <summary>
        /// This event is raised by the USB stack when a headset is plugged in; the headset joins
        /// the list and the upper layer is told
        /// </summary>
        public virtual void InformHSConnected(CHeadsetInfo f_hHeadset)
        {
            if (true == addHeadsetToList(f_hHeadset))
            {
                if (null != m_hHSEventListener)
                {
                    m_hHSEventListener.InformHSConnected(f_hHeadset);
                }
            }
        }

        /// <summary>
        /// This event is raised by the USB stack when a headset is unplugged; the listed headset
        /// with that path leaves the list, the next one becomes default when it was the default,
        /// and the upper layer is told of the listed headset
        /// </summary>
        public virtual void InformHSDisconnected(CHeadsetInfo f_hHeadset)
        {
            CHeadsetInfo hListedHeadset = null;

            if (null == m_hlstUSBHS)
            {
                return;
            }

            hListedHeadset = m_hlstUSBHS.Find(hHeadset => CCommonUtilities.isSameHeadset(hHeadset, f_hHeadset));
            if (null == hListedHeadset)
            {
                return;
            }

            writeToLog("Disconnected " + hListedHeadset.m_hStrHSName);
            m_hlstUSBHS.Remove(hListedHeadset);
            m_nConnectedHSCount--;

            if (hListedHeadset == m_hDefaultHeadset)
            {
                set1stHeadsetAsDefault();
            }

            if (null != m_hHSEventListener)
            {
                m_hHSEventListener.InformHSDisconnected(hListedHeadset);
            }
        }
    }
}

/*
 * Records the state of one call of a softphone: its IDs, its direction, whether it is a conference
 * and its CallState. All values except the state are fixed at construction, and setCallState is
 * the only mutator. Dispose clears the call ID and the softphone ID, so getters called after it
 * return null for those two.
 */
using System;
using IxbeDor;

namespace RalleVex
{
    /// <summary>
    /// One call of one softphone. For a conference call the state given to the constructor is
    /// ignored and the call starts as ECS_CONNECTED.
    /// </summary>
    public class CVSFCall : IDisposable
    {
        private string m_hStrSoftphoneID;
        private string m_hStrCallID;
        private string m_hStrConfCallID;
        private CallState m_eCallState;
        private bool m_boCallIsIncoming;
        private bool m_boConferenceCall;
        private bool m_boHoldSupported;
        
        
        public CVSFCall(string f_hStrSFID, string f_hStrCallID, CallState f_eCallState, bool f_boCallIsIncoming, bool f_boConferenceCall, string f_hStrConfCallID)
        {
            m_hStrSoftphoneID = f_hStrSFID;
            m_hStrCallID = f_hStrCallID;
            m_boCallIsIncoming = f_boCallIsIncoming;
            m_boConferenceCall = f_boConferenceCall;
            if(m_boConferenceCall == true)
            {
                m_eCallState = CallState.ECS_CONNECTED;
            }
            else
            {
                m_eCallState = f_eCallState;
            }
            // The conference call ID is kept only for a conference call with a non-empty ID. In
            // every other case m_hStrConfCallID stays null and getConfCallID returns null.
            if(m_boConferenceCall == true && !String.IsNullOrEmpty(f_hStrConfCallID))
            {
                m_hStrConfCallID = f_hStrConfCallID;
            }

        }

        void releaseResources()
        {
            // The conference call ID, the state and the flags keep their values, so only getCallID
            // and getSoftphoneID change after disposal.
            if(null!=m_hStrCallID)
            {
                m_hStrCallID = null;
            }
            if(null!=m_hStrSoftphoneID)
            {
                m_hStrSoftphoneID = null;
            }

        }


        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                releaseResources();        
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public String getSoftphoneID()
        {
            String l_hStrSFID = m_hStrSoftphoneID;
            return l_hStrSFID;
        }

        public String getCallID()
        {
            String l_hStrCallID = m_hStrCallID;
            return l_hStrCallID;
        }

        public String getConfCallID()
        {
            String l_hStrConfCallID = m_hStrConfCallID;
            return l_hStrConfCallID;
        }

        public CallState getCallState()
        {
            CallState l_eCallState = m_eCallState;
            return l_eCallState;
        }

        /// <summary>
        /// Not checked against the conference flag, so a conference call can be moved out of
        /// ECS_CONNECTED here.
        /// </summary>
        public void setCallState(CallState f_eCallState)
        {
            m_eCallState = f_eCallState;
        }

        public bool isCallIncoming()
        {
            bool l_boCallIsIncoming = m_boCallIsIncoming;
            return l_boCallIsIncoming;
        }

        public bool isConferenceCall()
        {
            bool l_boConfCall = m_boConferenceCall;
            return l_boConfCall;
        }


       
    }
}

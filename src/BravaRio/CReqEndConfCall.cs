using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BravaRio
{
	/// <summary>
	/// This class represents the "Request for ending a conference call" message.
	/// </summary>
    [XmlRoot("ReqEndConfCall")]
    public class CReqEndConfCall : IXMLMessageInterface, IDisposable
	{
		/// <summary>Sequence-Number of the Request.</summary>
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

		/// <summary> Id of the device that has sent request.</summary>
        [XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;

        // Conference Call ID
        [XmlElement("ConfID", IsNullable = false)]
        public string m_hStrConfID;

		/// <summary>
		/// Constructor : Basic initialization of variables.
		/// </summary>
		/// 
		public CReqEndConfCall()
		{
			// Initialising to empty rather than null means ConfID and the others are always
			// emitted.
			m_hStrRequestId = String.Empty;
			m_hStrSoftPhoneId = String.Empty;
            m_hStrConfID = String.Empty;
		}

		private void _cleanup()
		{
		}

		#region Setter
		/// <summary>
		/// Function to set Sequence-Number with the given value.
		/// </summary>
		/// <param name="f_hStrRequestID">Sequence-Number of the Request.</param>
		public void setRequestID(string f_hStrRequestID)
		{
			this.m_hStrRequestId = f_hStrRequestID;
		}

		/// <summary>
		/// Function to set Id of the device that has sent request.
		/// </summary>
		/// <param name="f_hStrSoftPhoneId">Id of the device that has sent request.</param>
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}

		/// <summary>
		/// Function to set Id of the Conf Call.
		/// </summary>
		/// <param name="f_hStrConfID">Id of the conference call.</param>
        public void setConfID(string f_hStrConfID)
		{
			this.m_hStrConfID = f_hStrConfID;
		}
		#endregion


		/// <summary>
		/// Function to write data in the stream.
		/// </summary>
		/// <param name="f_hWriter">Handle for the TextWriter class.</param>
		public virtual void write(TextWriter f_hWriter)
		{
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "ReqEndConfCall"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hWriter.WriteLine(String.Format("</{0}>", "ReqEndConfCall"));
		}

		/// <summary>
		/// Function to show and log the data, to be sent.
		/// </summary>
		/// <param name="f_hStrSentString">Data structure containing the required data</param>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if(null == f_hStrSentString)
			{
				return;
			}
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "ReqEndConfCall"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<ConfID>{0}</ConfID>", m_hStrConfID));
            f_hStrSentString.Add(String.Format("</{0}>", "ReqEndConfCall"));
		}
  
		/// <summary>
		/// Function to send the data over the given Socket.
		/// </summary>
		/// <param name="f_hClientSocket">Handle of the active Socket</param>
		/// <returns>True : If send operation was successful. False otherwise</returns>
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if(null == f_hClientSocket || !f_hClientSocket.Connected)
			{
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();

				return false;
			}

            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqEndConfCall), ref f_hStrMessage);
		}

		/// <summary>
		/// Function to check for the success of the operation
		/// </summary>
		/// <returns>True, if successfully. False otherwise</returns>
		public virtual bool isSuccessful()
		{
			return true;
		}

		/// <summary>
		/// Function to get Id of the device that has sent request.
		/// </summary>
		/// <returns>m_hStrSoftPhoneId : Id of the device that has sent request.</returns>
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}

		/// <summary>
		/// Function to check for the validity of the Sequence-Number
		/// </summary>
		/// <returns>True if Sequence-Nmber provided is valid, False otherwise.</returns>
		public virtual bool isReqIDValid()
		{
            if (String.IsNullOrEmpty(m_hStrRequestId))
				return false;
			return true;
		}
		public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
		{
			return XmlDefines.XmlMessageCategory.XmlTypeMsgReq;
		}
		public virtual string getRequestID()
		{
			return m_hStrRequestId;
		}
		/// <summary>
		/// There is no response id for this request; the value is always empty.
		/// </summary>
		public virtual string getResponseID()
		{
			return String.Empty;
		}

		#region IDisposable Members
		/// <summary>
		/// Should be called by the user, when object is not useful
		/// </summary>
		/// <param name="f_bDisposing">
		///	True: Application should call this
		/// </param>
		protected virtual void Dispose(bool f_bDisposing)
		{
			if(f_bDisposing)
			{
				//Dispose called from application - managed and unmanaged code needs to be destroyed
                _cleanup();
			}
		}

		/// <summary>
		/// Function to dispose the object.
		/// Should be called by User.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqEndConfCall));
		}
	}
}

using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BravaRio
{
	/// <summary>
	/// This class represents the "Request for confirmation on Call Accepted for an outgoing call" message.
	/// </summary>
    [XmlRoot("ReqOutCallAccepted")]
	public class CReqOutCallAccepted : IXMLMessageInterface, IDisposable
	{
		/// <summary> Softphone Id of the device.</summary>
        [XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;

		/// <summary> Request Id.</summary>
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        // Call Id
        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;

		/// <summary>
		/// Constructor : Basic initialization of variables.
		/// </summary>
		/// 
		public CReqOutCallAccepted()
		{
			// Fields start empty, not null, so output always contains all three elements.
			m_hStrRequestId = String.Empty;
			m_hStrSoftPhoneId = String.Empty;
            m_hStrCallID = String.Empty;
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
		/// Function to set Id of the Call.
		/// </summary>
		/// <param name="f_hStrCallID">Id of the call.</param>
		public void setCallID(string f_hStrCallID)
		{
			this.m_hStrCallID = f_hStrCallID;
		}
		#endregion

		/// <summary>
		/// This function writes data to the stream.
		/// </summary>
		/// <param name="f_hWriter"> TextWriter object</param>
		public virtual void write(TextWriter f_hWriter)
		{
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(String.Format("<{0}>", "ReqOutCallAccepted"));
            f_hWriter.WriteLine(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hWriter.WriteLine(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hWriter.WriteLine(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hWriter.WriteLine(String.Format("</{0}>", "ReqOutCallAccepted"));
        }
    
		/// <summary>
		/// This function will set the values filled in the variables of this class to an array which can 
		/// be used to show in UI.
		/// </summary>
		/// <param name="f_hStrSentString"> string array object</param>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if(null == f_hStrSentString)
			{
				return;
			}
            f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hStrSentString.Add(String.Format("<{0}>", "ReqOutCallAccepted"));
            f_hStrSentString.Add(String.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
            f_hStrSentString.Add(String.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));
            f_hStrSentString.Add(String.Format("<CallID>{0}</CallID>", m_hStrCallID));
            f_hStrSentString.Add(String.Format("</{0}>", "ReqOutCallAccepted"));
		}

		/// <summary>
		/// This function will send the Message in XML stream formal to the Client.
		/// </summary>
		/// <param name="f_hClientSocket"> Client Socket object</param>
		/// <returns>bool : 
		/// True if successful,
		/// False otherwise</returns>
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if(null == f_hClientSocket || !f_hClientSocket.Connected)
			{
                f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();

				return false;
			}
            return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqOutCallAccepted), ref f_hStrMessage);
        }

		/// <summary>
		/// Function to check for the success of the operation
		/// </summary>
		/// <returns>True, if successfully. False otherwise</returns>
		/// 
		public virtual bool isSuccessful()
		{
			return true;
		}

		/// <summary>
		/// Function to get Softphone Id 
		/// </summary>
		/// <returns>Softphone Id</returns>
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}

		/// <summary>
		/// Function to check for the validity of the Sequence-Number
		/// </summary>
		/// <returns>True if RequestID provided is valid, False otherwise.</returns>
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
		/// This is always empty, because requests have no response id.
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
			return CXMLUtilities.getMessageString(this, typeof(CReqOutCallAccepted));
		}
	}
}

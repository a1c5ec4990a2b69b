using System;
using System.Net.Sockets;										// for class Socket
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;												// for class TextWriter
using System.Runtime.InteropServices;							// for class Marshal
using System.Windows.Forms;

namespace BravaRio
{
	/// <summary>
	/// This class represents the XML message which is being sent from the real HS to the softphone server.
	/// </summary>
	[XmlRoot("ReqIncomingCall")]
	public class CReqIncomingCall : IXMLMessageInterface, IDisposable
	{
		#region variables containing SFSDK parameters

		/// <summary>
		/// specifies the soft phone id for the XML message.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;

		/// <summary>
		/// specifies the request id for the XML message.
		/// </summary>
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		
		/// <summary>
		/// specifies the call id for the XML message.
		/// </summary>
		[XmlElement("CallID", IsNullable = false)]
		public string m_hStrCallID;
	
		/// <summary>
		/// specifies the caller name for the XML message.
		/// </summary>
		[XmlElement("CallerName", IsNullable = false)]
		public string m_hStrCallerName;


		#endregion		// variables containing SFSDK parameters
#region methods

		/// <summary>
		/// Default constructor. Initializes all members with default/empty values and creates internal objects.
		/// </summary>
		public CReqIncomingCall() : base()
		{
			// initializes the members first
			m_hStrRequestId = string.Empty;
			// All fields start empty, so the write method never formats a null for a new object.
			m_hStrSoftPhoneId = string.Empty;
			// The call ID is sent as an empty element until setCallID supplies one.
			m_hStrCallID = string.Empty;
			// The caller name starts empty, so a call with no name still produces a CallerName
			// element.
			m_hStrCallerName = string.Empty;

		}	// method CReqIncomingCall

		/// <summary>
		/// Releases the resources held by this object instance.
		/// </summary>
		private void releaseResources()
		{
		}	// releaseResources

		 /// <summary>
        /// Discards deprecated managed and unmanaged resources borrowed or lent to others, if this module is
        /// the current resource (i.e. owner) holder.
        /// </summary>
		/// <param name="bfromManagedCode">owner bit flag specifying whether the dispose method was invoked
		/// by managed or unmanaged certified entity; if TRUE the managed certified code requests different
		/// actions (remove deprecated resources from the managed heap) than the unmanaged (remove deprecated
		/// resources from the surrounding the module callers)</param>
		protected virtual void Dispose(bool bfromManagedCode)
		{
			// Only Dispose reaches this with true, and releaseResources holds nothing to free.
			if (bfromManagedCode)
			{
				releaseResources();
			}
		}	// Dispose

		/// <summary> guard rule setter
		/// Used to set the value of the current ReqID.
		/// </summary>
		/// <returns>Void. (m_hStrRequestID.value)</returns>
		/// <remarks>request id.</remarks>
		public void setRequestID(string f_hStrRequestID)
		{
			// The value is stored unchecked; null or empty makes isReqIDValid return false.
			m_hStrRequestId = f_hStrRequestID;
		}


		/// <summary> guard rule setter
		/// Used to set the value of the softphone ID
		/// </summary>
		/// <returns>Void. (m_hStrSoftPhoneID.value)</returns>
		/// <remarks>Softphone id.</remarks>
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			// The value is stored unchecked and handed back by getSoftphoneID as is.
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}

		/// <summary> guard rule setter
		/// Used to set the call id.
		/// </summary>
		/// <returns>Void. (m_hStrCallID.value)</returns>
		/// <remarks>Call id.</remarks>
		public void setCallID(string f_hStrCallID)
		{
			// The value is stored unchecked; null drops CallID from the serialized form, while
			// write emits it as an empty element.
			m_hStrCallID = f_hStrCallID;
		}

		/// <summary> guard rule setter
		/// Used to set the caller name
		/// </summary>
		/// <returns>Void. (m_hStrCallerName.value)</returns>
		/// <remarks>caller name of the incoming call</remarks>
		public void setCallerName(string f_hStrCallerName)
		{
			// write escapes the name, as sendObject's serializer does, so a name with < or &
			// stays well-formed text.
			m_hStrCallerName = f_hStrCallerName;
		}
		/// <summary> guard rule method
		/// Writes the object into XML.
		/// </summary>
		/// <returns>Void.</returns>
		/// <remarks>This method throws up an exception when XML writing-process fails.</remarks>
		public virtual void write(
			TextWriter f_hWriter)
		{
			// <?xml version=\"1.0\" encoding=\"utf-8\"?>
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

			// <ReqIncomingCall>
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqIncomingCall"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// <CallID>(m_hStrCallID.value)</CallID>
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", m_hStrCallID));

			// <CallerName>(m_hStrCallerName.value)</CallerName>
			f_hWriter.WriteLine(string.Format("<CallerName>{0}</CallerName>", System.Security.SecurityElement.Escape(m_hStrCallerName)));

			// </ReqIncomingCall>
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqIncomingCall"));
		}	// write

		/// <summary> guard rule method
		/// Prepares the HS SDK Object to be shown in StatusWindow
		/// </summary>
		/// <returns></returns>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			// A null list is ignored without notice.
			if (null == f_hStrSentString)
			{
				return;
			}

			// <?xml version=\"1.0\" encoding=\"utf-8\"?>
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

			// <ReqIncomingCall>
			f_hStrSentString.Add(string.Format("<{0}>", "ReqIncomingCall"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// <CallID>(m_hStrCallID.value)</CallID>
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", m_hStrCallID));

			// <CallerName>(m_hStrCallerName.value)</CallerName>
			f_hStrSentString.Add(string.Format("<CallerName>{0}</CallerName>", m_hStrCallerName));

			// </ReqIncomingCall>
			f_hStrSentString.Add(string.Format("</{0}>", "ReqIncomingCall"));
		}	// showInUI

		#region Inherited from IXMLMessageInterface Methods

		/// <summary>
		/// Implements the IXMLMessageInterface. Sends the object to the recipient
		/// identified by the Socket instance.
		/// </summary>
		/// <param name="f_hClientSocket">
		/// ready-to-use Socket object ...
		/// </param>
		/// <param name="f_hStrMessage">
		/// ... error description, if problems occur
		/// </param>
		/// <returns>
		/// ... if sending was successful
		/// </returns>
		public virtual bool send(
			Socket f_hClientSocket,
			ref string f_hStrMessage
		)
		{
			// Connected reflects only the last I/O, so a closed peer may still pass this check.
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				// Reports the last Win32 error number as text, which may not relate to this
				// socket.
				f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			// The type passed must be this class so the XmlRoot name ReqIncomingCall goes on the
			// wire.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqIncomingCall), ref f_hStrMessage);
		}	// send

		/// <summary>
		/// Not relevant for this type of object.
		/// </summary>
		/// <returns>
		/// Always returns 'true', since this data won't be written into the internal variables (because the
		/// SFSDK doesn't implement a big brother function).
		/// </returns>
		public virtual bool isSuccessful()
		{
			// This is a fixed true for this request type.
			return true;
		}	// isSuccessful

		/// <summary>
		/// Returns the soft phone ID of this message.
		/// </summary>
		/// <returns>
		/// Current soft phone ID.
		/// </returns>
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}	// getSoftphoneID

		/// <summary>
		/// Returns true if the request ID is valid, false if not.
		/// </summary>
		/// <returns>
		/// ... if the request ID is valid
		/// </returns>
		public virtual bool isReqIDValid()
		{
			// Null and empty both count as invalid, and the constructor default is empty.
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
			return true;
		}	// isReqIDValid

		/// <summary>
		/// Implementation of the interface method "getXmlMessageCategory" which returns the specific
		/// category of the  message. For this class, it is always REQ. It's necessary
		/// for the message exchange as the object inspector (on receiver side) has the type of incoming
		/// object not yet identified, which at least it has to be done for selecting the object handler.
		/// </summary>
		/// <returns>
		/// category of message object
		/// </returns>
		public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
		{
			// The receiver picks its handler from this category first, so it must remain REQ.
			return XmlDefines.XmlMessageCategory.XmlTypeMsgReq;
		}	// getXmlMessageCategory

		/// <summary>
		/// Implementation of the interface method getRequestID.
		/// </summary>
		/// <returns>
		/// Current request ID.
		/// </returns>
		public virtual string getRequestID()
		{
			return m_hStrRequestId;
		}		// getRequestID

		/// <summary>
		/// Implementation of the interface method getResponseID.
		/// </summary>
		/// <returns>
		/// Always empty string for this class type (this type has no response ID member).
		/// </returns>
		public virtual string getResponseID()
		{
			// Requests carry no response ID, so this is always empty.
			return string.Empty;
		}		// getResponseID

		#endregion	// Inherited from IXMLMessageInterface

		 #region inherited from IDisposable
			/// <summary>
			/// Discards deprecated managed and unmanaged resources borrowed or lent to others,
			/// if this object instance is the current resource (i.e. owner) holder.
			/// </summary>
			/// <remarks>
			/// This methods is part of the dispose pattern recommended by the MSDN.
			/// </remarks>
			public void Dispose()
			{
				// Runs the managed branch; there is no finalizer, so SuppressFinalize below has
				// nothing to skip.
				Dispose(true /*bfromManagedCode*/);

				System.GC.SuppressFinalize(this);
			}	// Dispose


		#endregion	// inherited from IDisposable


		#endregion methods


		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqIncomingCall));
		}
	}	// class CReqIncomingCall
}	// namespace BravaRio

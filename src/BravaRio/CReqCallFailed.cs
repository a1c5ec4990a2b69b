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
	[XmlRoot("ReqCallFailed")]
	public class CReqCallFailed : IXMLMessageInterface, IDisposable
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
		/// specifies the conf id for the XML message.
		/// </summary>
		[XmlElement("ConfID", IsNullable = false)]
		public string m_hStrConfID;
		
		/// <summary>
		/// specifies the reason for the XML message.
		/// </summary>
		[XmlElement("Reason", IsNullable = false)]
		public string m_hStrReason;

		#endregion		// variables containing SFSDK parameters
#region methods

		/// <summary>
		/// Default constructor. Initializes all members with default/empty values and creates internal objects.
		/// </summary>
		public CReqCallFailed() : base()
		{
			// initializes the members first
			
			m_hStrRequestId = string.Empty;
			// Every field starts as an empty string, so a message sent before any setter runs
			// carries empty elements rather than missing ones.
			m_hStrSoftPhoneId = string.Empty;
			// The call ID starts empty and stays empty unless setCallID is called before sending.
			m_hStrCallID = string.Empty;
			// The conference ID goes out as an empty ConfID element when no conference is set.
			m_hStrConfID = string.Empty;
			// The reason appears in write, showInUI and the serialized message alike.
			m_hStrReason = string.Empty;

		}	// method CReqCallFailed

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
			// Only Dispose passes true, and releaseResources is empty, so this branch frees
			// nothing for now.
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
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}

		/// <summary> guard rule setter
		/// Used to set the value of the call id
		/// </summary>
		/// <returns>Void. (m_hStrCallID.value)</returns>
		/// <remarks>call id.</remarks>
		public void setCallID(string f_hStrCallID)
		{
			// The value is stored unchecked; with null it is left out of the serialized XML and
			// written as an empty element by write.
			m_hStrCallID = f_hStrCallID;
		}

		/// <summary> guard rule setter
		/// Used to set the value of the conference id
		/// </summary>
		/// <returns>Void. (m_hStrConfID.value)</returns>
		/// <remarks>Conference id.</remarks>
		public void setConfID(string f_hStrConfID)
		{
			// The value is stored unchecked, and empty is a legal value to send.
			m_hStrConfID = f_hStrConfID;
		}

		/// <summary> guard rule setter
		/// Used to set the value of the Reason in the req.
		/// </summary>
		/// <returns>Void. (m_hStrReason.value)</returns>
		/// <remarks>Reason given for which the call failed.</remarks>
		public void setReason(string f_hStrReason)
		{
			// The value is written verbatim by write, so a reason containing < or & makes that
			// text invalid XML; serialization through sendObject escapes it.
			m_hStrReason = f_hStrReason;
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

			// <ReqCallFailed>
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqCallFailed"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// <CallID>(m_hStrCallID.value)</CallID>
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", m_hStrCallID));

			// <ConfID>(m_hStrConfID.value)</ConfID>
			f_hWriter.WriteLine(string.Format("<ConfID>{0}</ConfID>", m_hStrConfID));

			// <Reason>(m_hStrReason.value)</Reason>
			f_hWriter.WriteLine(string.Format("<Reason>{0}</Reason>", m_hStrReason));

			// </ReqCallFailed>
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqCallFailed"));
		}	// write

		/// <summary> guard rule method
		/// Prepares the HS SDK Object to be shown in StatusWindow
		/// </summary>
		/// <returns></returns>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			// A null list is left as it is and the method returns without adding lines.
			if (null == f_hStrSentString)
			{
				return;
			}

			// <?xml version=\"1.0\" encoding=\"utf-8\"?>
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

			// <ReqCallFailed>
			f_hStrSentString.Add(string.Format("<{0}>", "ReqCallFailed"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// <CallID>(m_hStrCallID.value)</CallID>
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", m_hStrCallID));

			// <ConfID>(m_hStrConfID.value)</ConfID>
			f_hStrSentString.Add(string.Format("<ConfID>{0}</ConfID>", m_hStrConfID));

			// <Reason>(m_hStrReason.value)</Reason>
			f_hStrSentString.Add(string.Format("<Reason>{0}</Reason>", m_hStrReason));
			// </ReqCallFailed>
			f_hStrSentString.Add(string.Format("</{0}>", "ReqCallFailed"));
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
			// Connected only reports the last operation, so a dropped peer can still pass this
			// test and make sendObject fail.
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				// This is the last Win32 error code turned into a decimal string, which may come
				// from an unrelated earlier call.
				f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}

			// The type argument must be this class so the serializer uses its XmlRoot name,
			// ReqCallFailed.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqCallFailed), ref f_hStrMessage);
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
			// This is a fixed true for this request type and says nothing about whether send
			// worked.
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
			// The check treats null and empty alike, so the empty default from the constructor
			// counts as invalid.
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
			// The receiver routes on this category before it knows the type, so it must stay REQ.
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
			// Request messages have no response ID, so this is always the empty string.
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
				// Calls the managed branch; without a finalizer, the SuppressFinalize call below
				// has no effect.
				Dispose(true /*bfromManagedCode*/);

				System.GC.SuppressFinalize(this);
			}	// Dispose


		#endregion	// inherited from IDisposable

#endregion methods


		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqCallFailed));
		}
	}	// class CReqCallFailed
}	// namespace BravaRio

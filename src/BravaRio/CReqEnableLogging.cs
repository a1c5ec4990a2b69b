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
	[XmlRoot("ReqEnableLogging")]
	public class CReqEnableLogging : IXMLMessageInterface, IDisposable
	{
		#region variables containing SFSDK parameters

		/// <summary>
		/// specifies the request id for the XML message.
		/// </summary>
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;

		/// <summary>
		/// specifies the soft phone id for the XML message.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;

		/// <summary>
		/// specifies the name of the log file to be enabled for the XML message.
		/// </summary>
		[XmlElement("LogFileName", IsNullable = false)]
		public string m_hStrLogFileName;

		#endregion		// variables containing SFSDK parameters
#region methods

		/// <summary>
		/// Default constructor. Initializes all members with default/empty values and creates internal objects.
		/// </summary>
		public CReqEnableLogging() : base()
		{
			// initializes the members first
			m_hStrRequestId = string.Empty;
			// The constructor fills every field with an empty string, so the XML writer never
			// meets a null here, while later setters can still store one.
			m_hStrSoftPhoneId = string.Empty;
			// The log file name is serialized by sendObject under LogFileName but is left out of
			// write and showInUI, so the status view and the written text never show it.
			m_hStrLogFileName = string.Empty;

		}	// method CReqEnableLogging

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
			// Only the call from Dispose passes true; no finalizer calls this with false, and
			// releaseResources holds nothing to free at present.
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
			// The value is stored as given with no check; an empty or null request ID makes
			// isReqIDValid return false.
			m_hStrRequestId = f_hStrRequestID;
		}


		/// <summary> guard rule setter
		/// Used to set the value of the softphone ID
		/// </summary>
		/// <returns>Void. (m_hStrSoftPhoneID.value)</returns>
		/// <remarks>Softphone id.</remarks>
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			// The value is stored as given with no check, and null passes straight through to
			// getSoftphoneID.
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}

		/// <summary> guard rule setter
		/// Used to set the log file name
		/// </summary>
		/// <returns>Void. (m_hStrLogFileName.value)</returns>
		/// <remarks>Log file name.</remarks>
		public void setLogFileName(string f_hStrLogFileName)
		{
			// The name reaches only the serialized message sent by send, not the text from write
			// or the lines from showInUI.
			m_hStrLogFileName = f_hStrLogFileName;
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

			// <ReqEnableLogging>
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqEnableLogging"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// </ReqEnableLogging>
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqEnableLogging"));
		}	// write

		/// <summary> guard rule method
		/// Prepares the HS SDK Object to be shown in StatusWindow
		/// </summary>
		/// <returns></returns>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			// A null list is ignored without a message, so a caller cannot tell a skipped call
			// from an appended one.
			if (null == f_hStrSentString)
			{
				// Nothing is added, and the reference passed in stays null.
				return;
			}

			// <?xml version=\"1.0\" encoding=\"utf-8\"?>
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

			// <ReqEnableLogging>
			f_hStrSentString.Add(string.Format("<{0}>", "ReqEnableLogging"));

			// <SFID>(m_hStrSoftPhoneID.value)</SFID>
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));

			// <ReqID>(m_hStrRequestID.value)</ReqID>
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", m_hStrRequestId));

			// </ReqEnableLogging>
			f_hStrSentString.Add(string.Format("</{0}>", "ReqEnableLogging"));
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
			// Connected reflects the state at the last socket operation, so a peer that has
			// already closed can still pass this check and fail inside sendObject.
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				// The error text is the last Win32 error number as a decimal string; ToUpper
				// leaves digits unchanged, and the number may belong to an earlier, unrelated
				// call.
				f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}

			// The type passed here picks the serializer, so it must match this class; the XmlRoot
			// and XmlElement attributes, not write, set the element names on the wire.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqEnableLogging), ref f_hStrMessage);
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
			// This is a fixed true for every request object, whatever happened on send.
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
			// An empty string counts as invalid, so a freshly built object fails this check until
			// setRequestID gives it a value.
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
			// The receiver uses this category to choose a handler before it knows the concrete
			// type, so this value must stay REQ for request classes.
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
			// This request carries no response ID, so callers matching replies must use
			// getRequestID.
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
				// This runs the managed branch; since there is no finalizer, the SuppressFinalize
				// below changes nothing yet.
				Dispose(true /*bfromManagedCode*/);

				System.GC.SuppressFinalize(this);
			}	// Dispose


		#endregion	// inherited from IDisposable

        #endregion methods



		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqEnableLogging));
		}
	}	// class CReqEnableLogging
}	// namespace BravaRio

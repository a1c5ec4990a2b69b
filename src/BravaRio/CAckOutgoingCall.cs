/*
 * Holds the acknowledgement for an outgoing call: softphone ID, request ID, call ID and return
 * code, each mapped to an XML element. Setters populate it before one of two calls. send passes
 * the object and its type to CXMLUtilities over a connected socket, and getMessageString returns
 * bytes. write and showInUI assemble the same element lines by hand, for a writer or a display
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckOutgoingCall")]
	public class CAckOutgoingCall : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// IsNullable false makes XmlSerializer leave out a null string rather than mark it nil.
		/// The empty strings set in the constructor keep the elements present.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("CallID", IsNullable = false)]
		public string m_hStrCallID;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckOutgoingCall()
		{
			this.m_hStrSoftPhoneId = string.Empty;
			this.m_hStrRequestId = string.Empty;
			this.m_hStrCallID = string.Empty;
			this.m_nReturnCode = 0;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			this.m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			this.m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setCallID(string f_hStrCallID)
		{
			this.m_hStrCallID = f_hStrCallID;
		}
		public void setReturnCode(int f_nReturnCode)
		{
			this.m_nReturnCode = f_nReturnCode;
		}
		/// <summary>
		/// Writes seven lines in fixed order, from the declaration through the closing root, with
		/// SFID, ReqID, CallID and ReturnCode inside. A null writer returns at once. A call ID "3"
		/// and code 0 produce &lt;CallID&gt;3&lt;/CallID&gt; and
		/// &lt;ReturnCode&gt;0&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckOutgoingCall"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckOutgoingCall"));
		}
		/// <summary>
		/// Adds the same seven lines as write to the given list; a null list receives nothing.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckOutgoingCall"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckOutgoingCall"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// The null test comes before Connected, so a null socket never reaches the property.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckOutgoingCall), ref f_hStrMessage);
			}
			else
			{
				// Without a connected socket, nothing is sent: the message is set to the last
				// Win32 error code as text and false is returned.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// A return code of zero is success; -2 or 5 is failure.
			if (0 == this.m_nReturnCode)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		public virtual string getSoftphoneID()
		{
			return this.m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			bool result;
			// IsNullOrEmpty does not trim, so a whitespace-only ID is still valid.
			if (string.IsNullOrEmpty(this.m_hStrRequestId))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
		{
			return XmlDefines.XmlMessageCategory.XmlTypeMsgAck;
		}
		public virtual string getRequestID()
		{
			return this.m_hStrRequestId;
		}
		/// <summary>
		/// Returns empty, since this acknowledgement has no response ID field.
		/// </summary>
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
			if (f_bDisposing)
			{
				this.releaseResources();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void releaseResources()
		{
		}

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CAckOutgoingCall));
		}
	}
}

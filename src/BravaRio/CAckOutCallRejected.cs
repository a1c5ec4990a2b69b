/*
 * Represents the acknowledgement of a rejected outgoing call. It holds softphone, request and call
 * IDs and a return code, each mapped to an XML element. The setters load the fields. send hands
 * this object and its type to CXMLUtilities if the socket is connected, while getMessageString
 * returns serialized bytes. write and showInUI build the same element sequence manually, and
 * isSuccessful and isReqIDValid inspect the stored values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckOutCallRejected")]
	public class CAckOutCallRejected : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// Since IsNullable is false, XmlSerializer omits a null string instead of writing it as
		/// nil. The constructor sets empty strings, so each element is emitted by default.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("CallID", IsNullable = false)]
		public string m_hStrCallID;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckOutCallRejected()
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
		/// Emits seven lines in this order: declaration, root, SFID, ReqID, CallID, ReturnCode and
		/// closing root. A null writer means no output. For call ID "15" and code 4, it writes
		/// &lt;CallID&gt;15&lt;/CallID&gt; and &lt;ReturnCode&gt;4&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckOutCallRejected"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckOutCallRejected"));
		}
		/// <summary>
		/// Mirrors write into the caller's list line for line; passing null adds nothing.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckOutCallRejected"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckOutCallRejected"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// Checking for null first avoids reading Connected on a null socket.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckOutCallRejected), ref f_hStrMessage);
			}
			else
			{
				// Nothing is sent. The message receives the last Win32 error code as decimal text,
				// and false is returned.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// Zero alone signals success; a code of 4 gives false.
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
			// Valid means non-null and non-empty, so a space-only ID passes.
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
			// Dispose(bool) releases only when passed true, which is what the public Dispose
			// passes.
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
			return CXMLUtilities.getMessageString(this, typeof(CAckOutCallRejected));
		}
	}
}

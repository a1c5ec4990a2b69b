/*
 * Carries the acknowledgement for an incoming call as four XML-mapped fields. Callers fill the
 * fields through the setters. They then call send, which passes the object and its type to
 * CXMLUtilities over a connected socket, or call getMessageString to get bytes. write and showInUI
 * build the same element lines by hand, and isSuccessful and isReqIDValid read the fields back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckIncomingCall")]
	public class CAckIncomingCall : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// With IsNullable false, XmlSerializer omits a null string element instead of marking it
		/// nil. The constructor starts all three strings empty, so each element is present until a
		/// setter stores null.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("CallID", IsNullable = false)]
		public string m_hStrCallID;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckIncomingCall()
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
		/// closing root. A null writer yields no output. Values go in as stored, so call ID "42"
		/// with code 0 gives &lt;CallID&gt;42&lt;/CallID&gt; and
		/// &lt;ReturnCode&gt;0&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckIncomingCall"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckIncomingCall"));
		}
		/// <summary>
		/// Appends the same seven lines as write to the caller's list; a null list is left alone.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckIncomingCall"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckIncomingCall"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// The null check runs first, so Connected is never read on a null socket.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckIncomingCall), ref f_hStrMessage);
			}
			else
			{
				// Nothing is sent here. The message receives the last Win32 error code as decimal
				// text, and the call reports false.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// Only a code of zero means success; 3 or -1 both give false.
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
			// Null or empty is invalid, but a single space passes because IsNullOrEmpty does not
			// trim.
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
			return CXMLUtilities.getMessageString(this, typeof(CAckIncomingCall));
		}
	}
}

/*
 * Carries the acknowledgement for a headset mute request as three XML-mapped fields, with no call
 * ID. The setters fill the fields. send hands the object and its type to CXMLUtilities when the
 * socket is connected, and getMessageString returns the serialized bytes. write and showInUI
 * repeat the element layout by hand, and isSuccessful and isReqIDValid read the fields back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckMuteHeadset")]
	public class CAckMuteHeadset : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// Because IsNullable is false, XmlSerializer drops a null string element rather than
		/// writing it as nil. The constructor's empty strings keep both elements present.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckMuteHeadset()
		{
			this.m_hStrSoftPhoneId = string.Empty;
			this.m_hStrRequestId = string.Empty;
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
		public void setReturnCode(int f_nReturnCode)
		{
			this.m_nReturnCode = f_nReturnCode;
		}
		/// <summary>
		/// Produces six lines, from the declaration through the closing root, with SFID, ReqID and
		/// ReturnCode between them. A null writer makes it return at once. A request ID "7" and
		/// code 2 give &lt;ReqID&gt;7&lt;/ReqID&gt; and &lt;ReturnCode&gt;2&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckMuteHeadset"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckMuteHeadset"));
		}
		/// <summary>
		/// Fills the caller's list with the same six lines write emits; a null list gets nothing.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckMuteHeadset"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckMuteHeadset"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// The short-circuiting && keeps Connected from being read when the socket is null.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckMuteHeadset), ref f_hStrMessage);
			}
			else
			{
				// On a null or closed socket, nothing is sent: the message holds the last Win32
				// error code as text and false is returned.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// Zero is the sole success code; any other value, such as 2, is a failure.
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
			// A whitespace-only request ID still counts as valid; only null or empty fails.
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
			return CXMLUtilities.getMessageString(this, typeof(CAckMuteHeadset));
		}
	}
}

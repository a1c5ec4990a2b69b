/*
 * Represents the acknowledgement of an accepted outgoing call. It carries softphone, request and
 * call IDs plus a return code as XML-mapped fields. Setters fill it. send serializes it through
 * CXMLUtilities onto a connected socket, and getMessageString yields the bytes without a socket.
 * write and showInUI spell out the same elements line by line, for a writer or a display list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckOutCallAccepted")]
	public class CAckOutCallAccepted : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// IsNullable false tells XmlSerializer to skip a null string element. The constructor's
		/// empty strings mean the three elements appear unless a setter passes null.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("CallID", IsNullable = false)]
		public string m_hStrCallID;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckOutCallAccepted()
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
		/// Seven lines come out in fixed order: declaration, root, SFID, ReqID, CallID, ReturnCode
		/// and closing root. A null writer produces nothing. With call ID "9" and code 0, the
		/// middle lines read &lt;CallID&gt;9&lt;/CallID&gt; and
		/// &lt;ReturnCode&gt;0&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckOutCallAccepted"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckOutCallAccepted"));
		}
		/// <summary>
		/// Adds the same seven lines as write to the list instead; a null list is ignored.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckOutCallAccepted"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", this.m_hStrCallID));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckOutCallAccepted"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// Null is tested before Connected, so a missing socket does not throw here.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckOutCallAccepted), ref f_hStrMessage);
			}
			else
			{
				// With no connected socket, the message is set to the last Win32 error code as
				// decimal text and the result is false.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// Success means exactly zero; a code of 1 reports failure.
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
			// Rejects only null or empty IDs; whitespace passes because IsNullOrEmpty does not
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
		/// <summary>
		/// Calls Dispose(true) to reach the release step, then suppresses finalization for this
		/// object.
		/// </summary>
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
			return CXMLUtilities.getMessageString(this, typeof(CAckOutCallAccepted));
		}
	}
}

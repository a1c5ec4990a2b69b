/*
 * Carries the acknowledgement for starting a conference call. It holds softphone ID, request ID,
 * conference ID and return code as XML-mapped fields. Setters fill them. send passes the object
 * and its type to CXMLUtilities over a connected socket, and getMessageString returns serialized
 * bytes. write and showInUI repeat the element layout by hand, for a writer or a display list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace BravaRio
{
	[XmlRoot("AckStartConfCall")]
	public class CAckStartConfCall : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// With IsNullable false, XmlSerializer omits null strings instead of marking them nil. The
		/// constructor starts all three strings empty, ConfID included, so the elements are
		/// emitted.
		/// </summary>
		[XmlElement("SFID", IsNullable = false)]
		public string m_hStrSoftPhoneId;
		[XmlElement("ReqID", IsNullable = false)]
		public string m_hStrRequestId;
		[XmlElement("ConfID", IsNullable = false)]
		public string m_hStrConfID;
		[XmlElement("ReturnCode")]
		public int m_nReturnCode;
		public CAckStartConfCall()
		{
			this.m_hStrSoftPhoneId = string.Empty;
			this.m_hStrRequestId = string.Empty;
			this.m_hStrConfID = string.Empty;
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
		public void setConfID(string f_hStrConfID)
		{
			this.m_hStrConfID = f_hStrConfID;
		}
		public void setReturnCode(int f_nReturnCode)
		{
			this.m_nReturnCode = f_nReturnCode;
		}
		/// <summary>
		/// Writes seven lines in this order: declaration, root, SFID, ReqID, ConfID, ReturnCode and
		/// closing root. A null writer writes nothing. Conference ID "21" with code 0 gives
		/// &lt;ConfID&gt;21&lt;/ConfID&gt; and &lt;ReturnCode&gt;0&lt;/ReturnCode&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			if (null == f_hWriter)
			{
				return;
			}
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "AckStartConfCall"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<ConfID>{0}</ConfID>", this.m_hStrConfID));
			f_hWriter.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hWriter.WriteLine(string.Format("</{0}>", "AckStartConfCall"));
		}
		/// <summary>
		/// Puts the same seven lines as write into the caller's list; a null list is skipped.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
			{
				return;
			}
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "AckStartConfCall"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", this.m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>", this.m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<ConfID>{0}</ConfID>", this.m_hStrConfID));
			f_hStrSentString.Add(string.Format("<ReturnCode>{0}</ReturnCode>", this.m_nReturnCode));
			f_hStrSentString.Add(string.Format("</{0}>", "AckStartConfCall"));
		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			bool result;
			// Null is checked before Connected, so a null socket is never dereferenced.
			if (null != f_hClientSocket && f_hClientSocket.Connected)
			{
				result = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CAckStartConfCall), ref f_hStrMessage);
			}
			else
			{
				// Nothing is sent in this branch. The message gets the last Win32 error code as
				// decimal text, and the result is false.
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				result = false;
			}
			return result;
		}
		public virtual bool isSuccessful()
		{
			bool result;
			// Only zero counts as success; a code of 6 reports failure.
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
			// Null or empty fails, but a space-only ID passes because nothing is trimmed.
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
		/// <summary>
		/// Runs the release step only when disposing is true, which is what the public Dispose
		/// passes.
		/// </summary>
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
			return CXMLUtilities.getMessageString(this, typeof(CAckStartConfCall));
		}
	}
}

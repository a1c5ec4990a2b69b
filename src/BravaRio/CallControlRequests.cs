/*
 * Builds six call-control request messages: call held, conference held, held call resumed, held
 * conference resumed, outgoing call and start conference. Each class is filled through its setters
 * after the parameterless constructor. It can then be rendered as XML text one line at a time,
 * either to a TextWriter by write or into a list of strings by showInUI. It can also be handed to
 * CXMLUtilities to be turned into bytes or sent over a connected socket. The classes share no
 * state; each carries a soft-phone ID, a request ID and one call or conference ID, and the
 * outgoing call adds a caller name.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace BravaRio
{
	/// <summary>
	/// The XmlRoot and XmlElement names here are the same tags that write and showInUI hard-code.
	/// Renaming a tag in one place and not the other makes the attribute-driven form differ from
	/// the hand-written text.
	/// </summary>
	[XmlRoot("ReqConfCallOnHold")]
	public class CReqConfCallOnHold : IXMLMessageInterface, IDisposable
	{
		/// <summary>
		/// Public fields named by XmlElement. With IsNullable=false, XmlSerializer leaves out the
		/// element for a null value instead of writing an xsi:nil element.
		/// </summary>
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("ConfID",IsNullable=false)]
		public string m_hStrConfID = null;
		/// <summary>
		/// Every field starts as an empty string, so each element has a non-null value even if a
		/// setter is never called. isReqIDValid stays false until setRequestID is given a non-empty
		/// ID.
		/// </summary>
		public CReqConfCallOnHold()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrConfID = string.Empty;
		}
		/// <summary>
		/// Setters store the value as given, with no checks. A null puts null back into the field,
		/// and write then renders an empty element because string.Format turns a null argument into
		/// an empty string.
		/// </summary>
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setConfID(string f_hStrConfID)
		{
			m_hStrConfID = f_hStrConfID;
		}
		public virtual void write(TextWriter f_hWriter)
		{
			// The header and each tag go on their own line. Field values are inserted exactly as
			// stored, with no escaping in this class.
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqConfCallOnHold"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqConfCallOnHold"));
		}
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			// A null list is ignored. Otherwise six lines, identical to write's output, are
			// appended after whatever the list already holds. The ref parameter is never
			// reassigned, so the caller keeps the same list.
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqConfCallOnHold"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqConfCallOnHold"));

		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			// A null or unconnected socket stops the send before CXMLUtilities is reached. The
			// message becomes the decimal text of the last Win32 error code recorded by Marshal,
			// and false is returned.
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			// The type is passed as typeof(this class) rather than GetType(), so a derived
			// instance is still handed over as this type. The success flag and the message come
			// straight from sendObject.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqConfCallOnHold),ref f_hStrMessage);
		}
		/// <summary>
		/// No outcome is tracked for a request, so success is reported unconditionally.
		/// </summary>
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			// Null or empty fails; any other string passes, including one made only of spaces.
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Always returns the request category.
		/// </summary>
		public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
		{
			return XmlDefines.XmlMessageCategory.XmlTypeMsgReq;
		}
		public virtual string getRequestID()
		{
			return m_hStrRequestId;
		}
		/// <summary>
		/// A request carries only a ReqID, so there is no response ID to give back.
		/// </summary>
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		/// <summary>
		/// No resources are held, so nothing is released; a derived class can override this to free
		/// its own.
		/// </summary>
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			// Because nothing is released, calling Dispose more than once has no further effect.
			GC.SuppressFinalize(this);
		}

		public virtual byte[] getMessageString()
		{
			// Uses the same fixed-type delegation as send and returns the bytes CXMLUtilities
			// produces for this object.
			return CXMLUtilities.getMessageString(this, typeof(CReqConfCallOnHold));
		}
	}
	/// <summary>
	/// Same members and behaviour as CReqConfCallOnHold, but it names a single call through CallID
	/// instead of ConfID.
	/// </summary>
	[XmlRoot("ReqHeldCallResumed")]
	public class CReqHeldCallResumed : IXMLMessageInterface, IDisposable
	{
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("CallID",IsNullable=false)]
		public string m_hStrCallID = null;
		public CReqHeldCallResumed()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrCallID = string.Empty;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setCallID(string f_hStrCallID)
		{
			m_hStrCallID = f_hStrCallID;
		}
		/// <summary>
		/// With SFID "sp1", ReqID "42" and CallID "7", this writes six lines: the header,
		/// &lt;ReqHeldCallResumed&gt;, &lt;SFID&gt;sp1&lt;/SFID&gt;, &lt;ReqID&gt;42&lt;/ReqID&gt;,
		/// &lt;CallID&gt;7&lt;/CallID&gt; and &lt;/ReqHeldCallResumed&gt;.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqHeldCallResumed"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqHeldCallResumed"));
		}
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqHeldCallResumed"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqHeldCallResumed"));

		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			// Same refusal as the other requests: with no connected socket, the message gets the
			// last Win32 error code as text and nothing is sent.
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqHeldCallResumed),ref f_hStrMessage);
		}
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			// Only a null or empty ReqID is rejected; the other fields are never checked before
			// sending.
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqHeldCallResumed));
		}
	}
	/// <summary>
	/// The conference counterpart of CReqHeldCallResumed: it has the same members, with ConfID in
	/// place of CallID and its own root name.
	/// </summary>
	[XmlRoot("ReqHeldConfCallResumed")]
	public class CReqHeldConfCallResumed : IXMLMessageInterface, IDisposable
	{
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("ConfID",IsNullable=false)]
		public string m_hStrConfID = null;
		public CReqHeldConfCallResumed()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrConfID = string.Empty;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setConfID(string f_hStrConfID)
		{
			m_hStrConfID = f_hStrConfID;
		}
		/// <summary>
		/// Emits the same six-line layout as the other requests; only the root tag and the ConfID
		/// element set this message apart.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqHeldConfCallResumed"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqHeldConfCallResumed"));
		}
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqHeldConfCallResumed"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqHeldConfCallResumed"));

		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			// Passes typeof(CReqHeldConfCallResumed), so the root name from this class's XmlRoot
			// is the one that applies.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqHeldConfCallResumed),ref f_hStrMessage);
		}
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqHeldConfCallResumed));
		}
	}
	/// <summary>
	/// Same layout as CReqHeldCallResumed with SFID, ReqID and CallID; only the root name
	/// ReqCallHeld differs.
	/// </summary>
	[XmlRoot("ReqCallHeld")]
	public class CReqCallHeld : IXMLMessageInterface, IDisposable
	{
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("CallID",IsNullable=false)]
		public string m_hStrCallID = null;
		public CReqCallHeld()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrCallID = string.Empty;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setCallID(string f_hStrCallID)
		{
			m_hStrCallID = f_hStrCallID;
		}
		/// <summary>
		/// A CallID that was never set appears as an empty &lt;CallID&gt;&lt;/CallID&gt; element,
		/// not as a missing one.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqCallHeld"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqCallHeld"));
		}
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqCallHeld"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqCallHeld"));

		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			// The result is whatever sendObject reports; this method adds no retry and no check of
			// its own.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqCallHeld),ref f_hStrMessage);
		}
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqCallHeld));
		}
	}
	/// <summary>
	/// The only request in this document with four elements: it adds CallerName after CallID.
	/// </summary>
	[XmlRoot("ReqOutgoingCall")]
	public class CReqOutgoingCall : IXMLMessageInterface, IDisposable
	{
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("CallID",IsNullable=false)]
		public string m_hStrCallID = null;
		[XmlElement("CallerName",IsNullable=false)]
		public string m_hStrCallerName = null;
		/// <summary>
		/// CallerName also starts empty, so a message built without setCallerName still carries an
		/// empty CallerName element.
		/// </summary>
		public CReqOutgoingCall()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrCallID = string.Empty;
			m_hStrCallerName = string.Empty;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setCallID(string f_hStrCallID)
		{
			m_hStrCallID = f_hStrCallID;
		}
		/// <summary>
		/// Stored as given. write escapes characters that are special in XML; showInUI shows them
		/// as they stand.
		/// </summary>
		public void setCallerName(string f_hStrCallerName)
		{
			m_hStrCallerName = f_hStrCallerName;
		}
		/// <summary>
		/// Writes seven lines: the header, the open tag, four elements and the close tag.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqOutgoingCall"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			// Only CallerName goes through SecurityElement.Escape, which turns <, >, &, quote and
			// apostrophe into entity references. For example, "Tom & Jerry" is written as "Tom
			// &amp; Jerry". A null name escapes to null, and string.Format then writes an empty
			// element.
			f_hWriter.WriteLine(string.Format("<CallerName>{0}</CallerName>",System.Security.SecurityElement.Escape(m_hStrCallerName)));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqOutgoingCall"));
		}
		/// <summary>
		/// Appends seven lines here instead of six. The CallerName line holds the raw name, so for
		/// "Tom &amp; Jerry" the list shows the bare ampersand while write shows &amp;amp;.
		/// </summary>
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqOutgoingCall"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>",m_hStrCallID));
			f_hStrSentString.Add(string.Format("<CallerName>{0}</CallerName>",m_hStrCallerName));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqOutgoingCall"));

		}
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			// Hands the object to CXMLUtilities under this class's type, together with all four
			// fields.
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqOutgoingCall),ref f_hStrMessage);
		}
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqOutgoingCall));
		}
	}
	/// <summary>
	/// Same layout as CReqConfCallOnHold with SFID, ReqID and ConfID; only the root name
	/// ReqStartConfCall differs.
	/// </summary>
	[XmlRoot("ReqStartConfCall")]
	public class CReqStartConfCall : IXMLMessageInterface, IDisposable
	{
		[XmlElement("SFID",IsNullable=false)]
		public string m_hStrSoftPhoneId = null;
		[XmlElement("ReqID",IsNullable=false)]
		public string m_hStrRequestId = null;
		[XmlElement("ConfID",IsNullable=false)]
		public string m_hStrConfID = null;
		public CReqStartConfCall()
		{
			m_hStrRequestId = string.Empty;
			m_hStrSoftPhoneId = string.Empty;
			m_hStrConfID = string.Empty;
		}
		public void setRequestID(string f_hStrRequestID)
		{
			m_hStrRequestId = f_hStrRequestID;
		}
		public void setSoftphoneID(string f_hStrSoftPhoneId)
		{
			m_hStrSoftPhoneId = f_hStrSoftPhoneId;
		}
		public void setConfID(string f_hStrConfID)
		{
			m_hStrConfID = f_hStrConfID;
		}
		/// <summary>
		/// The element order is fixed as SFID, ReqID, ConfID. It matches the order of the
		/// XmlElement fields above and the lines produced by showInUI.
		/// </summary>
		public virtual void write(TextWriter f_hWriter)
		{
			f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hWriter.WriteLine(string.Format("<{0}>", "ReqStartConfCall"));
			f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hWriter.WriteLine(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hWriter.WriteLine(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hWriter.WriteLine(string.Format("</{0}>", "ReqStartConfCall"));
		}
		public virtual void showInUI(ref List<string> f_hStrSentString)
		{
			if (null == f_hStrSentString)
				return;		
			f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			f_hStrSentString.Add(string.Format("<{0}>", "ReqStartConfCall"));
			f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>",m_hStrSoftPhoneId));
			f_hStrSentString.Add(string.Format("<ReqID>{0}</ReqID>",m_hStrRequestId));
			f_hStrSentString.Add(string.Format("<ConfID>{0}</ConfID>",m_hStrConfID));
			f_hStrSentString.Add(string.Format("</{0}>", "ReqStartConfCall"));

		}
		/// <summary>
		/// The connection check runs before anything is serialized, so an unconnected socket costs
		/// no encoding work.
		/// </summary>
		public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			if (null == f_hClientSocket || !f_hClientSocket.Connected)
			{
				f_hStrMessage = Convert.ToString(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).ToUpper();
				return false;
			}
			return CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CReqStartConfCall),ref f_hStrMessage);
		}
		public virtual bool isSuccessful()
		{
			return true;
		}
		public virtual string getSoftphoneID()
		{
			return m_hStrSoftPhoneId;
		}
		public virtual bool isReqIDValid()
		{
			if (string.IsNullOrEmpty(m_hStrRequestId))
			{
				return false;
			}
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
		public virtual string getResponseID()
		{
			return string.Empty;
		}
		protected virtual void Dispose(bool f_bDisposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Returns the bytes built for this class's type; the socket is not involved, so this works
		/// even when send would refuse.
		/// </summary>
		public virtual byte[] getMessageString()
		{
			return CXMLUtilities.getMessageString(this, typeof(CReqStartConfCall));
		}
	}
}

/*
 * Defines two outgoing XML event messages. One reports that the listener closed, with a reason;
 * the other reports an incoming call accepted on offhook, with softphone ID, call ID and headset
 * path. Each message can write hand-formatted XML text to a writer, or add the same lines to a
 * list for display. It can also send itself over a connected socket or produce its bytes, both
 * through CXMLUtilities with the concrete type passed in. Both report the Event category, always
 * succeed, and treat the request ID as valid.
 */
using System;
using System.IO;
using System.Xml;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BravaRio
{   
 [XmlRoot("EvtListenerClosed")]
 public partial class CEvtListenerClosed : IXMLMessageInterface, IDisposable
 {
  /// <summary>
  /// Serialized as the Reason element; the constructor starts it empty so it is a string rather
  /// than null until setReason runs.
  /// </summary>
  [XmlElement("Reason", IsNullable = false)]
  public string m_hStrReason;

  public CEvtListenerClosed()
  {
   m_hStrReason = string.Empty;
  }

  public void setReason(string f_hStrReason)
  {
   m_hStrReason = f_hStrReason;
  }

  #region Serialization

  /// <summary>
  /// Builds the document by hand, declaration first, rather than through the XML serializer; a null
  /// writer is ignored and nothing is written.
  /// </summary>
  public virtual void write(TextWriter f_hWriter)
  {
   if ((null == f_hWriter))
    return;

   f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
   f_hWriter.WriteLine(string.Format("<{0}>", "EvtListenerClosed"));
   f_hWriter.WriteLine(string.Format("<Reason>{0}</Reason>", m_hStrReason));
   f_hWriter.WriteLine(string.Format("</{0}>", "EvtListenerClosed"));
  }

  /// <summary>
  /// Adds the same four lines that write emits, one entry per line, so the displayed text matches
  /// the written form; a null list is ignored.
  /// </summary>
  public virtual void showInUI(ref List<string> f_hStrSentString)
  {
   if ((null == f_hStrSentString))
    return;

   f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
   f_hStrSentString.Add(string.Format("<{0}>", "EvtListenerClosed"));
   f_hStrSentString.Add(string.Format("<Reason>{0}</Reason>", m_hStrReason));
   f_hStrSentString.Add(string.Format("</{0}>", "EvtListenerClosed"));
  }

  #endregion Serialization

  #region Sending and Convery Functions

  /// <summary>
  /// With a null or disconnected socket, returns false without sending and puts the last Win32
  /// error code as a decimal string in f_hStrMessage. Otherwise the result and message come from
  /// CXMLUtilities.sendObject.
  /// </summary>
  public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
  {
   bool boRetVal = false;

   if ((null == f_hClientSocket) || (false == f_hClientSocket.Connected))
   {
    f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
    return boRetVal;
   }

   boRetVal = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CEvtListenerClosed), ref f_hStrMessage);
   return boRetVal;
  }

  /// <summary>
  /// The event carries no outcome or request, so it reports success and a valid request ID.
  /// </summary>
  public virtual bool isSuccessful()
  {
   return true;
  }

  /// <summary>
  /// The event has no softphone, request or response ID, so each getter returns an empty string.
  /// </summary>
  public virtual string getSoftphoneID()
  {
   return string.Empty;
  }

  public virtual bool isReqIDValid()
  {
   return true;
  }

  public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
  {
   return XmlDefines.XmlMessageCategory.Event;
  }

  public virtual string getRequestID()
  {
   return string.Empty;
  }

  public virtual string getResponseID()
  {
   return string.Empty;
  }

  #endregion Sending and Convery Functions

  #region Dispose Pattern

  /// <summary>
  /// Holds no resources, so Dispose(true) calls an empty method and then suppresses finalization.
  /// </summary>
  private void releaseResources() { }

  protected virtual void Dispose(bool boFromDispose)
  {
   if (boFromDispose)
    releaseResources();
  }

  public void Dispose()
  {
   Dispose(true);

   GC.SuppressFinalize(this);
  }

  #endregion Dispose Pattern

  /// <summary>
  /// Bytes come from CXMLUtilities.getMessageString for this type, not from write, so the two forms
  /// may differ in formatting.
  /// </summary>
  public virtual byte[] getMessageString()
  {
   return CXMLUtilities.getMessageString(this, typeof(CEvtListenerClosed));
  }
 }


 [XmlRoot("EvtInCallAcceptedOnOffhook")]
 public partial class CEvtInCallAcceptedOnOffhook : IXMLMessageInterface, IDisposable
 {
  /// <summary>
  /// Serialized as SFID and returned by getSoftphoneID; all three fields start empty in the
  /// constructor and are set by their setters.
  /// </summary>
  [XmlElement("SFID", IsNullable = false)]
  public string m_hStrSoftPhoneId;

  [XmlElement("CallID", IsNullable = false)]
  public string m_hStrCallID;

  [XmlElement("HeadsetPath", IsNullable = false)]
  public string m_hStrHeadsetPath;

  public CEvtInCallAcceptedOnOffhook()
  {
   m_hStrSoftPhoneId = string.Empty;
   m_hStrCallID = string.Empty;
   m_hStrHeadsetPath = string.Empty;
  }

  public void setSoftphoneID(string f_hStrSoftPhoneId)
  {
   m_hStrSoftPhoneId = f_hStrSoftPhoneId;
  }

  public void setCallID(string f_hStrCallID)
  {
   m_hStrCallID = f_hStrCallID;
  }

  public void setHeadsetPath(string f_hStrHeadsetPath)
  {
   m_hStrHeadsetPath = f_hStrHeadsetPath;
  }
  #region Serialization

  /// <summary>
  /// Writes SFID, CallID and HeadsetPath in that order between the declaration and the root tags; a
  /// null writer is ignored.
  /// </summary>
  public virtual void write(TextWriter f_hWriter)
  {
   if ((null == f_hWriter))
    return;

   f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
   f_hWriter.WriteLine(string.Format("<{0}>", "EvtInCallAcceptedOnOffhook"));
   f_hWriter.WriteLine(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
   f_hWriter.WriteLine(string.Format("<CallID>{0}</CallID>", m_hStrCallID));
   f_hWriter.WriteLine(string.Format("<HeadsetPath>{0}</HeadsetPath>", m_hStrHeadsetPath));
   f_hWriter.WriteLine(string.Format("</{0}>", "EvtInCallAcceptedOnOffhook"));
  }

  /// <summary>
  /// Mirrors write line for line, including the order of the fields, so the UI shows the same six
  /// lines that are written.
  /// </summary>
  public virtual void showInUI(ref List<string> f_hStrSentString)
  {
   if ((null == f_hStrSentString))
    return;

   f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
   f_hStrSentString.Add(string.Format("<{0}>", "EvtInCallAcceptedOnOffhook"));
   f_hStrSentString.Add(string.Format("<SFID>{0}</SFID>", m_hStrSoftPhoneId));
   f_hStrSentString.Add(string.Format("<CallID>{0}</CallID>", m_hStrCallID));
   f_hStrSentString.Add(string.Format("<HeadsetPath>{0}</HeadsetPath>", m_hStrHeadsetPath));
   f_hStrSentString.Add(string.Format("</{0}>", "EvtInCallAcceptedOnOffhook"));
  }

  #endregion Serialization

  #region Sending and Receiving Functions

  /// <summary>
  /// Same guard as the listener-closed event: a null or disconnected socket gives false and an
  /// error code string, and anything else goes to sendObject.
  /// </summary>
  public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
  {
   bool boRetVal = false;

   if ((null == f_hClientSocket) || (false == f_hClientSocket.Connected))
   {
    f_hStrMessage = Convert.ToString(Marshal.GetLastWin32Error()).ToUpper();
    return boRetVal;
   }

   boRetVal = CXMLUtilities.sendObject(f_hClientSocket, this, typeof(CEvtInCallAcceptedOnOffhook), ref f_hStrMessage);
   return boRetVal;
  }

  public virtual bool isSuccessful()
  {
   return true;
  }

  /// <summary>
  /// Unlike the listener-closed event, this one returns its stored SFID, which is empty until
  /// setSoftphoneID is called.
  /// </summary>
  public virtual string getSoftphoneID()
  {
   return m_hStrSoftPhoneId;
  }

  public virtual bool isReqIDValid()
  {
   return true;
  }

  public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
  {
   return XmlDefines.XmlMessageCategory.Event;
  }

  public virtual string getRequestID()
  {
   return string.Empty;
  }

  public virtual string getResponseID()
  {
   return string.Empty;
  }


  #endregion Sending and Receiving Functions

  #region Dispose Pattern

  private void releaseResources() { }

  protected virtual void Dispose(bool boFromDispose)
  {
   if (boFromDispose)
    releaseResources();
  }

  public void Dispose()
  {
   Dispose(true);

   GC.SuppressFinalize(this);
  }

  #endregion Dispose Pattern

  public virtual byte[] getMessageString()
  {
   return CXMLUtilities.getMessageString(this, typeof(CEvtInCallAcceptedOnOffhook));
  }
 }



}

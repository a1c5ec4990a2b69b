/*
 * Declares the callback and message contracts used by the XML messaging layer. Listeners get HSU
 * events, deserialized message bundles, and TCP port and client socket changes. Every XML message
 * exposes its text form, its UI lines, its outcome, its softphone and request or response IDs, its
 * category and its raw bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;

public interface IVSFEventListener
{
 void handleEventsFromHSU(AlviVioHSUDefs.HSUEvents f_eHSEvent, int f_nSFID, int f_nCallID, bool f_boConfCall);
}
public interface IXMLMessageEventListener
{
 void xmlMsgDeserialized(ref RalleVex.CParsedMessageBundle f_hMsgBundle);
}
/// <summary>
/// Each message type implements this so the sending, display and dispatch code can handle any
/// message through one shape.
/// </summary>
public interface IXMLMessageInterface
{
 void write(TextWriter f_hWriter);
 void showInUI(ref List<string> f_hStrSentString);
 bool isSuccessful();
 string getSoftphoneID();
 bool isReqIDValid();
 XmlDefines.XmlMessageCategory getXmlMessageCategory();
 string getRequestID();
 string getResponseID();
 byte[] getMessageString();
}
public interface IXMLServerEventListener
{ 
 void informTCPPortOpened();
 void informTCPPortModified(int f_nPortNo);
 void clientSocketConnected(Socket f_hClientSocket);
 void xmlMsgDeserialized(ref RalleVex.CParsedMessageBundle f_hMsgBundle);
 void socketConnecnTerminated(Socket f_hClientSocket);
}

/*
 * Defines six messages that travel over a socket as XML: two acknowledgements that carry a numeric
 * return code, and four events about held calls and headsets. Each type is set up for
 * XmlSerializer through its root attribute and the XmlElement attributes on its public fields. For
 * sending, or for building a byte array, each type passes itself and its own Type to
 * CXMLUtilities. The setters fill those public fields, and write and showInUI then build the
 * element lines by hand, either onto a TextWriter or as one list entry per line for display. The
 * other interface methods answer category, success and request-id queries from the same fields or
 * with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.IO;
using System.Data.SqlTypes;


namespace BravaRio
{
    /// <summary>
    /// Acknowledgement for an active-device change. It carries the request id, softphone id,
    /// headset path and status, and a return code. The root name here and the literal root tag used
    /// in write and showInUI must stay the same, or the serialized and hand-built outputs will
    /// disagree.
    /// </summary>
    [XmlRootAttribute("AckActiveDeviceChanged")]
    public class CAckActiveDeviceChanged : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Every string starts empty rather than null, so write and showInUI emit an empty element
        /// for each field. XmlSerializer also writes each element, because it leaves out null
        /// fields marked IsNullable = false. ReturnCode starts at 0, so a fresh instance reports
        /// success until setReturnCode stores another value.
        /// </summary>
        public CAckActiveDeviceChanged()
        {
            m_hStrRequestId = string.Empty;
            m_hStrSoftPhoneId = string.Empty;
            m_hStrHSPath = string.Empty;
            m_hStrHSStatus = string.Empty;
            m_nReturnCode = 0;
        }

#region IDisposable Members

        /// <summary>
        /// Holds nothing to release. A derived class can override this to free its own resources;
        /// disposing is true when reached through Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Runs the disposing path first, then tells the garbage collector not to finalize this
        /// instance.
        /// </summary>
        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

        
        /// <summary>
        /// Stores the id as given, null included; a null or empty id later makes isReqIDValid
        /// return false.
        /// </summary>
        public void setRequestID(string f_hStrRequestID)
        {
            m_hStrRequestId = f_hStrRequestID;
        }

        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        public void setHSStatus(string f_hStrHSStatus)
        {
            m_hStrHSStatus = f_hStrHSStatus;
        }

        public void setHSPath(string f_hStrHSPath)
        {            
            m_hStrHSPath = f_hStrHSPath;
        }

        /// <summary>
        /// Writes the XML declaration, then one element per line in the order SFID, ReqID,
        /// HeadsetPath, HSSTATUS, ReturnCode, then the closing root tag. string.Format turns a null
        /// field into an empty element. ReturnCode 3, for example, becomes
        /// &lt;ReturnCode&gt;3&lt;/ReturnCode&gt;.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f_hWriter.WriteLine(string.Format("<{0}>", "AckActiveDeviceChanged"));

            // soft phone id
            f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));
                            
            // Request ID
            f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", 
                "ReqID", m_hStrRequestId, "ReqID"));

            // Headset Path
            f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHSPath));

            // Headset Status
            f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HSSTATUS", m_hStrHSStatus));

            //Result Code
            f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "ReturnCode", m_nReturnCode));

            // rot element
            f_hWriter.WriteLine(string.Format("</{0}>", "AckActiveDeviceChanged"));
        }

        /// <summary>
        /// Appends the same lines that write produces, one entry per line, after whatever the list
        /// already holds. For a null list it returns at once and the reference stays null.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "AckActiveDeviceChanged"));


                // soft phone id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "SFID",
                    m_hStrSoftPhoneId, "SFID"));

                // Request ID
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>",
                    "ReqID", m_hStrRequestId, "ReqID"));

                // Headset Path
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHSPath));

                // Headset Status
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "HSSTATUS", m_hStrHSStatus));

                //Result Code
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "ReturnCode", m_nReturnCode));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "AckActiveDeviceChanged"));

            }
        }

        /// <summary>
        /// When the socket is null or not connected, returns false without sending and puts the
        /// last Win32 error code, as text, into the message. Otherwise both the result and the
        /// message come from CXMLUtilities.sendObject, which receives this object with a type fixed
        /// to this class, even for a derived instance.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CAckActiveDeviceChanged), ref f_hStrMessage);
                
                return bRet;
            }
        }

        /// <summary>
        /// Success only when ReturnCode is zero.
        /// </summary>
        public virtual bool isSuccessful()
        {
            // A negative code such as -1 counts as failure just as 1 does.
            return (0 == m_nReturnCode);
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// Only null or "" is invalid. A whitespace id such as " " passes, because IsNullOrEmpty
        /// does not trim.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            bool bReturn = true;
            if (String.IsNullOrEmpty(m_hStrRequestId))
            {
                bReturn = false;
                return bReturn;
            } 
            return bReturn;
        }

        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            // Always classed as an acknowledgement, whatever its ReturnCode.
            return XmlDefines.XmlMessageCategory.XmlTypeMsgAck;
        }

        public virtual string getRequestID()
        {
            return m_hStrRequestId;
        }

        /// <summary>
        /// Acknowledgements here carry no response id, so an empty string is returned.
        /// </summary>
        public virtual string getResponseID()
        {
            return string.Empty;
        }
        
        /// <summary>
        /// IsNullable = false makes XmlSerializer leave this element out when the field is null,
        /// instead of writing a nil marker.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHSPath;

        [XmlElement("HSSTATUS", IsNullable = false)]
        public string m_hStrHSStatus;

        /// <summary>
        /// An int can never be null, so ReturnCode is always serialized, even when it is 0.
        /// </summary>
        [XmlElement("ReturnCode")]
        public int m_nReturnCode;


        /// <summary>
        /// The bytes come from CXMLUtilities, given this instance and its class type. Their layout
        /// is decided there, not by write.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckActiveDeviceChanged));
        }
    }

    /// <summary>
    /// Acknowledgement for a terminate-connection request. It has the same shape as the
    /// active-device acknowledgement but carries no headset path or status.
    /// </summary>
    [XmlRootAttribute("AckTerminateConnection")]
    public class CAckTerminateConnection : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Both ids start empty and ReturnCode at 0, so a new instance reports success yet fails
        /// isReqIDValid until setRequestID is called.
        /// </summary>
        public CAckTerminateConnection()
        {
            m_hStrSoftPhoneId = string.Empty;
            m_hStrRequestId = string.Empty;
            m_nReturnCode = 0;
        }

#region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

        
        public void setRequestID(string f_hStrRequestID)
        {
            m_hStrRequestId = f_hStrRequestID;
        }

        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setReturnCode(int f_nReturnCode)
        {
            m_nReturnCode = f_nReturnCode;
        }

        /// <summary>
        /// Does nothing for a null writer. Otherwise writes SFID, ReqID and ReturnCode, in that
        /// order, inside the AckTerminateConnection root.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            else
            {
                f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hWriter.WriteLine(string.Format("<{0}>", "AckTerminateConnection"));

                // soft phone id
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));
                                
                // Request ID
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", 
                    "ReqID", m_hStrRequestId, "ReqID"));

                //Result Code
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "ReturnCode", m_nReturnCode));

                // rot element
                f_hWriter.WriteLine(string.Format("</{0}>", "AckTerminateConnection"));
            }
        }

        /// <summary>
        /// Builds the same lines as write into the list, appending after any existing entries. A
        /// null list is left untouched.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "AckTerminateConnection"));

                // soft phone id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));
                                
                // Request ID
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", 
                    "ReqID", m_hStrRequestId, "ReqID"));

                //Result Code
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "ReturnCode", m_nReturnCode));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "AckTerminateConnection"));
            }
        }

        /// <summary>
        /// A null or disconnected socket gives false plus the last Win32 error code as text.
        /// Otherwise the result of CXMLUtilities.sendObject is returned.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CAckTerminateConnection), ref f_hStrMessage);
            
                return bRet;
            }
        }

        /// <summary>
        /// Gives the same result as comparing with zero. A code of 0 sets true; a code of 2 takes
        /// the else branch and returns false straight away.
        /// </summary>
        public virtual bool isSuccessful()
        {
            bool bReturn = false;
            if (0 == m_nReturnCode)
            {
                bReturn = true;
            }
            else
            {
                return bReturn;
            }
            return bReturn;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }
        
        /// <summary>
        /// False for null or an empty id. Any other string, whitespace included, is accepted.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            bool bReturn = true;
            if (String.IsNullOrEmpty(m_hStrRequestId))
            {
                bReturn = false;
                return bReturn;
            } 
            return bReturn;
        }

        /// <summary>
        /// Reports the acknowledgement category even when ReturnCode signals failure.
        /// </summary>
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.XmlTypeMsgAck;
        }

        public virtual string getRequestID()
        {
            return m_hStrRequestId;
        }

        public virtual string getResponseID()
        {
            return string.Empty;
        }

        /// <summary>
        /// Serialized as ReqID and left out of XmlSerializer output when null.
        /// </summary>
        [XmlElement("ReqID", IsNullable = false)]
        public string m_hStrRequestId;

        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("ReturnCode")]
        public int m_nReturnCode;


        /// <summary>
        /// Delegates to CXMLUtilities with this instance and the fixed class type.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CAckTerminateConnection));
        }
    }

    /// <summary>
    /// Event announcing that a call was put on hold, identified by softphone id, call id and
    /// headset path. As an event it has no request or response id and always reports success.
    /// </summary>
    [XmlRootAttribute("EvtCallOnHold")]
    public class CEvtCallOnHold : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// All three strings start empty, so every element is present in output until a setter
        /// stores null.
        /// </summary>
        public CEvtCallOnHold()
        {
            m_hStrSoftPhoneId = string.Empty;
            m_hStrCallID = string.Empty;
            m_hStrHeadsetPath = string.Empty;
        }

#region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

        
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setCallID(string f_hStrCallID)
        {
            m_hStrCallID = f_hStrCallID;
        }

        /// <summary>
        /// Ignores null, so the path keeps its previous value, which is empty after construction.
        /// For example, setHeadsetPath("A") followed by setHeadsetPath(null) leaves "A".
        /// setSoftphoneID and setCallID, by contrast, store null as given.
        /// </summary>
        public void setHeadsetPath(string f_hStrHeadsetPath)
        {
            if (null != f_hStrHeadsetPath)
            {
                m_hStrHeadsetPath = f_hStrHeadsetPath;
            }
        }

        public string getHeadsetPath()
        {
            return m_hStrHeadsetPath;
        }

        /// <summary>
        /// Skips a null writer. Otherwise writes SFID, CallID and HeadsetPath between the
        /// EvtCallOnHold tags.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            else
            {
                f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hWriter.WriteLine(string.Format("<{0}>", "EvtCallOnHold"));

                // soft phone id
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));

                //call id
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "CallID", m_hStrCallID));

                // Headset Path
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hWriter.WriteLine(string.Format("</{0}>", "EvtCallOnHold"));
            }
        }

        /// <summary>
        /// Appends the same lines as write to the list. A null list adds nothing.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "EvtCallOnHold"));

                // soft phone id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));

                //call id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "CallID", m_hStrCallID));

                // Headset Path
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "EvtCallOnHold"));
            }
        }

        /// <summary>
        /// Fails with the last Win32 error code as text when the socket is missing or disconnected.
        /// Otherwise it returns what CXMLUtilities.sendObject reports.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CEvtCallOnHold), ref f_hStrMessage);
            
                return bRet;
            }
        }

        /// <summary>
        /// Events carry no return code, so success is fixed at true.
        /// </summary>
        public virtual bool isSuccessful()
        {
            return true;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// An event holds no request id, so the check has nothing to test and passes.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            return true;
        }

        /// <summary>
        /// Classed as an event, not an acknowledgement, whatever the field values.
        /// </summary>
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.Event;
        }

        /// <summary>
        /// Empty because an event answers no request.
        /// </summary>
        public virtual string getRequestID()
        {
            return string.Empty;
        }

        public virtual string getResponseID()
        {
            return string.Empty;
        }

        /// <summary>
        /// Each of these three fields is left out by XmlSerializer when null, because IsNullable is
        /// false.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;

        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;


        /// <summary>
        /// Byte form produced by CXMLUtilities from this instance and its class type.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtCallOnHold));
        }
    }

    /// <summary>
    /// Event reporting a headset connection by name, type and path. It has no softphone id field,
    /// so getSoftphoneID returns an empty string.
    /// </summary>
    [XmlRootAttribute("EvtHeadsetConnected")]
    public class CEvtHeadsetConnected : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Name and model start empty, but the path is left null. Until setHeadsetPath runs, write
        /// emits an empty HeadsetPath element, while XmlSerializer omits that element entirely.
        /// </summary>
        public CEvtHeadsetConnected()
        {
            m_hStrHeadsetName = string.Empty;
            m_hStrHeadsetModel = string.Empty;
        }

#region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion
        
        public void setHeadsetName(string f_hStrHeadsetName)
        {
            m_hStrHeadsetName = f_hStrHeadsetName;
        }

        public void setHeadsetModel(string f_hStrHSModel)
        {
            m_hStrHeadsetModel = f_hStrHSModel;
        }
        
        /// <summary>
        /// Stores null as given, unlike the null-ignoring path setters on the call events.
        /// </summary>
        public void setHeadsetPath(string f_hStrHSPath)
        {
            m_hStrHeadsetPath = f_hStrHSPath;
        }
        
        /// <summary>
        /// The model field goes out under the tag HeadsetType, matching its XmlElement name, so
        /// both output routes use the same tag.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            else
            {
                f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hWriter.WriteLine(string.Format("<{0}>", "EvtHeadsetConnected"));

                // Headset Name
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetName", m_hStrHeadsetName));
                                
                // Headset Model
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>",
                    "HeadsetType", m_hStrHeadsetModel));

                // Headset Path
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hWriter.WriteLine(string.Format("</{0}>", "EvtHeadsetConnected"));
            }
        }

        /// <summary>
        /// Lists only HeadsetName and HeadsetType between the root tags. Unlike write, no
        /// HeadsetPath line is added.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "EvtHeadsetConnected"));

                // Headset Name
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "HeadsetName",
                    m_hStrHeadsetName, "HeadsetName"));

                // Headset Model
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", 
                    "HeadsetType", m_hStrHeadsetModel, "HeadsetType"));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "EvtHeadsetConnected"));
            }
        }

        /// <summary>
        /// Returns false and the last Win32 error code as text for a null or disconnected socket.
        /// Otherwise it returns the outcome of CXMLUtilities.sendObject.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CEvtHeadsetConnected), ref f_hStrMessage);
                
                return bRet;
            }
        }

        /// <summary>
        /// Success is fixed at true because the event has no return code.
        /// </summary>
        public virtual bool isSuccessful()
        {
            return true;
        }

        /// <summary>
        /// This event has no softphone id field, so the result is always empty.
        /// </summary>
        public virtual string getSoftphoneID()
        {
            return string.Empty;
        }

        /// <summary>
        /// The request-id check always passes, since there is no request id to check.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            return true;
        }

        /// <summary>
        /// Reported as an event category.
        /// </summary>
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

        [XmlElement("HeadsetName", IsNullable = false)]
        public string m_hStrHeadsetName;

        /// <summary>
        /// Field named for the model but serialized as HeadsetType; a reader must look for that
        /// tag.
        /// </summary>
        [XmlElement("HeadsetType", IsNullable = false)]
        public string m_hStrHeadsetModel;

        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;


        /// <summary>
        /// Delegates byte building to CXMLUtilities with this class's type.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtHeadsetConnected));
        }
    }

    /// <summary>
    /// Counterpart of the connection event for a headset disconnect, with the same fields, tags and
    /// output layout.
    /// </summary>
    [XmlRootAttribute("EvtHeadsetDisconnected")]
    public class CEvtHeadsetDisconnected : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// As with the connection event, the path stays null after construction, while name and
        /// model start empty.
        /// </summary>
        public CEvtHeadsetDisconnected()
        {
            m_hStrHeadsetName = string.Empty;
            m_hStrHeadsetModel = string.Empty;
        }

#region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion
        
        public void setHeadsetName(string f_hStrHeadsetName)
        {
            m_hStrHeadsetName = f_hStrHeadsetName;
        }

        public void setHeadsetModel(string f_hStrHSModel)
        {
            m_hStrHeadsetModel = f_hStrHSModel;
        }

        /// <summary>
        /// Accepts null, which makes write emit an empty HeadsetPath element and XmlSerializer omit
        /// it.
        /// </summary>
        public void setHeadsetPath(string f_hStrHSPath)
        {
            m_hStrHeadsetPath = f_hStrHSPath;
        }
    
        /// <summary>
        /// Skips a null writer. Otherwise writes name, HeadsetType and path between the
        /// EvtHeadsetDisconnected tags.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            else
            {
                f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hWriter.WriteLine(string.Format("<{0}>", "EvtHeadsetDisconnected"));

                // Headset Name
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetName", m_hStrHeadsetName));

                // Headset Model
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>",
                    "HeadsetType", m_hStrHeadsetModel));

                // Headset Path
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hWriter.WriteLine(string.Format("</{0}>", "EvtHeadsetDisconnected"));
            }
        }

        /// <summary>
        /// Adds only the name and HeadsetType lines inside the root tags; the path is not listed.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "EvtHeadsetDisconnected"));

                // Headset Name
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "HeadsetName",
                    m_hStrHeadsetName, "HeadsetName"));

                // Headset Model
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", 
                    "HeadsetType", m_hStrHeadsetModel, "HeadsetType"));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "EvtHeadsetDisconnected"));
            }
        }

        /// <summary>
        /// A missing or disconnected socket yields false with the last Win32 error code as text.
        /// Otherwise the sendObject result is returned.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CEvtHeadsetDisconnected), ref f_hStrMessage);
                
                return bRet;
            }
        }

        /// <summary>
        /// Fixed at true; the event holds no return code.
        /// </summary>
        public virtual bool isSuccessful()
        {
            return true;
        }

        /// <summary>
        /// No softphone id field exists here, so an empty string is returned.
        /// </summary>
        public virtual string getSoftphoneID()
        {
            return string.Empty;
        }

        public virtual bool isReqIDValid()
        {
            return true;
        }

        /// <summary>
        /// Classed as an event.
        /// </summary>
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

        [XmlElement("HeadsetName", IsNullable = false)]
        public string m_hStrHeadsetName;

        [XmlElement("HeadsetType", IsNullable = false)]
        public string m_hStrHeadsetModel;

        /// <summary>
        /// Starts null and remains so unless setHeadsetPath is called.
        /// </summary>
        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;

        /// <summary>
        /// Serialized bytes come from CXMLUtilities for this class's type.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtHeadsetDisconnected));
        }
    }

    /// <summary>
    /// Event for a held call being resumed. It has the same three fields, tags and setter rules as
    /// the on-hold event, under its own root name.
    /// </summary>
    [XmlRootAttribute("EvtHeldCallResumed")]
    public class CEvtHeldCallResumed : IXMLMessageInterface, IDisposable
    {
        /// <summary>
        /// Starts every field empty so all three elements appear in output.
        /// </summary>
        public CEvtHeldCallResumed()
        {
            m_hStrSoftPhoneId = string.Empty;
            m_hStrCallID = string.Empty;
            m_hStrHeadsetPath = string.Empty;
        }

#region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion

        
        public void setSoftphoneID(string f_hStrSoftPhoneId)
        {
            m_hStrSoftPhoneId = f_hStrSoftPhoneId;
        }

        public void setCallID(string f_hStrCallID)
        {
            m_hStrCallID = f_hStrCallID;
        }

        /// <summary>
        /// Drops null input, so the stored path stays non-null through this setter, either empty or
        /// the last value set.
        /// </summary>
        public void setHeadsetPath(string f_hStrHeadsetPath)
        {
            if (null != f_hStrHeadsetPath)
            {
                m_hStrHeadsetPath = f_hStrHeadsetPath;
            }
        }

        public string getHeadsetPath()
        {
            return m_hStrHeadsetPath;
        }

        /// <summary>
        /// Does nothing for a null writer. Otherwise emits SFID, CallID and HeadsetPath inside the
        /// EvtHeldCallResumed root.
        /// </summary>
        public virtual void write(TextWriter f_hWriter)
        {
            if(null == f_hWriter)
            {
                return;
            }
            else
            {
                f_hWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hWriter.WriteLine(string.Format("<{0}>", "EvtHeldCallResumed"));

                // soft phone id
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));

                //call id
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "CallID", m_hStrCallID));

                // Headset Path
                f_hWriter.WriteLine(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hWriter.WriteLine(string.Format("</{0}>", "EvtHeldCallResumed"));
            }
        }

        /// <summary>
        /// Appends the lines write would produce, after existing entries. A null list is left as it
        /// is.
        /// </summary>
        public virtual void showInUI(ref List<string> f_hStrSentString)
        {
            if(null == f_hStrSentString)
            {
                return;
            }
            else
            {
                f_hStrSentString.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                f_hStrSentString.Add(string.Format("<{0}>", "EvtHeldCallResumed"));

                // soft phone id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{2}>", "SFID", m_hStrSoftPhoneId, "SFID"));

                //call id
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "CallID", m_hStrCallID));

                // Headset Path
                f_hStrSentString.Add(string.Format("<{0}>{1}</{0}>", "HeadsetPath", m_hStrHeadsetPath));

                // rot element
                f_hStrSentString.Add(string.Format("</{0}>", "EvtHeldCallResumed"));
            }
        }

        /// <summary>
        /// When the socket is null or not connected, returns false with the last Win32 error code
        /// as text. Otherwise it hands this object and its class type to CXMLUtilities.sendObject.
        /// </summary>
        public virtual bool send(Socket f_hClientSocket, ref string f_hStrMessage)
        {
            bool bRet = false;
            if (null == f_hClientSocket || false == f_hClientSocket.Connected )
            {
                f_hStrMessage = Marshal.GetLastWin32Error().ToString().ToUpper();
                return bRet;
            }
            else
            {
                bRet = CXMLUtilities.sendObject(f_hClientSocket, this, 
                    typeof(CEvtHeldCallResumed), ref f_hStrMessage);
            
                return bRet;
            }
        }

        /// <summary>
        /// Always true because the event carries no return code.
        /// </summary>
        public virtual bool isSuccessful()
        {
           return true;
        }

        public virtual string getSoftphoneID()
        {
            return m_hStrSoftPhoneId;
        }

        /// <summary>
        /// Passes unconditionally; the event has no request id.
        /// </summary>
        public virtual bool isReqIDValid()
        {
            return true;
        }

        /// <summary>
        /// Event category, so callers do not read it as a reply to a request.
        /// </summary>
        public virtual XmlDefines.XmlMessageCategory getXmlMessageCategory()
        {
            return XmlDefines.XmlMessageCategory.Event;
        }

        /// <summary>
        /// Empty because no request is answered by this event.
        /// </summary>
        public virtual string getRequestID()
        {
            return string.Empty;
        }

        public virtual string getResponseID()
        {
            return string.Empty;
        }

        /// <summary>
        /// Each element is dropped from XmlSerializer output if its field holds null.
        /// </summary>
        [XmlElement("SFID", IsNullable = false)]
        public string m_hStrSoftPhoneId;

        [XmlElement("CallID", IsNullable = false)]
        public string m_hStrCallID;

        [XmlElement("HeadsetPath", IsNullable = false)]
        public string m_hStrHeadsetPath;


        /// <summary>
        /// Delegates to CXMLUtilities with this instance and the fixed type.
        /// </summary>
        public virtual byte[] getMessageString()
        {
            return CXMLUtilities.getMessageString(this, typeof(CEvtHeldCallResumed));
        }
    }
}

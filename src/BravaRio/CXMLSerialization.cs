using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BravaRio
{
    static public partial class CXMLUtilities
    {
        //!
        //! Serializes the specified object into a XML formatted memory stream.
        //!
        //! \param   f_hObjectToSend   [in] The item to serialize.
        //! \param   f_hObjectType     [in] The type of the item above; its XmlRoot names the root.
        //!
        //! \return  The stream holding the UTF-8 XML without a byte order mark, null on error.
        //!
        static public MemoryStream serializeObject(Object f_hObjectToSend, System.Type f_hObjectType)
        {
            MemoryStream l_hMemoryObj = new MemoryStream();
            XmlWriterSettings l_hSettings = new XmlWriterSettings();
            l_hSettings.Encoding = new UTF8Encoding(false);
            try
            {
                using (XmlWriter l_hWriter = XmlWriter.Create(l_hMemoryObj, l_hSettings))
                {
                    new XmlSerializer(f_hObjectType).Serialize(l_hWriter, f_hObjectToSend);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return l_hMemoryObj;
        }

        //!
        //! Deserializes a message whose root element has the expected name.
        //!
        //! \param   f_hMemoryStreamObj  [in] The serialized message.
        //! \param   f_hStrRootName      [in] The root element name the message must have.
        //! \param   f_hObjectBuilt      [out] The deserialized message, default on failure.
        //!
        //! \return  true if the message was of that root and was deserialized, false otherwise.
        //!
        static public bool deserializeObject<T>(MemoryStream f_hMemoryStreamObj, string f_hStrRootName, out T f_hObjectBuilt)
        {
            f_hObjectBuilt = default(T);
            if (null == f_hMemoryStreamObj)
            {
                return false;
            }
            try
            {
                f_hMemoryStreamObj.Position = 0;
                using (XmlReader l_hReader = XmlReader.Create(f_hMemoryStreamObj))
                {
                    l_hReader.MoveToContent();
                    if (l_hReader.LocalName != f_hStrRootName)
                    {
                        return false;
                    }
                    f_hObjectBuilt = (T)new XmlSerializer(typeof(T)).Deserialize(l_hReader);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //!
        //! The bytes a message puts on the socket: its XML followed by one NUL byte.
        //!
        static public byte[] getMessageString(Object f_hMessage, System.Type f_hObjectType)
        {
            MemoryStream l_hMemoryObj = serializeObject(f_hMessage, f_hObjectType);
            if (null == l_hMemoryObj)
            {
                return null;
            }
            byte[] l_arByte = new byte[l_hMemoryObj.Length + 1];
            Array.Copy(l_hMemoryObj.ToArray(), l_arByte, l_hMemoryObj.Length);
            return l_arByte;
        }
    }
}

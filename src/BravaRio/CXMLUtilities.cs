using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml.Serialization;

namespace BravaRio
{
    static public partial class CXMLUtilities
    {
        //!
        //! Sends the specified formatted stream object into a XML formatted memory stream.
        //!
        //! \param   f_hSocket         [in] The socket for sending the stream object.
        //! \param   f_hMemoryObj      [in] The stream object to send.
        //! \param   f_hStrMessage     [out] The error messages.
        //!
        //! \return  true, if the stream is sent sucessfully, false otherwise.
        //!
        static public bool sendObject(
                            Socket f_hSocket,
                            MemoryStream f_hMemoryObj,
                            ref String f_hStrMessage)
        {
            //Inialize the data.
            int l_nIndex;
            // The buffer is one byte longer than the stream. The extra byte stays zero and is sent
            // after the XML, so a 100-byte stream puts 101 bytes on the socket.
            byte[] l_arByte = null;
            // Each check below returns false with a reason in f_hStrMessage, and nothing is sent.
            if (null == f_hMemoryObj)
            {
                f_hStrMessage = "Ending as Memory Stream is invalid.";
                return false;
            }
            // An empty stream would send only the single zero byte, so it is rejected here.
            if (0 >= f_hMemoryObj.Length)
            {
                f_hStrMessage = "Ending as Memory Stream is empty.";
                return false;
            }
            if (null == f_hSocket)
            {
                f_hStrMessage = "Ending as Port is invalid.";
                return false;
            }
            // Connected reflects the state at the last socket operation, so a send can still throw
            // after this check passes.
            if (!f_hSocket.Connected)
            {
                f_hStrMessage = "Ending as Port is not connected.";
                return false;
            }
            //Send the memory stream to the port, reading it as a XML encoded format.
            bool l_returnValue = true;
            try
            {
                // Rewinds the stream so it is read from the start even if the caller left it
                // positioned at the end after writing.
                f_hMemoryObj.Position = 0;
                // Convert.ToInt16 throws OverflowException once Length + 1 exceeds 32767. The
                // catch below turns that into an "Error:" message and false.
                l_arByte = new byte[Convert.ToInt16(f_hMemoryObj.Length + 1)];
                for (l_nIndex = 0; l_nIndex < f_hMemoryObj.Length; ++l_nIndex)
                {
                    l_arByte[l_nIndex] = (byte)f_hMemoryObj.ReadByte();
                }
                if (null != f_hSocket)
                {
                    // The whole array is passed, including the trailing zero byte.
                    f_hSocket.Send(l_arByte);
                }
                // The reported count is the stream length, not the array length. For a 100-byte
                // stream it reports 100 while 101 bytes go out.
                f_hStrMessage = String.Format("Bytes sent: {0}", l_nIndex);
            }
            catch (Exception l_hException)
            {
                f_hStrMessage = String.Format("Error: {0}", l_hException.Message);
                l_returnValue = false;
            }
            return l_returnValue;
        }

        //!
        //! Serializes the specified object into a XML formatted memory stream and sends it.
        //!
        //! \param   f_hSocket         [in] The socket for sending the stream object.
        //! \param   f_hObjectToSend   [in] The item to serialize and transmit.
        //! \param   f_hObjectType     [in] The type of the item above.
        //! \param   f_hStrMessage     [out] The error messages.
        //!
        //! \return  true, if the stream is sent sucessfully, false otherwise.
        //!
        static public bool sendObject(
                            Socket f_hSocket,
                            Object f_hObjectToSend,
                            System.Type f_hObjectType,
                            ref String f_hStrMessage)
        {
            // Same flow as the stream overload, except the object is serialized first and four
            // trailing bytes are added instead of one.
            MemoryStream l_hMemoryObj = null;
            int l_nIndex;
            byte[] l_arByte = null;
            // A null result or an empty stream from serialization is reported below and nothing is
            // sent.
            l_hMemoryObj = serializeObject(f_hObjectToSend, f_hObjectType);
            if (null == l_hMemoryObj)
            {
                f_hStrMessage = "Ending as Memory Stream is invalid.";
                return false;
            }
            if (0 >= l_hMemoryObj.Length)
            {
                f_hStrMessage = "Ending as Memory Stream is empty.";
                return false;
            }
            if (null == f_hSocket)
            {
                f_hStrMessage = "Ending as Port is invalid.";
                return false;
            }
            if (!f_hSocket.Connected)
            {
                f_hStrMessage = "Ending as Port is not connected.";
                return false;
            }
            //Send the memory stream to the port, reading it as a XML encoded format.
            bool l_returnValue = true;
            try
            {
                l_hMemoryObj.Position = 0;
                // Four extra zero bytes follow the XML, so 100 serialized bytes become a 104-byte
                // send. Convert.ToInt16 throws OverflowException once Length + 4 exceeds 32767,
                // which the catch reports as an error.
                l_arByte = new byte[Convert.ToInt16(l_hMemoryObj.Length + 4)];
                for (l_nIndex = 0; l_nIndex < l_hMemoryObj.Length; ++l_nIndex)
                {
                    l_arByte[l_nIndex] = (byte)l_hMemoryObj.ReadByte();
                }
                if (null != f_hSocket)
                {
                    f_hSocket.Send(l_arByte);
                }
                // The count covers only the serialized bytes, not the four trailing zeros.
                f_hStrMessage = String.Format("Bytes sent: {0}", l_nIndex);
            }
            catch (Exception l_hException)
            {
                f_hStrMessage = String.Format("Error: {0}", l_hException.Message);
                l_returnValue = false;
            }
            return l_returnValue;
        }

        //!
        //! This method processes the message data before deserialization. 
        //!
        //! \param   f_hStrMessage   [in] The message received.
        //!
        //! \return  An object of type MemoryStream is returned.
        //!
        static public MemoryStream prepareForDeserialization(string f_hStrMessage)
        {
            MemoryStream l_hMemoryStreamObj = null;
            byte[] l_arByte = null;
            UTF8Encoding l_hEncoding = null;

            // The bytes are UTF-8, as the messages declare, so non-ASCII text survives into the
            // deserialized object. A null message makes GetBytes throw ArgumentNullException.
            l_hEncoding = new UTF8Encoding();

            l_arByte = l_hEncoding.GetBytes(f_hStrMessage);

            //copy the data to the stream as the XMLSerializer deserialize reads a stream.
            l_hMemoryStreamObj = new MemoryStream(l_arByte);
            // The stream wraps the byte array directly and starts at position 0, ready to be read
            // by the deserializer.
            return l_hMemoryStreamObj;
        }
    }
}

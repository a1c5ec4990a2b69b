/*
 * Runs the core's XML classes in this process, without starting it. Request text goes through
 * prepareForDeserialization and deserializeObject into the class named by its root, and an
 * acknowledgement is serialized with getMessageString and read back with prepare.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using BravaRio;
using XmlDefines;
using Xunit;

namespace AlviVio.Tests
{
    /// <summary>
    /// The XML message layer through its own code: what a softphone sends deserializes into the
    /// class with that root, and what the core sends is one XML document ended by NUL.
    /// </summary>
    public class MessageLayerTests
    {
        [Fact]
        public void Requests_DeserializeWithTheirFieldsAndCallRequestsAreCategoryZero()
        {
            CReqCallHeld held;
            // deserializeObject reports success as a bool and hands the object out through its out
            // parameter.
            Assert.True(CXMLUtilities.deserializeObject(CXMLUtilities.prepareForDeserialization(
                "<ReqCallHeld><SFID>3</SFID><ReqID>9</ReqID><CallID>12</CallID></ReqCallHeld>"), "ReqCallHeld", out held));
            Assert.Equal("3", held.getSoftphoneID());
            Assert.Equal("9", held.getRequestID());
            Assert.Equal(0, (int)held.getXmlMessageCategory());
            Assert.Equal(0, (int)new CReqIncomingCall().getXmlMessageCategory());
            Assert.Equal(0, (int)new CReqCallEnded().getXmlMessageCategory());
            Assert.NotEqual(0, (int)new CReqMuteHeadset().getXmlMessageCategory());

            CReqTerminateConnection terminate;
            Assert.True(CXMLUtilities.deserializeObject(CXMLUtilities.prepareForDeserialization(
                "<ReqTerminateConnection><SFID>3</SFID><ReqID>9</ReqID></ReqTerminateConnection>"), "ReqTerminateConnection", out terminate));
            Assert.Equal("9", terminate.getRequestID());

            CReqCallHeld wrong;
            // A root other than the expected one gives false.
            Assert.False(CXMLUtilities.deserializeObject(CXMLUtilities.prepareForDeserialization("<ReqCallEnded />"), "ReqCallHeld", out wrong));
            // Truncated XML also gives false rather than an exception.
            Assert.False(CXMLUtilities.deserializeObject(CXMLUtilities.prepareForDeserialization("<ReqCallHeld><SFID>"), "ReqCallHeld", out wrong));
        }

        [Fact]
        public void AckMessageString_IsOneDocumentWithItsFieldsEndedByNul()
        {
            var ack = new CAckCallEnded();
            ack.setSoftphoneID("2");
            ack.setRequestID("5");
            ack.setCallID("7");
            ack.setReturnCode((int)IxbeDor.ReturnCode.EINVALID_CALLID);
            byte[] bytes = ack.getMessageString();
            // The serialized acknowledgement must hold exactly one zero byte, and it must be the
            // last one, which is the frame end a softphone splits on.
            Assert.Equal(0, bytes.Last());
            Assert.Equal(1, bytes.Count(b => b == 0));
            var root = XElement.Parse(Encoding.UTF8.GetString(bytes, 0, bytes.Length - 1));
            Assert.Equal("AckCallEnded", root.Name.LocalName);
            // EINVALID_CALLID is written as ReturnCode 5, the same value SoftphoneJobTests uses
            // for it.
            Assert.Equal(new[] { "2", "5", "7", "5" }, new[] { "SFID", "ReqID", "CallID", "ReturnCode" }.Select(n => (string)root.Element(n)));

            CAckCallEnded back;
            // prepare reads the bytes without their NUL. A nonzero return code makes isSuccessful
            // false.
            Assert.True(CAckCallEnded.prepare(new MemoryStream(bytes, 0, bytes.Length - 1), out back));
            Assert.False(back.isSuccessful());

            var device = new CAckActiveDeviceChanged();
            device.setReturnCode((int)IxbeDor.ReturnCode.EFAILURE);
            Assert.False(device.isSuccessful());
        }
    }
}

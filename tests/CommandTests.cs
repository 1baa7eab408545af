/*
 * Tests the command layer and its utilities. The first test runs a local Peer that answers each
 * line, and checks how commands are written, how answers are split into fields, how an ERROR reply
 * is kept, how a bridged command is tagged, and that a dropped link makes receive return null. The
 * other tests check the rotate extension methods on ushort and byte, reading a process's output,
 * and the cases NetParamsCheck refuses.
 */
using System.Linq;
using DalviLia.Command;
using DalviLia.Common;
using DalviLia.TcpConnect;
using Xunit;

namespace DalviLia.Tests
{
    public class CommandTests
    {
        [Fact]
        public void A_command_goes_out_as_one_line_and_its_answer_is_decoded()
        {
            // The Peer maps each received line to a reply; DROP maps to null, and the receive
            // after sending DROP is expected to return null.
            using (Peer peer = new Peer(10001, line => line == "GETVERSION"
                ? "OK ID1, 1.01, 1.00, 1.00, SN1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 2, 5, 0"
                : line == "BRIDGE #LISTDEVICE" ? "OK 2, RM1, RM2" : line == "DROP" ? null : "ERROR"))
            {
                // The connection is static: the later SendMessage, ReceiveMessage and
                // CloseConnection calls act on this link.
                Assert.True(new TcpCom().Connect("127.0.0.1", 10001, false));
                GetVersion verCmd = new GetVersion();
                SetServer serverCmd = new SetServer { Server_address = "example.test", Server_port = "1978" };

                Assert.True(Command.Command.ExecuteCommand(verCmd));
                // The comma-separated fields after OK fill the properties in order, with
                // Input_type taken from the eight fields after the serial.
                Assert.Equal(new[] { "ID1", "1.01", "1.00", "1.00", "SN1", "0" }, new[] { verCmd.Identifier, verCmd.Hw_version, verCmd.Sw_version, verCmd.PCode, verCmd.Serial, verCmd.Vendor });
                Assert.Equal(new[] { "1", "2", "3", "1", "0", "0", "0", "0" }, verCmd.Input_type);

                // SETSERVER gets ERROR, so ExecuteCommand returns false and keeps the reply in
                // Generated_error.
                Assert.False(Command.Command.ExecuteCommand(serverCmd));
                Assert.Equal("ERROR", serverCmd.Generated_error);
                // Parameters follow the keyword after one space and are joined with ", ".
                Assert.Equal(new[] { "GETVERSION", "SETSERVER example.test, 1978" }, peer.Lines.ToArray());

                // a bridged command sent twice carries the tag once
                ListDevice listCmd = new ListDevice { IsBridge = true };
                Assert.True(Command.Command.ExecuteCommand(listCmd));
                // Running the same bridged object a second time must not add a second "BRIDGE #"
                // prefix.
                Assert.True(Command.Command.ExecuteCommand(listCmd));
                Assert.Equal(new[] { "RM1", "RM2" }, listCmd.Device_serial);
                Assert.Equal("BRIDGE #LISTDEVICE", peer.Lines.Last());

                // the link drops while nothing listens for it
                Private.NoLostConnectionHandler();
                TcpCom.SendMessage("DROP\r\n");
                // The Peer's null reply to DROP ends the link, and ReceiveMessage then gives null.
                Assert.Null(TcpCom.ReceiveMessage());
                TcpCom.CloseConnection();
            }
            // Connecting fails once the Peer has been disposed.
            Assert.False(new TcpCom().Connect("127.0.0.1", 10001, false));
            TcpCom.CloseConnection();
        }

        [Fact]
        public void Rotations_keep_every_bit_and_command_output_is_read()
        {
            // Bits wrap around: rotating 0x8001 left by 1 moves the top bit to bit 0, giving
            // 0x0003, and right by 1 gives 0xC000. Left by 15 equals right by 1, so 0x1008 becomes
            // 0x0804.
            Assert.Equal(0x0003, ((ushort)0x8001).ShortRotateLeft(1));
            Assert.Equal(0xC000, ((ushort)0x8001).ShortRotateRight(1));
            Assert.Equal(0x0804, ((ushort)0x1008).ShortRotateLeft(15));
            Assert.Equal(0x03, ((byte)0x81).ByteRotateLeft(1));
            Assert.Equal(0xC0, ((byte)0x81).ByteRotateRight(1));
            // Rotating a byte by 4 swaps its nibbles, so 0x12 becomes 0x21.
            Assert.Equal(0x21, ((byte)0x12).ByteRotateLeft(4));
            // This runs echo as a process and reads its standard output, so it needs an echo
            // command on the path; Trim removes the line ending.
            Assert.Equal("hi", UtilityMethods.ExecuteCommandLineWithOut("echo", "hi").ReadToEnd().Trim());
        }

        [Fact]
        public void NetParamsCheck_refuses_reserved_foreign_and_inconsistent_networks()
        {
            byte[] mask24 = { 255, 255, 255, 0 };

            Assert.True(UtilityMethods.NetParamsCheck(new byte[] { 10, 99, 0, 150 }, mask24, new byte[] { 10, 99, 0, 1 }, false));
            // reserved address, public address when only private ones are allowed
            Assert.False(UtilityMethods.NetParamsCheck(new byte[] { 127, 0, 0, 5 }, mask24, new byte[] { 127, 0, 0, 1 }, true));
            Assert.False(UtilityMethods.NetParamsCheck(new byte[] { 8, 8, 0, 5 }, mask24, new byte[] { 8, 8, 0, 1 }, false));
            // mask too short, mask with a hole
            Assert.False(UtilityMethods.NetParamsCheck(new byte[] { 10, 99, 0, 150 }, new byte[] { 255, 0, 0, 0 }, new byte[] { 10, 99, 0, 1 }, true));
            Assert.False(UtilityMethods.NetParamsCheck(new byte[] { 10, 99, 0, 150 }, new byte[] { 255, 255, 0, 255 }, new byte[] { 10, 99, 0, 1 }, true));
            // gateway outside the subnet
            Assert.False(UtilityMethods.NetParamsCheck(new byte[] { 10, 99, 0, 150 }, mask24, new byte[] { 10, 99, 1, 1 }, true));
        }
    }
}

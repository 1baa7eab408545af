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
            using (Peer peer = new Peer(10001, line => line == "GETVERSION"
                ? "OK ID1, 1.01, 1.00, 1.00, SN1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 2, 5, 0"
                : "ERROR"))
            {
                Assert.True(new TcpCom().Connect("127.0.0.1", 10001, false));
                GetVersion verCmd = new GetVersion();
                SetServer serverCmd = new SetServer { Server_address = "example.test", Server_port = "1978" };

                Assert.True(Command.Command.ExecuteCommand(verCmd));
                Assert.Equal(new[] { "ID1", "1.01", "1.00", "1.00", "SN1", "0" }, new[] { verCmd.Identifier, verCmd.Hw_version, verCmd.Sw_version, verCmd.PCode, verCmd.Serial, verCmd.Vendor });
                Assert.Equal(new[] { "1", "2", "3", "1", "0", "0", "0", "0" }, verCmd.Input_type);

                Assert.False(Command.Command.ExecuteCommand(serverCmd));
                Assert.Equal("ERROR", serverCmd.Generated_error);
                Assert.Equal(new[] { "GETVERSION", "SETSERVER example.test, 1978" }, peer.Lines.ToArray());
                TcpCom.CloseConnection();
            }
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

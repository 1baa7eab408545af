/*
 * Tests MainForm by reaching its private members through the Private helper. The tests cover the
 * title and about box, choosing the bundled firmware by version, password checks against a local
 * Peer, a reboot followed by reconnection, and a typed key sequence that reveals the remote group.
 * DialogCloser plays the user: it closes dialogs as they open, records their texts, and can enter
 * a given answer, as "VERIFYPASSWORD wrong" reaching the Peer shows.
 */
using System;
using System.Windows.Forms;
using DalviLia.Configuration;
using DalviLia.Properties;
using DalviLia.TcpConnect;
using Xunit;

namespace DalviLia.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void The_main_window_starts_with_its_title_and_Info_shows_the_release()
        {
            MainForm form = Private.NewMainForm();

            // The expected title is the software name, " - Ver. ", then Config.swVer.
            Assert.Equal("CALVOBEX Smart Tool - Ver. 0.0", form.Text);
            Assert.Equal("Ver. 0.0", Private.Get<Label>(form, "verLabel").Text);
            using (DialogCloser closer = new DialogCloser())
            {
                Private.Call(form, "infoBtn_Click", null, EventArgs.Empty);
                // Each recorded text begins with the dialog's class name.
                Assert.True(closer.Saw("InfoRelease Info: CALVOBEX Smart Tool\nVer. 0.0\nGD Service srl"));
            }
        }

        [Fact]
        public void Firmware_check_compares_the_device_with_the_bundled_file()
        {
            MainForm form = Private.NewMainForm();
            // CheckDisplayUpdate takes the product code, hardware version and software version,
            // and returns a byte.
            Func<string, string, string, byte> check = (p, h, s) => (byte)Private.Call(form, "CheckDisplayUpdate", p, h, s);

            // A product code of 2.00 gives 0; with 1.00, hardware 1.00 gives 1, and hardware 1.01
            // gives 1 with software 1.01 but 2 with 1.02 or 2.00.
            Assert.Equal(0, check("2.00", "1.01", "1.00"));
            Assert.Equal(1, check("1.00", "1.00", "1.05"));
            Assert.Equal(1, check("1.00", "1.01", "1.01"));
            Assert.Equal(2, check("1.00", "1.01", "1.02"));
            Assert.Equal(2, check("1.00", "1.01", "2.00"));
            // The selected file and fileSwVer match software 1.02 for product 1.00 and hardware
            // 1.01.
            Assert.Equal("P0100H0101S0102", Private.Get<string>(form, "SelectedFilename"));
            Assert.Equal("01.02", Private.Get<string>(form, "fileSwVer"));
        }

        [Fact]
        public void Password_check_asks_only_when_enabled_and_not_yet_valid()
        {
            // The Peer's lambda closes over these values, so changing enabled alters later
            // replies; VERIFYPASSWORD 1234 sets valid to "1" and replies "OK", because
            // Substring(1) of "1" is empty.
            string valid = "0", enabled = "0";
            using (Peer peer = new Peer(10002, line =>
                line == "GETPASSWORDSTATUS" ? "OK " + enabled + ", " + valid :
                line == "VERIFYPASSWORD 1234" ? "OK" + (valid = "1").Substring(1) : "ERROR"))
            {
                MainForm form = Private.NewMainForm();
                Assert.True(new TcpCom().Connect("127.0.0.1", 10002, false));
                using (DialogCloser closer = new DialogCloser("wrong"))
                {
                    // When the password is not enabled, the check passes and no dialog opens.
                    Assert.True((bool)Private.Call(form, "PasswordCheck"));
                    Assert.Empty(closer.Texts);

                    enabled = "1";
                    // The prompt gets "wrong", valid stays "0", and the check fails with the
                    // FwFailedPw message.
                    Assert.False((bool)Private.Call(form, "PasswordCheck"));
                    Assert.True(closer.Saw("PwFormPwOff " + Resources.textPassword) && closer.Saw(Resources.FwFailedPw));
                }
                using (DialogCloser closer = new DialogCloser("1234"))
                    Assert.True((bool)Private.Call(form, "PasswordCheck"));

                // The status reply becomes "OK ERROR, 1", and the check must fail with
                // msgCommandFail.
                enabled = "ERROR";
                using (DialogCloser closer = new DialogCloser())
                {
                    Assert.False((bool)Private.Call(form, "PasswordCheck"));
                    Assert.True(closer.Saw(Resources.msgCommandFail));
                }
                Assert.Contains("VERIFYPASSWORD wrong", peer.Lines);
                TcpCom.CloseConnection();
            }
        }

        [Fact]
        public void Reboot_is_confirmed_and_the_dropped_link_is_taken_up_again()
        {
            // The reconnect is expected to reach this Peer, so it listens on Config.defTcpPort;
            // unknown lines get a null reply.
            using (Peer peer = new Peer(Config.defTcpPort, line => line == "GETPASSWORDSTATUS" ? "OK 0, 0" : line == "REBOOT" ? "OK" : null))
            {
                MainForm form = Private.NewMainForm();
                Assert.True(new TcpCom().Connect("127.0.0.1", Config.defTcpPort, false));
                Private.Set(form, "currAddress", "127.0.0.1");
                using (DialogCloser closer = new DialogCloser())
                {
                    // the remote dialog closed with no device chosen leaves the reconnect in place
                    Private.Call(form, "remoteBtn_Click", null, EventArgs.Empty);
                    // The closer dismisses the confirmation box, and REBOOT is still expected to
                    // be sent.
                    Private.Call(form, "RebootButtonClick", null, EventArgs.Empty);
                    Assert.True(closer.Saw("MessageBoxForm " + Resources.captionAttention));
                    Assert.Contains("REBOOT", peer.Lines);

                    // the device drops the link on the next command; the program connects again
                    Assert.False(Command.Command.ExecuteCommand(new Command.GetNetwork()));
                    // This pumps messages for 300 ms so the form can connect again.
                    Private.Pump(300);
                    // Two connections are expected: the test's own and the one made after the
                    // drop.
                    Assert.Equal(2, peer.Connections);
                    Assert.True(Private.Get<TcpCom>(form, "localSocket").Connected);
                }
                TcpCom.CloseConnection();
            }
        }

        [Fact]
        public void Typing_the_key_code_shows_the_remote_access_group()
        {
            MainForm form = Private.NewMainForm();
            using (DialogCloser closer = new DialogCloser(null, form))
            {
                form.Show();
                Private.Pump(3000);
                GroupBox remoteGroup = Private.Get<GroupBox>(form, "groupBox1");

                // A wrong last letter leaves the group hidden.
                foreach (char key in "CALVOBEZ")
                    Private.Call(form, "MainFormKeyDown", form, new KeyEventArgs((Keys)key));
                Assert.False(remoteGroup.Visible);

                // typed with Shift held
                foreach (char key in "X" + Config.keyCode)
                {
                    // Each letter comes after a Shift key-down, the way typing with Shift held
                    // arrives, and the stray X before the code must not stop it from being
                    // recognised.
                    Private.Call(form, "MainFormKeyDown", form, new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
                    Private.Call(form, "MainFormKeyDown", form, new KeyEventArgs((Keys)key | Keys.Shift));
                }
                Assert.True(remoteGroup.Visible);
                form.Close();
            }
        }
    }
}

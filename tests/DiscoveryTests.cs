/*
 * Tests LAN discovery and the device list. The first test acts as a device: a socket bound to
 * Config.defTcpPort waits for the DISCOVERY broadcast, replies twice to the sender, and
 * UdpBroadcastCom must collect both replies. The second test fills MainForm's private answer array
 * by hand and calls its completion handler directly. It checks which lines become rows, how rows
 * outside the network are coloured, and that a failed discovery clears the list and hides the wait
 * popup.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DalviLia.Configuration;
using DalviLia.Panels;
using DalviLia.TcpConnect;
using Xunit;

namespace DalviLia.Tests
{
    /// <summary>
    /// Broadcasts: run inside the private network namespace of stubs/netns.sh.
    /// </summary>
    public class DiscoveryTests
    {
        [Fact]
        public void Discovery_broadcast_collects_every_answer()
        {
            using (UdpClient device = new UdpClient())
            {
                // ReuseAddress lets this socket bind the port even if another socket already uses
                // it.
                device.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                device.Client.Bind(new IPEndPoint(IPAddress.Any, Config.defTcpPort));
                // A background thread can't keep the test process alive if no broadcast arrives.
                new Thread(() =>
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    if (Encoding.ASCII.GetString(device.Receive(ref sender)) != "DISCOVERY") return;
                    foreach (string answer in new[] { "1, 00:11:22:33:44:01, 127.0.0.2, 255.0.0.0, 127.0.0.1, 7, 1.01, 1.00, SN1", "1, 00:11:22:33:44:02, 127.0.0.3, 255.0.0.0, 127.0.0.1, 8, 1.01, 1.02, SN2" })
                        device.Send(Encoding.ASCII.GetBytes(answer), answer.Length, sender);
                }) { IsBackground = true }.Start();

                UdpBroadcastCom udpCom = new UdpBroadcastCom();
                udpCom.Discovery();
                // This blocks for Config.discoveryTimeout while replies are collected as they
                // arrive.
                string[] answers = udpCom.ListenToAnswer();
                udpCom.TerminateConn();

                Assert.Equal(2, answers.Length);
                // The replies are expected in the order they were sent.
                Assert.StartsWith("1, 00:11:22:33:44:01, 127.0.0.2", answers[0]);
            }
        }

        [Fact]
        public void The_list_skips_adverts_flags_duplicates_and_marks_devices_out_of_network()
        {
            MainForm form = Private.NewMainForm();
            // ThreadJobDone works on the popup it finds, so a wait popup is set up beforehand.
            Private.Set(form, "popup", new PopupMessage(true, null));
            // The array holds the DISCOVERY text, two answers beginning with 1, an answer
            // beginning with 2 that repeats the first MAC, and a SLIDESHOW line; only two rows are
            // expected from them.
            Private.Set(form, "ansArr", new[] {
                "DISCOVERY",
                "1, 00:11:22:33:44:01, 127.0.0.1, 255.0.0.0, 127.0.0.1, 7, 1.01, 1.00, SN1",
                "1, 00:11:22:33:44:09, 10.99.0.9, 255.255.255.0, 10.99.0.1, 9, 1.01, 1.00, SN9",
                "2, 00:11:22:33:44:01, 127.0.0.1, 255.0.0.0, 127.0.0.1, 7, 1.01, 1.00, SN1",
                "SLIDESHOW 1, 2" });

            using (DialogCloser closer = new DialogCloser())
            {
                // The handler is called directly with no error; DialogCloser dismisses the
                // msgTwoNetwork message, which has to be shown along the way.
                Private.Call(form, "ThreadJobDone", null, new RunWorkerCompletedEventArgs(null, null, false));
                Assert.True(closer.Saw(Properties.Resources.msgTwoNetwork));
            }

            ListView list = Private.Get<ListView>(form, "deviceList");
            Assert.Equal(2, list.Items.Count);
            // The first subitem is empty, and the nine answer fields follow it in order.
            Assert.Equal(new[] { "", "1", "00:11:22:33:44:01", "127.0.0.1", "255.0.0.0", "127.0.0.1", "7", "1.01", "1.00", "SN1" },
                         new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }.Select(i => list.Items[0].SubItems[i].Text));
            Assert.Equal(Color.Black, list.Items[0].ForeColor);
            Assert.Equal(ConfigTable.outNetBackColor, list.Items[1].ForeColor);

            // a discovery that failed before any answer empties the list and ends the wait
            PopupMessage wait = new PopupMessage(true, null);
            wait.Show();
            Private.Set(form, "popup", wait);
            Private.Set(form, "ansArr", null);
            // This time ansArr is null and the worker reports a SocketException as its error.
            Private.Call(form, "ThreadJobDone", null, new RunWorkerCompletedEventArgs(null, new SocketException(10051), false));
            Assert.Empty(list.Items);
            // The popup being hidden shows the wait has ended.
            Assert.False(wait.Visible);
        }
    }
}

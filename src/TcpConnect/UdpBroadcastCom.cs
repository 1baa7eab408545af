/*
 * Finds devices on the LAN over UDP. The constructor binds a broadcast-enabled socket to a port
 * the system picks. Discovery sends the ASCII text DISCOVERY to the broadcast address on
 * Config.defTcpPort, and ListenToAnswer collects replies on the same socket until the timeout.
 * Discovery comes before ListenToAnswer, and TerminateConn comes last.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DalviLia.Configuration;
using DalviLia.Debugging;

namespace DalviLia.TcpConnect
{
    /// <summary>
    /// Finds the devices on the LAN: a DISCOVERY broadcast, then the answers that come back to the
    /// same socket.
    /// </summary>
    public class UdpBroadcastCom
    {
        private UdpClient udpClient;

        public UdpBroadcastCom()
        {
            // Port 0 lets the system choose a free port; replies reach it because devices answer
            // the sender's endpoint, as the discovery test does.
            udpClient					= new UdpClient(0);
            udpClient.EnableBroadcast	= true;
        }

        public void Discovery()
        {
            byte[] msg					= Encoding.ASCII.GetBytes("DISCOVERY");

            udpClient.Send(msg, msg.Length, new IPEndPoint(IPAddress.Broadcast, Config.defTcpPort));
            Debugger.ManageEvent("Discovery sent", (int)Debugger.severity.info, "Discovery");
        }

        /// <summary>
        /// Every datagram that arrives within Config.discoveryTimeout ms, as text.
        /// </summary>
        public string[] ListenToAnswer()
        {
            List<string> answers		= new List<string>();
            DateTime end				= DateTime.Now.AddMilliseconds(Config.discoveryTimeout);
            IPEndPoint sender			= new IPEndPoint(IPAddress.Any, 0);

            while (DateTime.Now < end)
            {
                // Each Receive waits only for the time left, and at least 1 ms, because a timeout
                // of 0 would mean waiting forever.
                udpClient.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                try
                {
                    // Every datagram is kept as text, including any that aren't device answers.
                    answers.Add(Encoding.ASCII.GetString(udpClient.Receive(ref sender)));
                }
                catch (SocketException)
                {
                    // A receive timeout raises SocketException, and so does any other socket
                    // error; either one ends collection and returns the answers gathered so far.
                    break;
                }
            }
            return answers.ToArray();
        }

        public void TerminateConn()
        {
            udpClient.Close();
        }
    }
}

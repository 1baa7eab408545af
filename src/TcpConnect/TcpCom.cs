/*
 * Manages a single TCP client link to a device through static state that every instance shares:
 * one socket, two byte buffers and the connected and local flags. Connect opens the socket with a
 * bounded wait and then probes it. SendMessage writes ASCII text, and ReceiveMessage reads a reply
 * byte by byte until the terminator is seen. Send and receive failures mark the link as lost, may
 * close the socket, and raise LostConnectionEvent. CloseConnection ends the session. The static
 * methods marked Synchronized lock on the type, so they never overlap one another, but Connect is
 * not locked.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using DalviLia.Debugging;
using System.Text;
using DalviLia.Common;
using DalviLia.Configuration;

namespace DalviLia.TcpConnect
{
    /// <summary>
    /// Every field is static, so all instances and the static methods work on the same socket and
    /// flags.
    /// </summary>
    public class TcpCom
    {
        private static string terminator = "\r\n";
        private static Socket myClient;
        private static byte[] buffer_in;
        private static byte[] buffer_out;
        private static Boolean isConnected;
        /// <summary>
        /// When true, SendMessage and ReceiveMessage close the socket themselves on failure. When
        /// false, they only clear isConnected.
        /// </summary>
        private static Boolean isLocal;

        /// <summary>
        /// Raised with null sender and null arguments from SendMessage and ReceiveMessage failures
        /// only. A failed IsConnected probe or a failed Connect does not raise it.
        /// </summary>
        public static event Common.Common.TcpNotify LostConnectionEvent;

        public static string Terminator
        {
            get { return terminator; }
            set { terminator = value; }
        }

        public Boolean Connected
        {
            get { return TcpCom.isConnected; }
        }

        /// <summary>
        /// Because the state is shared, constructing another instance resets isConnected for every
        /// user without closing any existing socket.
        /// </summary>
        public TcpCom()
        {
            buffer_in = new byte[1024];
            buffer_out = new byte[1024];
            isConnected = false;
        }
        /// <summary>
        /// Returns false when the socket is not connected within Config.tcpConnTimeout ms or when
        /// BeginConnect throws SocketException. In both cases it closes the new socket.
        /// </summary>
        public Boolean Connect(String address, int port, Boolean local = false)
        {
            IAsyncResult result;
            myClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Stores the negation of the local argument, so the default of false makes isLocal
            // true.
            isLocal = local == false;


            // A send or receive blocked longer than 3000 ms throws SocketException, which the
            // methods below treat as a lost connection.
            myClient.SendTimeout = 3000; //ms timeout on send
            myClient.ReceiveTimeout = 3000; //ms tomeout on receive

            try {

                result = myClient.BeginConnect(address, port, null, null);

                // Waits at most Config.tcpConnTimeout ms. If the socket is still not connected by
                // then, the attempt counts as "device not found" and the socket is closed.
                result.AsyncWaitHandle.WaitOne(Config.tcpConnTimeout);

                // WaitOne's result is ignored, and the socket's Connected state decides success.
                // EndConnect is called only on success.
                if (myClient.Connected)
                {
                    myClient.EndConnect(result);
                }
                else
                {

                    Debugger.ManageEvent(address + " - Device not found at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "Connect");
                    myClient.Close();
                    isConnected = false;
                    return false;

                }

            }
            catch (SocketException)
            {

                Debugger.ManageEvent(address + " - Device not found - cannot create socket at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "Connect");
                myClient.Close();
                isConnected = false;
                return false;

            } 

            Debugger.ManageEvent(address + " - Device connected at" + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.info, "Connect");
            isConnected = true;
            // The probe's result is ignored here, but the probe can set isConnected back to false.
            IsConnected();
            return true;
        }
        /// <summary>
        /// Tests the link by sending an empty byte array. Only a SocketException counts as failure,
        /// and it updates isConnected without closing the socket.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Boolean IsConnected()
        {
            try
            {
                myClient.Send(new byte[] { });
            }
            catch (SocketException)
            {
                Debugger.ManageEvent("Connection test failed at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "IsConnected");
                isConnected = false;
                return isConnected;
            }
            isConnected = true;
            return isConnected;
            
        }
        /// <summary>
        /// Does nothing when isConnected is false. The terminator is not appended, so msg is sent
        /// exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SendMessage(string msg)
        {
            if (isConnected == true)
            {
                // Replaces the shared buffer_out with a new array sized to the message, so
                // messages are not limited to 1024 bytes.
                buffer_out = Encoding.ASCII.GetBytes(msg);
                try
                {
                    myClient.Send(buffer_out);
                    Debugger.ManageEvent("Message sent at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.info, "SendMessage");
                }
                catch (SocketException)
                {
                    Debugger.ManageEvent("Cannot send message - Connection lost at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "SendMessage");

                    if (isLocal == true) { myClient.Close(); }
                    isConnected = false;
                    LostConnectionEvent?.Invoke(null, null);
                }
            }
        }
        /// <summary>
        /// Returns null when not connected, on any failure, or on an end condition. Otherwise it
        /// returns the text including the terminator. With the default terminator, a device sending
        /// "OK\r\n" causes four single-byte reads and returns "OK\r\n".
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string ReceiveMessage()
        {
            if (isConnected == true)
            {
                string msgin = "";


                try
                {
                    do
                    {

                        // Reads one byte at a time so that no bytes beyond the terminator are
                        // consumed.
                        myClient.Receive(buffer_in, 1, SocketFlags.None);


                        msgin = msgin + Encoding.Default.GetString(buffer_in, 0, 1);
                    }
                    while (!(msgin.Contains(Terminator) | msgin.Contains("\n\n\n\n\n\n\n\n\n\n\n") | (msgin.Length >= 4096)));

                    // A run of eleven newlines or 4096 characters without a terminator ends the
                    // read. Both cases are treated as a lost connection.
                    if ((msgin.Contains("\n\n\n\n\n\n\n\n\n\n\n")) | (msgin.Length>=4096))
                    {
                        if (msgin.Contains("\n\n\n\n\n\n\n\n\n\n\n")) {
                            Debugger.ManageEvent("Socket closed by device at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "ReceiveMessage");
                        }
                        else
                        {
                            Debugger.ManageEvent("received abnormal message at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "ReceiveMessage");
                        }

                        if (isLocal == true) { myClient.Close(); }
                        isConnected = false;
                        LostConnectionEvent?.Invoke(null, null);
                        return null;
                    }
                    Debugger.ManageEvent("Message received at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.info, "ReceiveMessage");
                    return msgin;
                }
                
                catch (Exception exc) when(exc is SocketException || exc is ArgumentOutOfRangeException)
                {
                    // SocketException, including a receive timeout, drops the connection.
                    if (exc is SocketException) {
                        Debugger.ManageEvent("Cannot receive message - Connection lost at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "ReceiveMessage");
                        if (isLocal == true) { myClient.Close(); }
                        isConnected = false;
                        LostConnectionEvent?.Invoke(null, null);

                    }
                    else
                    {
                        // A buffer error is only logged: the connection flag and socket are left
                        // unchanged.
                        Debugger.ManageEvent("Reading buffer error at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.error, "ReceiveMessage");
                    }
                    

                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CloseConnection()
        {
            // A socket closed by a failed Connect or a lost link cannot be shut down.
            if (isConnected) myClient.Shutdown(SocketShutdown.Both);
            // Close runs even when Shutdown was skipped, and isConnected is cleared afterwards.
            myClient.Close();
            isConnected = false;
            Debugger.ManageEvent("Socket closed at " + DateTime.Now.TimeOfDay.ToString(), (int)Debugger.severity.info, "CloseConnection");



        }

        /// <summary>
        /// Connects with a fixed address and port, sends one message, prints the reply or a
        /// no-reply note, then closes and waits for Enter. CloseConnection runs even when Connect
        /// failed.
        /// </summary>
        static void Main(string[] args)
        {

            TcpCom tcpcon = new TcpCom();
            if (tcpcon.Connect("192.168.1.70", 1234) == true)
            {

                SendMessage("ciao");


                string res = ReceiveMessage();

                if (res != null)
                {
                    Console.Write("messaggio: " + res + "\n\r");
                }
                else
                {
                    Console.Write("nessuna risposta\n\r");
                }
            }

            CloseConnection();
            
            Console.ReadLine();

        }
    }

}

/*
 * Reads and changes the local machine's IPv4 settings and checks whether hosts are reachable.
 * GetLocalIP walks the network interfaces and skips those whose MAC prefix is listed in
 * virtualMac. It returns the address, mask and gateway as three byte arrays, and NetCalc ANDs an
 * address and mask into a network address. SetLocalIp hands new settings to an external program
 * run with elevation and waits for it to exit. GetWinLogIPEvent is the only instance member, and
 * its entryList persists across calls so each matching System log entry is reported once.
 */
using System;
using System.Net.NetworkInformation;
using System.Linq;
using DalviLia.Configuration;
using System.Diagnostics;
using System.Collections.Generic;
using DalviLia.Debugging;
using System.Net.Sockets;
using Debugger = DalviLia.Debugging.Debugger;

namespace DalviLia.TcpConnect
{
    //
    // Local Machine IP functions
    //
    public class LocalMachineIPMgt
    {
        /// <summary>
        /// Entries already reported by GetWinLogIPEvent; it is per instance, so a new instance
        /// reports the same entries again.
        /// </summary>
        private readonly List<EventLogEntry> entryList = new List<EventLogEntry>();

        /// <summary>
        /// Sets a local ip
        /// </summary>
        /// <param name="address">IP Address to set</param>
        /// <param name="subnet">Subnet Mask to set</param>
        /// <param name="gateway">Gatway to set</param>
        public static void SetLocalIp(string address, string subnet, string gateway)
        {
            string arguments = address + " " + subnet + " " + gateway;
            Process p = new Process();
            p.StartInfo.FileName = "MachineIpSet.exe";
            // The runas verb only takes effect through the shell, so this must stay true.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Arguments = arguments;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            p.StartInfo.Verb = "runas"; //runs as administrator
            p.Start();
            // Blocks the calling thread until the helper exits, so the settings change has
            // finished before this method returns.
            p.WaitForExit();
            p.Dispose();
        }

        /// <summary>
        /// Read local machine ip, subnet mask and gateway by enumerating through Network Interface Cards
        /// </summary>
        /// <returns>(Byte(3)(3) array: Matrix containing address, subnet mask and gateway</returns>
        public static byte[][] GetLocalIP()
        {
            // Slot 0 holds the address, 1 the mask and 2 the gateway; they stay null if no
            // interface qualifies.
            byte[][] retVal = new byte[3][];
            UnicastIPAddressInformationCollection UnicastIPInfoCol = null;
            NetworkInterface[] netInfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface netInface in netInfaces)
            {
                Debugger.ManageEvent("Found network interface: " + netInface.Description + ", " + netInface.NetworkInterfaceType + "," + netInface.OperationalStatus, (int)Debugger.severity.info, "GetLocalIP");
                // Only interfaces that are up and whose PhysicalAddress string does not start with
                // a virtualMac prefix are used; Ethernet and wireless are handled alike apart from
                // the break below.
                if (netInface.NetworkInterfaceType == NetworkInterfaceType.Ethernet && netInface.OperationalStatus == OperationalStatus.Up && 
                    !virtualMac.Contains(netInface.GetPhysicalAddress().ToString().Substring(0, 6)))
                {
                    UnicastIPInfoCol = netInface.GetIPProperties().UnicastAddresses;

                    foreach (UnicastIPAddressInformation UIPInfo in UnicastIPInfoCol)
                    {
                        // Each non-IPv6 unicast address overwrites the slots, so when an interface
                        // has several IPv4 addresses the last one wins.
                        if (UIPInfo.Address.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            retVal[0] = UIPInfo.Address.GetAddressBytes();
                            retVal[1] = UIPInfo.IPv4Mask.GetAddressBytes();
                            if (netInface.GetIPProperties().GatewayAddresses.Count > 0)
                            {
                                 retVal[2] = netInface.GetIPProperties().GatewayAddresses[0].Address.GetAddressBytes();
                            }
                            else
                            {
                                retVal[2] = (byte[])retVal[0].Clone();
                                retVal[2][3] = 1;
                            }
                            Debugger.ManageEvent("Got Machine IP from interface " + netInface.Description + ": " + UIPInfo.Address.ToString() + " - Mask: " + UIPInfo.IPv4Mask.ToString(), (int)Debugger.severity.info, "GetLocalIP");
                        }
                    }
                    // The first qualifying Ethernet interface ends the search, even if it supplied
                    // no IPv4 address.
                    break;
                }
                else if (netInface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && netInface.OperationalStatus == OperationalStatus.Up && 
                    !virtualMac.Contains(netInface.GetPhysicalAddress().ToString().Substring(0, 6)))
                {
                    // This branch does not break, so a later qualifying Ethernet or wireless
                    // interface overwrites what it stored.
                    UnicastIPInfoCol = netInface.GetIPProperties().UnicastAddresses;
                    foreach (UnicastIPAddressInformation UIPInfo in UnicastIPInfoCol)
                    {
                        if (UIPInfo.Address.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            retVal[0] = UIPInfo.Address.GetAddressBytes();
                            retVal[1] = UIPInfo.IPv4Mask.GetAddressBytes();
                            if (netInface.GetIPProperties().GatewayAddresses.Count > 0)
                            {
                                retVal[2] = netInface.GetIPProperties().GatewayAddresses[0].Address.GetAddressBytes();
                            }
                            else
                            {
                                retVal[2] = (byte[])retVal[0].Clone();
                                retVal[2][3] = 1;
                            }
                            Debugger.ManageEvent("Got Machine IP from interface " + netInface.Description + ": " + UIPInfo.Address.ToString() + " - Mask: " + UIPInfo.IPv4Mask.ToString(), (int)Debugger.severity.info, "GetLocalIP");
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Ping a host with the configured timeout in ms
        /// </summary>
        /// <param name="address">IP Address to ping</param>
        /// <returns>bool: If ip address responded (true) or not (false)</returns>
        public static bool PingHost(string address)
        {
            bool pingReply = false;
            using (Ping pingSender = new Ping())
            {
                try
                {
                    // The timeout is in milliseconds; any status other than Success, such as a
                    // timeout, yields false.
                    pingReply = (pingSender.Send(address, Config.pingTimeout).Status == IPStatus.Success);
                    Debugger.ManageEvent("Pinged " + address + " - Returned: " + pingReply, (int)Debugger.severity.info, "PingHost");
                }
                catch (PingException)
                {
                    // A PingException is logged as an error and reported as unreachable instead of
                    // propagating.
                    Debugger.ManageEvent("Pinging " + address + " failed", (int)Debugger.severity.error, "PingHost");
                    return false;
                }
            }
            return pingReply;
        }

        /// <summary>
        /// Returns true on the first entry not yet in entryList whose masked InstanceId equals 4199
        /// among the newest System log entries, recording it so later calls skip it; at most one
        /// new entry is reported per call.
        /// </summary>
        public bool GetWinLogIPEvent()
        {
            EventLog[] appLogs = EventLog.GetEventLogs();
            for (int i = 0; i < appLogs.Length; i++)
            {
                if (appLogs[i].Log == "System")
                {
                    if (appLogs[i].Entries.Count > 0)
                    {
                        // Walks from the newest entry down; with Count 25 it visits indices 24 to
                        // 16, nine entries, and with Count 1 it visits none.
                        for (int j = appLogs[i].Entries.Count - 1; j > Math.Max(0, appLogs[i].Entries.Count - 10); j--)
                        {
                            EventLogEntry thisEntry = appLogs[i].Entries[j];
                            // The mask clears the top two bits of InstanceId before comparing, and
                            // duplicates are detected by comparing Index values as strings.
                            if ((thisEntry.InstanceId & 0x3FFFFFFF) == 4199 && 
                                !(entryList.Any(x => x.Index.ToString() == thisEntry.Index.ToString())))
                            {
                                entryList.Add(appLogs[i].Entries[j]);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// CalculatesNetwork address based on given machine ip address and subnet mask
        /// </summary>
        /// <param name="ip">Byte(): Machine IP Address</param>
        /// <param name="mask">Byte(): Subnet Mask</param>
        /// <returns>Int(): Network address</returns>
        public static int[] NetCalc(byte[] ip, byte[] mask)
        {
            int[] ret = new int[4];

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = ip[i] & mask[i];
            }
            return ret;
        }

        /// <summary>
        /// List of MAC Addresses of virtual machines 
        /// (e.g. VMWare, VirtualPC, VirtualBox)
        /// </summary>      
        static string[] virtualMac = { "000569", "000C29", "005056", "001C42", "0003FF", "000F4B", "00163E", "080027" };

        /// <summary>
        /// Runs GetLocalIP and discards the result, so only the events it logs remain.
        /// </summary>
        private static void Main(string[] args)
        {
            GetLocalIP();
        }
    }
}

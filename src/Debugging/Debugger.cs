/*
 * Sends diagnostic messages to one of three outputs chosen by Debug_type: the console (0), a daily
 * text file in the application's base directory (1), or a DebugMonitor window (2). Each output
 * drops messages whose level is above Settings.Default.DebugLevel. The console and window outputs
 * also apply the Filter_name substring filter, but the file output does not. Window output appears
 * only after MonitorDisplay has created and shown the monitor.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DalviLia.Properties;

namespace DalviLia.Debugging
{
    static class Debugger
    {
        // LEVELS: LOWER IS MORE SEVERE, Settings.DebugLevel FILTERS
        public enum severity { error = 0, info = 2 }
        public enum EventID { COMMAND_RESULTS_ERROR = 0, COMMAND_RESULTS = 2 }

        private static int debug_type=0;
        private static string[] filter_name={""};
        
        public static int Debug_type
        {
            get
            {
                return debug_type;
            }
            set
            {
                debug_type = value;
            }
        }

        public static string[] Filter_name
        {
            get
            {
                return filter_name;
            }
            set
            {
                filter_name = value;
            }
        }

        private static DebugMonitor monitor;
        //Initialize debugger
        public static void MonitorDisplay()
        {
            monitor = new DebugMonitor();
            monitor.Show();
        }

        /// <summary>
        /// The caller's member name is filled in by the compiler. Any Debug_type other than 0, 1 or
        /// 2 writes nothing.
        /// </summary>
        public static void ManageEvent(string message, int level, [CallerMemberName] string memberName = "")
        {
            switch (debug_type)
            {
                case 0:
                    {
                        PrintScreen(memberName + ": " + message, level);
                        break;
                    }
                case 1:
                    {
                        SaveErrorLog(memberName + ": " + message, level);
                        break;
                    }
                case 2:
                    {
                        // Messages sent before MonitorDisplay runs, or while the window is hidden,
                        // are discarded rather than queued.
                        if (monitor != null && monitor.Visible)
                        {
                            // The member name follows the message here, while the other outputs
                            // put it first.
                            PrintMonitor(message + " - " + memberName, level);
                        }
                        break;
                    }
            }

        }
 
        private static void PrintScreen(string msg, int severity_level)
        {
            // With DebugLevel 0, only error (0) passes and info (2) is dropped, because a lower
            // level means more severe.
            if (severity_level <= Settings.Default.DebugLevel)
            {
                // An empty filter array passes everything; otherwise the message must contain at
                // least one filter entry.
                if(filter_name.Length == 0 || filter_name.Any(x => msg.Contains(x)))
                {
                    Console.WriteLine(msg);
                }
                
            }
        }

        private static void SaveErrorLog(string msg, int severity_level)
        {
            if (severity_level <= Settings.Default.DebugLevel)
            {
                try
                {
                    // The ddMMyy date in the file name starts a new file each day, and later calls
                    // append to it.
                    string file_path = AppDomain.CurrentDomain.BaseDirectory + DateTime.Today.ToString("ddMMyy") + "_error_log.txt";
                    StringBuilder str = new StringBuilder();
                    str.AppendLine(msg);
                    File.AppendAllText(file_path, str.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        private static void PrintMonitor(string msg, int severity_level)
        {
            if (severity_level <= Settings.Default.DebugLevel)
            {
                if(filter_name.Length == 0 || filter_name.Any(x => msg.Contains(x)))
                {
                    monitor.WriteEntry(msg);
                }
                
            }
        }


    }
}

using System;
using System.Windows.Forms;

namespace DalviLia.Debugging
{
    /// <summary>
    /// Window that lists the debug messages sent to the monitor.
    /// </summary>
    public class DebugMonitor : Form
    {
        private ListBox entryList = new ListBox();

        public DebugMonitor()
        {
            Text				= "Debug monitor";
            Width				= 600;
            Height				= 400;
            entryList.Dock		= DockStyle.Fill;
            Controls.Add(entryList);
        }

        public void WriteEntry(string entry)
        {
            entryList.Items.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + entry);
        }
    }
}

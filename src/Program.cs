/*
 * Starts the Windows Forms application with the saved UI language and runs MainForm until closed.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DalviLia.Configuration;

namespace DalviLia
{
    static class Program
    {
        /// <summary>
        /// Main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Set before MainForm is built so its localized resources use this culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.language);
            Application.Run(new MainForm());
        }
    }
}

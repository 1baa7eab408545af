/*
 * A login dialog for the vendor's remote server. Connect opens a TcpCom link to the configured
 * server, sends LoginManager with the typed credentials, and fills the list with ListDevice's
 * serials. Choosing a serial sends SelectDevice and then GetVersion over the same link, raises
 * remoteDeviceEvent, and closes the dialog. Each failure shows a message and leaves the dialog
 * open, so the user can try again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalviLia.Configuration;
using DalviLia.Properties;
using DalviLia.TcpConnect;

namespace DalviLia.Panels
{
    /// <summary>
    /// Logs in to the vendor's remote server, lists its devices and selects one; the chosen
    /// device's versions go out with remoteDeviceEvent: product code, hw version, sw version.
    /// </summary>
    public class RemoteConnect : Form
    {
        /// <summary>
        /// Raised only after SelectDevice and GetVersion both succeed.
        /// </summary>
        public event Common.Common.NotifyStringArray remoteDeviceEvent;

        private TextBox				userBox, pwBox;
        private ListBox				serialList;

        public RemoteConnect()
        {
            PanelLayout.SetDialog(this, Resources.titleRemote, 330, 240);
            userBox						= PanelLayout.AddRow(this, Resources.textUser, 0);
            pwBox						= PanelLayout.AddRow(this, Resources.textPassword, 1);
            pwBox.UseSystemPasswordChar	= true;
            AcceptButton				= PanelLayout.AddButton(this, Resources.textConnect, 228, 72);
            (AcceptButton as Button).Click += new EventHandler(ConnectButtonClick);
            serialList					= new ListBox { Location = new Point(12, 105), Size = new Size(306, 125) };
            serialList.SelectedIndexChanged += new EventHandler(SerialListSelectedIndexChanged);
            Controls.Add(serialList);
        }

        void ConnectButtonClick(object sender, EventArgs e)
        {
            Command.LoginManager loginCmd	= new Command.LoginManager();
            Command.ListDevice listCmd		= new Command.ListDevice();

            // The list is cleared first so that a failed retry leaves no stale serials.
            serialList.Items.Clear();
            // Only Connect's result is used and the instance is not kept; the tests likewise
            // connect with a throwaway TcpCom and then send static commands over that link.
            if(!new TcpCom().Connect(Config.ServerAddress[Config.VendorCode], Config.serverPort, false))
            {
                PopupMessage.ShowMessage(Resources.msgServerNotFound);
                return;
            }

            loginCmd.User				= userBox.Text;
            loginCmd.Password			= pwBox.Text;
            if(!Command.Command.ExecuteCommand(loginCmd))
            {
                PopupMessage.ShowMessage(Resources.msgLoginFail);
                return;
            }

            // A failed ListDevice and a device count of 0 both give the same message.
            if(!Command.Command.ExecuteCommand(listCmd) || Convert.ToByte(listCmd.Dev_number) == 0)
            {
                PopupMessage.ShowMessage(Resources.msgNoDevice);
                return;
            }
            serialList.Items.AddRange(listCmd.Device_serial);
        }

        void SerialListSelectedIndexChanged(object sender, EventArgs e)
        {
            Command.SelectDevice selectCmd	= new Command.SelectDevice();
            Command.GetVersion verCmd		= new Command.GetVersion();

            // SelectedItem is null when nothing is selected, for example after the list is
            // cleared.
            if(serialList.SelectedItem == null)
                return;

            selectCmd.Device_serial		= serialList.SelectedItem.ToString();
            if(!Command.Command.ExecuteCommand(selectCmd) || !Command.Command.ExecuteCommand(verCmd))
            {
                PopupMessage.ShowMessage(Resources.msgCommandFail);
                return;
            }
            remoteDeviceEvent?.Invoke(new string[] { verCmd.PCode, verCmd.Hw_version, verCmd.Sw_version });
            // The event handler has already run by the time the dialog closes.
            Close();
        }
    }
}

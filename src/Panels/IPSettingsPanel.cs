/*
 * Edits the device's network settings. The MAC row is read-only; on OK the three edited addresses
 * are parsed, checked with UtilityMethods.NetParamsCheck, and sent in a SetNetwork command. On
 * success the dialog raises NewDiscoveryIpEvent and closes. A bad value or a failed command shows
 * a message and keeps the dialog open for another try.
 */
using System;
using System.Net;
using System.Windows.Forms;
using DalviLia.Common;
using DalviLia.Properties;

namespace DalviLia.Panels
{
    /// <summary>
    /// Shows the device's MAC and network and sends the edited network with SetNetwork.
    /// </summary>
    public class IPSettingsPanel : Form
    {
        /// <summary>
        /// Raised with no arguments, and only after SetNetwork succeeds; the null-conditional call
        /// allows for no listener.
        /// </summary>
        public event Common.Common.NotifyEmpty NewDiscoveryIpEvent;

        /// <summary>
        /// Passed straight to NetParamsCheck; the tests show that false makes it refuse a public
        /// address such as 8.8.0.5.
        /// </summary>
        private bool				isIpAddrPublic;
        private TextBox				ipBox, maskBox, gwBox;

        /// <summary>
        /// netParams: mac, ip, netmask, gateway.
        /// </summary>
        public IPSettingsPanel(bool isIpAddrPublic, string[] netParams)
        {
            this.isIpAddrPublic			= isIpAddrPublic;
            PanelLayout.SetDialog(this, Resources.titleIpSettings, 330, 165);
            // netParams needs entries 0 to 3 in the order MAC, IP, mask, gateway.
            PanelLayout.AddRow(this, Resources.textMac, 0, netParams[0]).ReadOnly = true;
            ipBox						= PanelLayout.AddRow(this, Resources.textIp, 1, netParams[1]);
            maskBox						= PanelLayout.AddRow(this, Resources.textNetmask, 2, netParams[2]);
            gwBox						= PanelLayout.AddRow(this, Resources.textGateway, 3, netParams[3]);
            // The OK button has DialogResult None, so a click doesn't close the dialog;
            // OkButtonClick decides.
            AcceptButton				= PanelLayout.AddButton(this, Resources.textOk, 120, 130);
            CancelButton				= PanelLayout.AddButton(this, Resources.textCancel, 228, 130, DialogResult.Cancel);
            (AcceptButton as Button).Click += new EventHandler(OkButtonClick);
        }

        void OkButtonClick(object sender, EventArgs e)
        {
            // TryParse fills these; the short-circuiting condition reaches NetParamsCheck only
            // after all three have parsed.
            IPAddress ip, mask, gateway;

            // CHECK THE NEW PARAMETERS
            if(!IPAddress.TryParse(ipBox.Text, out ip) || !IPAddress.TryParse(maskBox.Text, out mask) || !IPAddress.TryParse(gwBox.Text, out gateway)
               || !UtilityMethods.NetParamsCheck(ip.GetAddressBytes(), mask.GetAddressBytes(), gateway.GetAddressBytes(), isIpAddrPublic))
            {
                PopupMessage.ShowMessage(Resources.msgWrongParams);
                return;
            }

            Command.SetNetwork netCmd	= new Command.SetNetwork();
            // The command gets the parsed address's ToString text rather than the raw box text.
            netCmd.Network_address		= ip.ToString();
            netCmd.Network_mask			= mask.ToString();
            netCmd.Gateway_address		= gateway.ToString();

            if(!Command.Command.ExecuteCommand(netCmd))
            {
                PopupMessage.ShowMessage(Resources.msgCommandFail);
                return;
            }
            // Listeners run before the dialog closes.
            NewDiscoveryIpEvent?.Invoke();
            Close();
        }
    }
}

/*
 * A password prompt: OK sends the typed text in a VerifyPassword command and closes whatever the
 * outcome, so the caller has to ask the device whether the password was accepted.
 */
using System;
using System.Windows.Forms;
using DalviLia.Properties;

namespace DalviLia.Panels
{
    /// <summary>
    /// Asks the device password and sends it with VerifyPassword; the caller reads the outcome with
    /// GetPasswordStatus.
    /// </summary>
    public class PwFormPwOff : Form
    {
        private TextBox pwBox;

        public PwFormPwOff()
        {
            PanelLayout.SetDialog(this, Resources.textPassword, 330, 85);
            pwBox						= PanelLayout.AddRow(this, Resources.textPassword, 0);
            pwBox.UseSystemPasswordChar	= true;
            AcceptButton				= PanelLayout.AddButton(this, Resources.textOk, 120, 50);
            CancelButton				= PanelLayout.AddButton(this, Resources.textCancel, 228, 50, DialogResult.Cancel);
            (AcceptButton as Button).Click += new EventHandler(OkButtonClick);
        }

        void OkButtonClick(object sender, EventArgs e)
        {
            Command.VerifyPassword pwCmd	= new Command.VerifyPassword();

            pwCmd.Password				= pwBox.Text;
            // The boolean result is not read, and success and failure both lead to Close.
            Command.Command.ExecuteCommand(pwCmd);
            // Close on a modal dialog whose result is None sets DialogResult to Cancel, so
            // DialogResult doesn't tell OK from Cancel.
            Close();
        }
    }
}

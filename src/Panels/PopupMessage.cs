using System.Drawing;
using System.Windows.Forms;
using DalviLia.Configuration;
using DalviLia.Properties;

namespace DalviLia.Panels
{
    /// <summary>
    /// A message. With wait set it shows a running bar and no button, and its caller closes it;
    /// otherwise it is closed with OK.
    /// </summary>
    public class PopupMessage : Form
    {
        public PopupMessage(bool wait, string text)
        {
            PanelLayout.SetDialog(this, ConfigTable.vendorList[Config.VendorCode].SwName, 380, 110);
            Controls.Add(new Label { Text = text ?? "", Location = new Point(10, 10), Size = new Size(360, 55), TextAlign = ContentAlignment.MiddleCenter });

            if(wait)
            {
                ControlBox				= false;
                Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(40, 75), Size = new Size(300, 20) });
            }
            else
                AcceptButton			= PanelLayout.AddButton(this, Resources.textOk, 145, 75, DialogResult.OK);
        }

        public PopupMessage(string text) : this(false, text)
        {
        }

        /// <summary>
        /// Shows the message modally and disposes it.
        /// </summary>
        public static void ShowMessage(string text)
        {
            PopupMessage msg			= new PopupMessage(text);

            msg.ShowDialog();
            msg.Dispose();
        }
    }
}

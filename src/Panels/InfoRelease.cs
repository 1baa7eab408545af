/*
 * An about box that looks up the vendor entry for Config.VendorCode and shows the software name,
 * Config.swVer and the company on three centred lines, with an OK button.
 */
using System.Drawing;
using System.Windows.Forms;
using DalviLia.Configuration;
using DalviLia.Properties;

namespace DalviLia.Panels
{
    /// <summary>
    /// Software name, version and vendor.
    /// </summary>
    public class InfoRelease : Form
    {
        public InfoRelease()
        {
            VendorConfig vendor			= ConfigTable.vendorList[Config.VendorCode];

            PanelLayout.SetDialog(this, Resources.titleInfo, 300, 130);
            // The MainForm test expects exactly this three-line layout.
            Controls.Add(new Label { Text = vendor.SwName + "\nVer. " + Config.swVer + "\n" + vendor.VendorCompany, Location = new Point(10, 10), Size = new Size(280, 70), TextAlign = ContentAlignment.MiddleCenter });
            AcceptButton				= PanelLayout.AddButton(this, Resources.textOk, 105, 95, DialogResult.OK);
        }
    }
}

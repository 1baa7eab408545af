/*
 * Layout helpers shared by dialogs built in code. SetDialog fixes the title, client size, border
 * and centring, while AddRow and AddButton add controls at computed or given positions. AddRow
 * reads form.ClientSize, so SetDialog has to run before it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalviLia.Panels
{
    /// <summary>
    /// Places the captions, boxes and buttons of the panels built in code.
    /// </summary>
    internal static class PanelLayout
    {
        public static void SetDialog(Form form, string title, int width, int height)
        {
            form.Text					= title;
            form.ClientSize				= new Size(width, height);
            form.FormBorderStyle		= FormBorderStyle.FixedDialog;
            form.MaximizeBox			= false;
            form.MinimizeBox			= false;
            form.ShowInTaskbar			= false;
            form.StartPosition			= FormStartPosition.CenterParent;
        }

        public static TextBox AddRow(Form form, string caption, int row, string value = "")
        {
            TextBox box					= new TextBox();

            // Rows are 30 px apart, with the caption 3 px below its box's top: row 2 puts the
            // label at y 75 and the box at y 72.
            form.Controls.Add(new Label { Text = caption, Location = new Point(12, 15 + row * 30), AutoSize = true });
            box.Text					= value;
            box.Location				= new Point(120, 12 + row * 30);
            // The box runs from x 120 to 12 px short of the right edge, which gives 198 px in a
            // 330-wide dialog.
            box.Width					= form.ClientSize.Width - 132;
            form.Controls.Add(box);
            return box;
        }

        public static Button AddButton(Form form, string text, int x, int y, DialogResult result = DialogResult.None)
        {
            // The default None leaves closing to a click handler; passing OK or Cancel makes the
            // button close the dialog itself.
            Button button				= new Button { Text = text, Location = new Point(x, y), Width = 90, DialogResult = result };

            form.Controls.Add(button);
            return button;
        }
    }
}

/*
 * Static helpers shared across the program. They cover string splicing and reply splitting for
 * command answers, bit rotations as extension methods, and channel-count to bitmask mapping. Also
 * included are IPv4 parameter validation, launching external processes, and owner-draw handlers
 * for ListView controls and a gradient Panel background. The methods keep no state of their own.
 * NetParamsCheck relies on LocalMachineIPMgt.NetCalc for the subnet comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DalviLia.TcpConnect;

namespace DalviLia.Common
{
    public static class UtilityMethods
    {
        /// <summary>
        /// Throws if pos plus length runs past the end of Text. Example: "abcdef" with "XY", pos 2
        /// and length 1 drops "c" to give "abdef", then inserts to give "abXYdef".
        /// </summary>
        public static string StringReplacer(string Text, string newString, int pos, int length)
        {
            //inserisce newString in Testo alla posizione pos eliminando length caratteri dal testo stesso
            StringBuilder strB = new StringBuilder(Text);

            strB.Remove(pos, length);
            strB.Insert(pos, newString);

            return strB.ToString();
        }
        public static string StringReplacerAfter(string Text, string newString, string delimiter)
        {
            //Elimina il testo successivo al primo delimitatore trovato partendo dalla fine della prima stringa e ci inserisce newString
            StringBuilder strB = new StringBuilder(Text);

            // Only the first character of the delimiter is kept. For "a=b c" with "=" and "new",
            // pos is 1, everything after index 1 is removed, giving "a=", and then " new" is
            // appended. Text without the delimiter is returned unchanged.
            int pos = Text.IndexOf(delimiter);//Find index of delimiter new string
            if (pos >= 0)
            {
                //Get Part Before delimiter
                if (pos < strB.Length - 1)
                {
                    strB.Remove(pos + 1, strB.Length - pos - 1);
                }
                strB.Append(" " + newString);
            }
            return strB.ToString();
        }
        /// <summary>
        /// Used by Command.ReceiveAns. "OK 4, 7" splits into "OK 4" and " 7". "OK" is removed from
        /// the first field and leading spaces are trimmed, giving "4" and "7". An input with no
        /// separator gives a one-element array.
        /// </summary>
        public static string[] StrSplit(string inputStr, char separator)
        {
            string[] splitStr = inputStr.Split(new char[] { separator });
            if (splitStr[0].Contains("OK"))
                splitStr[0] = splitStr[0].Replace("OK", "");
            for (int i = 0; i < splitStr.Length; i++)
            {
                splitStr[i] = splitStr[i].TrimStart();
            }
            return splitStr;
        }

        /// <summary>
        /// C# masks a 32-bit shift count to its low five bits, so a count of 0 or 32 returns the
        /// value unchanged.
        /// </summary>
        public static UInt32 IntRotateLeft(this UInt32 value, int count)
        {
            return (value << count) | (value >> (32 - count));
        }
        public static UInt32 IntRotateRight(this UInt32 value, int count)
        {
            return (value >> count) | (value << (32 - count));
        }
        /// <summary>
        /// The value is widened to int before shifting, and the cast drops bits above 16. For
        /// 0x8001 rotated left by 1: 0x10002 | 0x0001 truncates to 0x0003.
        /// </summary>
        public static UInt16 ShortRotateLeft(this UInt16 value, int count)
        {
            count = (count & 15);
            return (UInt16)((value << count) | (value >> (16 - count)));
        }
        public static UInt16 ShortRotateRight(this UInt16 value, int count)
        {
            count = (count & 15);
            return (UInt16)((value >> count) | (value << (16 - count)));
        }
        /// <summary>
        /// Same scheme on 8 bits. 0x81 rotated left by 1 gives 0x102 | 0x01, which the cast reduces
        /// to 0x03.
        /// </summary>
        public static byte ByteRotateLeft(this byte value, int count)
        {
            count = (count & 7);
            return (byte)((value << count) | (value >> (8 - count)));
        }
        public static byte ByteRotateRight(this byte value, int count)
        {
            count = (count & 7);
            return (byte)((value >> count) | (value << (8 - count)));
        }

        /// <summary>
        /// Counts the low set bits of a contiguous mask given as a decimal string. For example, "7"
        /// (binary 111) gives 3. Any mask not listed, including non-contiguous ones such as "5",
        /// gives 0.
        /// </summary>
        public static int getActiveChValue(string mask)
        {
            int numCh = 0;
            switch (mask)
            {
                case "0":
                    numCh = 0;
                    break;
                case "1":
                    numCh = 1;
                    break;
                case "3":
                    numCh = 2;
                    break;
                case "7":
                    numCh = 3;
                    break;
                case "15":
                    numCh = 4;
                    break;
                default:
                    break;
            }
            return numCh;
        }

        /// <summary>
        /// Inverse of getActiveChValue. A count n gives 2^n − 1 as a string, so "3" gives "7".
        /// Counts above 4 or non-numeric input fall back to "0".
        /// </summary>
        public static string GetChMask(string chNum)//La mask deve essere nel formato ED ATTUALMENTE persiste a prescindere dal numero dei canali, modificare al bisogno.
        {
            string chMask = "0";

            switch (chNum)
            {
                case "0":
                    chMask = "0";
                    break;
                case "1":
                    chMask = "1";
                    break;
                case "2":
                    chMask = "3";
                    break;
                case "3":
                    chMask = "7";
                    break;
                case "4":
                    chMask = "15";
                    break;
                default:
                    break;
            }
            return chMask;
        }

        public static string getNetString(byte[] parValue)
        {
            string tempStr = "";

            for (int i = 0; i < parValue.Length; i++)
            {
                tempStr = tempStr + parValue[i].ToString() + '.';
            }

            return tempStr.TrimEnd('.');
        }
        /// <summary>
        /// Reads address[0..2] and mask[0..1] directly, so both arrays need at least that many
        /// bytes. Gateway must be long enough for NetCalc.
        /// </summary>
        public static bool NetParamsCheck(byte[] address, byte[] mask, byte[] gateway, bool isIpAddrPublic)
        {
            //Controllo degli ip "Malfunzionanti"
            if (address[0] == 0 || address[0] == 127)
                return false;

            // Also rejected by the checks around this one: first octets 0, 127 and 224 or above,
            // and the prefixes 169.254, 192.0.2, 192.88.99, 198.18 and 198.19.
            if (address[0] == 169 && address[1] == 254)
                return false;

            if (address[0] == 192 && address[1] == 0 && address[2] == 2)
                return false;

            if (address[0] == 192 && address[1] == 88 && address[2] == 99)
                return false;

            if (address[0] == 198)
                if (address[1] >= 18 && address[1] <20)
                    return false;

            if (address[0] >= 224)
                return false;

            //Controllo IP in ranges corretti
            if ((isIpAddrPublic == false) && (address[0] != 10) && (address[0] != 172 || (address[1]<16 || address[1] >= 32)) && (address[0] != 192 || address[1] != 168))
                return false;

            //Controllo Mask
            if (mask[0] != 255 || mask[1] != 255)
                return false;

            string binaryString = "";
            foreach (byte value in mask)
            {
                binaryString += Convert.ToString(value, 2).PadLeft(8, '0');
            }
            if (!Regex.IsMatch(binaryString, @"^[1]+[0]+$"))
            {
                return false;
            }

            //Controllo se stessa sottorete

            int[] tmpNetDevice = LocalMachineIPMgt.NetCalc(address, mask);
            // Address and gateway must give the same network under the mask, checked element by
            // element below.
            int[] tmpNetGateway = LocalMachineIPMgt.NetCalc(gateway, mask);

            for (int i = 0; i < tmpNetDevice.Length; i++)
            {
                if (tmpNetDevice[i] != tmpNetGateway[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Tab names must parse as a byte, 0..255, or Convert throws. Equal names return 0.
        /// </summary>
        public static int TabNameComparison(TabPage x, TabPage y)
        {
            //Realizza una comparazione basata sui nomi della tab. Utile per l'ordinamento delle stesse.
            if (Convert.ToByte(x.Name) > Convert.ToByte(y.Name))
                return 1;
            else if (Convert.ToByte(x.Name) < Convert.ToByte(y.Name))
                return -1;
            else return 0;
        }

        /// <summary>
        /// UseShellExecute with the "runas" verb asks the shell to start the program elevated. The
        /// call returns as soon as the process starts and exposes no output or exit code.
        /// </summary>
        public static void ExecuteCommandLine(string file, string arguments = "")
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas"; //Run As Administrator
            startInfo.FileName = file;
            startInfo.Arguments = arguments;
            Process.Start(startInfo);

        }

        /// <summary>
        /// The caller owns the returned reader and must read it to get the program's output.
        /// Nothing here waits for the process to exit.
        /// </summary>
        public static System.IO.StreamReader ExecuteCommandLineWithOut(string file, string arguments = "")
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.Verb = "runas"; //Ignored: redirecting the output needs UseShellExecute false
            startInfo.FileName = file;
            startInfo.Arguments = arguments;
            return (Process.Start(startInfo).StandardOutput);
        }


        #region ListView Helper
        /// <summary>
        /// Draws the header cell as a light gray fill with a dark border and centered Tahoma 8
        /// text. Because it handles drawing itself, the ListView must be in owner-draw mode for
        /// this handler to take effect.
        /// </summary>
        public static void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                e.Graphics.FillRectangle(Brushes.LightGray, e.Bounds);
                using (Pen border = new Pen(SystemColors.ControlDark))
                    e.Graphics.DrawRectangle(border, e.Bounds);
                using (Font headerFont = new Font("Tahoma", 8, FontStyle.Regular))
                {
                    e.Graphics.DrawString(e.Header.Text, headerFont, Brushes.Black, e.Bounds, sf);
                }
            }
        }

        /// <summary>
        /// Paints a light blue background for selected items, then the item image 20 pixels in and
        /// a quarter of the row height down, then a checkbox at offset 4,4 when the list shows
        /// checkboxes. Text is left to listView_DrawSubItem.
        /// </summary>
        public static void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                using (SolidBrush brush = new SolidBrush(Color.LightBlue))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
            if (e.Item.ImageIndex >= 0)
            {
                e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], (new PointF(e.Item.Bounds.X + 20, e.Item.Bounds.Y + e.Item.Bounds.Height / 4)));
            }
            if (e.Item.ListView.CheckBoxes)
            {
                System.Windows.Forms.VisualStyles.CheckBoxState imageState = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                if (e.Item.Checked)
                {
                    imageState = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.X + 4, e.Bounds.Y + 4), imageState);
                }
                else
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.X + 4, e.Bounds.Y + 4), imageState);
            }
        }

        /// <summary>
        /// Centers each cell's text in Tahoma 8. It uses white text on selected rows so it stays
        /// readable over the blue fill from listView_DrawItem, and black otherwise.
        /// </summary>
        public static void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            using (StringFormat cellFormat = new StringFormat())
            {
                cellFormat.Alignment = StringAlignment.Center;
                cellFormat.LineAlignment = StringAlignment.Center;
                using (Font cellFont = new Font("Tahoma", 8, FontStyle.Regular))
                {
                    if (e.Item.Selected)
                    {
                        e.Graphics.DrawString(e.SubItem.Text, cellFont, Brushes.White, e.Bounds, cellFormat);
                    }
                    else
                        e.Graphics.DrawString(e.SubItem.Text, cellFont, Brushes.Black, e.Bounds, cellFormat);

                }
            }
        }
        #endregion

        #region Panel Helper
        /// <summary>
        /// The sender must be a Panel or the cast throws. Fills the whole client area with a
        /// left-to-right gradient from white to blue.
        /// </summary>
        public static void FillGradientBackground(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(p.ClientRectangle, Color.White, Color.Blue, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(b, p.ClientRectangle);
            }
        }
        #endregion
    }

}

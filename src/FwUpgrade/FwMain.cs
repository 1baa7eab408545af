/*
 * Runs a firmware upgrade inside a modal dialog. When the form is first shown, a BackgroundWorker
 * loads the named resource's bytes and sends UpgradeStart with their length. It then streams the
 * bytes as hex blocks and polls UpgradeStatus until the write status is 3 or 4. Each progress
 * report carries a five-int state array, which UpgradeProgress turns into the bar and three labels
 * on the UI thread. UpgradeJobDone enables Close, the only way out since the control box is
 * removed, and shows a text when the job threw or left a non-null Result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DalviLia.Command;
using DalviLia.Configuration;
using DalviLia.Panels;
using DalviLia.Properties;

namespace DalviLia.FwUpgrade
{
    /// <summary>
    /// Sends one firmware of Properties.FirmwareFiles to the connected device and follows its
    /// write until it ends.
    /// </summary>
    public class FwMain : Form
    {
        // BYTES SENT WITH EACH UPGRADEWRITEBLOCK
        private const int			blockSize						= 256;
        /// <summary>
        /// The three handlers are attached in the constructor, and RunWorkerAsync is called from
        /// Shown, which fires only the first time the form is displayed.
        /// </summary>
        private BackgroundWorker	upgWorker						= new BackgroundWorker();
        /// <summary>
        /// This is the key into FirmwareFiles and is also shown in the title; it is set only in the
        /// constructor and is read by the job off the UI thread.
        /// </summary>
        private string				fileName;
        private ProgressBar			progressBar;
        private Label				transferLabel, writeLabel, lastLabel;
        private Button				closeButton;

        public FwMain(string fileName)
        {
            this.fileName						= fileName;
            PanelLayout.SetDialog(this, Resources.titleUpgrade + " - " + fileName, 400, 160);
            // Without a control box the dialog can't be left until UpgradeJobDone enables
            // closeButton.
            ControlBox							= false;
            progressBar							= new ProgressBar { Location = new Point(12, 12), Size = new Size(376, 22) };
            transferLabel						= new Label { Location = new Point(12, 45), AutoSize = true };
            writeLabel							= new Label { Location = new Point(12, 70), AutoSize = true };
            lastLabel							= new Label { Location = new Point(12, 95), AutoSize = true };
            Controls.AddRange(new Control[] { progressBar, transferLabel, writeLabel, lastLabel });
            closeButton							= PanelLayout.AddButton(this, Resources.textClose, 298, 125, DialogResult.OK);
            closeButton.Enabled					= false;

            upgWorker.WorkerReportsProgress		= true;
            upgWorker.DoWork					+= new DoWorkEventHandler(UpgradeJob);
            upgWorker.ProgressChanged			+= new ProgressChangedEventHandler(UpgradeProgress);
            upgWorker.RunWorkerCompleted		+= new RunWorkerCompletedEventHandler(UpgradeJobDone);
            // The job starts only once the dialog is on screen, so progress lands on visible
            // controls.
            Shown								+= delegate { upgWorker.RunWorkerAsync(); };
        }

        /// <summary>
        /// Runs off the UI thread. Result is null when the write ends well, else the text to show.
        /// </summary>
        private void UpgradeJob(object sender, DoWorkEventArgs e)
        {
            // GetObject returns null for an unknown name; the following file.Length then throws,
            // and the worker hands the exception to UpgradeJobDone as e.Error.
            byte[] file							= (byte[])FirmwareFiles.ResourceManager.GetObject(fileName);
            UpgradeStart startCmd				= new UpgradeStart();
            UpgradeStatus statusCmd				= new UpgradeStatus();
            int[] state;

            // This failure text is preset so that each early return below reports a command
            // failure; only the final assignment replaces it.
            e.Result							= Resources.msgCommandFail;
            startCmd.Password					= Config.defPw;
            startCmd.File_length				= file.Length.ToString();
            if(!Command.Command.ExecuteCommand(startCmd))
                return;

            // FILE TRANSFER
            for (int pos = 0; pos < file.Length; pos += blockSize)
            {
                UpgradeWriteBlock blockCmd		= new UpgradeWriteBlock();
                // This is the percentage of bytes sent once this block is done, multiplied before
                // dividing so integer math stays in 0..100: a 600-byte file gives 42, 85, then
                // 100.
                int perc						= 100 * Math.Min(pos + blockSize, file.Length) / file.Length;

                blockCmd.Password				= Config.defPw;
                // The last block can be short: for 600 bytes, pos 512 sends 88 bytes. BitConverter
                // writes "0A-FF-…", and dropping the dashes leaves two hex digits per byte, so a
                // full block becomes 512 characters.
                blockCmd.File_segment			= BitConverter.ToString(file, pos, Math.Min(blockSize, file.Length - pos)).Replace("-", "");
                if(!Command.Command.ExecuteCommand(blockCmd))
                    return;
                // The array uses the same order as the status poll, with transfer status 1, the
                // transfer percent, and zeros for the write fields; the bar follows the transfer
                // percent.
                upgWorker.ReportProgress(perc, new int[] { 1, perc, 0, 0, 0 });
            }

            // WRITE STATUS UNTIL OK OR FAIL
            statusCmd.Password					= Config.defPw;
            // The worker sleeps before every poll, so the first status read comes
            // Config.refreshTime after the last block.
            do
            {
                Thread.Sleep(Config.refreshTime);
                if(!Command.Command.ExecuteCommand(statusCmd))
                    return;
                // A non-numeric field makes int.Parse throw, which ends the job through e.Error
                // instead of the failure text.
                state							= Array.ConvertAll(new string[] { statusCmd.Transfer_status, statusCmd.Transfer_perc, statusCmd.Installation_status, statusCmd.Installation_perc, statusCmd.Last_update }, int.Parse);
                // From here on the bar follows the write percent, state[3].
                upgWorker.ReportProgress(state[3], state);
            }
            while (state[2] != 3 && state[2] != 4);

            // Status 3 leaves Result null, which means success; status 4 puts the write-status
            // text at index 4 as the message.
            e.Result							= (state[2] == 3) ? null : ConfigTable.fwWriteStatus[4];
        }

        /// <summary>
        /// UserState: transfer status, transfer %, write status, write %, last update.
        /// </summary>
        private void UpgradeProgress(object sender, ProgressChangedEventArgs e)
        {
            // Except for the percents, each status value is used as an index into a ConfigTable
            // array, so it must lie within that table.
            int[] state							= (int[])e.UserState;

            progressBar.Value					= e.ProgressPercentage;
            transferLabel.Text					= Resources.textTransfer + ": " + ConfigTable.fwTransferStatus[state[0]] + " " + state[1] + "%";
            writeLabel.Text						= Resources.textWrite + ": " + ConfigTable.fwWriteStatus[state[2]] + " " + state[3] + "%";
            lastLabel.Text						= Resources.textLastUpdate + ": " + ConfigTable.fwLastStatus[state[4]];
        }

        private void UpgradeJobDone(object sender, RunWorkerCompletedEventArgs e)
        {
            closeButton.Enabled					= true;
            // Result is read only when Error is null; reading Result on a worker that threw raises
            // an exception of its own.
            if(e.Error != null || e.Result != null)
                PopupMessage.ShowMessage((e.Error != null) ? e.Error.Message : (string)e.Result);
        }
    }
}

/*
 * Finds devices by UDP broadcast and lets the user check and update their firmware. Discovery runs
 * on a background worker, and its answers fill the device list. Choosing a row opens a TCP
 * connection to that device, reads its version and compares it with the firmware files built into
 * the program as resources. The update, reboot, reset-to-default and IP actions all go through a
 * password check. CheckDisplayUpdate sets the shared fields fileHwVer, fileSwVer and
 * SelectedFilename, which the update handlers read afterwards. A hidden key sequence shows the
 * remote-connection group, and remoteMode stops the lost-connection handler from reconnecting
 * while a remote device is being handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Threading;
using DalviLia.Debugging;
using DalviLia.TcpConnect;
using DalviLia.Properties;
using DalviLia.Panels;
using DalviLia.Command;
using DalviLia.Common;
using DalviLia.Configuration;
namespace DalviLia
{
	
	public partial class MainForm : Form
	{
		/// <summary>
		/// ThreadJob runs discovery on a pool thread through this worker. ThreadJobDone then
		/// handles the result on the UI thread, so only ThreadJobDone touches controls.
		/// </summary>
		private BackgroundWorker	bkgWorker							= new BackgroundWorker();
		/// <summary>
		/// This is the wait dialog for the current discovery. RefrButtonClick must assign it before
		/// the worker finishes, because ThreadJobDone closes whatever instance is stored here.
		/// </summary>
		private PopupMessage 		popup;
		/// <summary>
		/// ThreadJob fills this with the raw comma-separated discovery answers, and ThreadJobDone
		/// reads it.
		/// </summary>
		private string[]			ansArr;
		private TcpCom				localSocket;
		private bool 				remoteMode;
		/// <summary>
		/// CheckDisplayUpdate writes these as "HH.LL" text when a matching firmware resource is
		/// found. The update-state display reads them.
		/// </summary>
		private string				fileHwVer,fileSwVer;
		/// <summary>
		/// This holds the address of the last device connected from the list, and it is set only
		/// after a successful connect. LostConnectionHandler uses it to reconnect.
		/// </summary>
		private string 				currAddress;
		/// <summary>
		/// This is the firmware resource key chosen by CheckDisplayUpdate. It is passed to the
		/// upgrade form.
		/// </summary>
		private string 				SelectedFilename;
        // PASSWORD COMMAND
        private GetPasswordStatus   getPw;
        // REMOTE DEVICE CONNECTION
		private RemoteConnect 		remConn;
		// USE TO ENABLE REMOTE ACCESS
		private string 				keysComb;
		/// <summary>
		/// The timer clears keysComb after 2 s with no key press, so the hidden sequence has to be
		/// typed without long pauses.
		/// </summary>
		private System.Windows.Forms.Timer keyTimer;
        
        /// <summary>
        /// Icon, logo, name and title all come from the vendor entry picked by Config.VendorCode.
        /// The info button appears only for vendor code 0.
        /// </summary>
        public MainForm()
		{
			InitializeComponent();

			// SET ICON
            this.Icon						= ConfigTable.vendorList[Config.VendorCode].IcoName;

			// SET LOGO
			logoBox.Image					= ConfigTable.vendorList[Config.VendorCode].LogoImg;

			// SET VERSION
			verLabel.Text					= "Ver. " + Config.swVer;

			// SET SW NAME
			swLabel.Text					= ConfigTable.vendorList[Config.VendorCode].SwName;

            // SET INFO BUTTON
            infoBtn.Visible                 = Config.VendorCode == 0;

			// SET FORM TITLE
			this.Text						= ConfigTable.vendorList[Config.VendorCode].SwName + " - Ver. " + Config.swVer;

			bkgWorker.DoWork				+= new DoWorkEventHandler(ThreadJob);
			bkgWorker.RunWorkerCompleted	+= new RunWorkerCompletedEventHandler(ThreadJobDone);
			
			// REMOTE CONNECTION INITIALIZATION
			localSocket						= new TcpCom();
			// This is a static event, so the subscription is shared across TcpCom use.
			// remoteBtn_Click and RemoteUpdate remove and re-add it around the remote session.
			TcpCom.LostConnectionEvent		+= new Common.Common.TcpNotify(LostConnectionHandler);
			// VERSION DISPLAY CLEARING
			fileHwVer						= "";
			fileSwVer						= "";
			
            getPw                           = new GetPasswordStatus();
			remoteMode						= false;
			
			// NET KEYS CLEARING
			keysComb						= "";
			keyTimer						= new System.Windows.Forms.Timer();
			keyTimer.Interval				= 2000;
			keyTimer.Tick					+= new EventHandler(keyTimerTick);
			
			// ENABLE REFRESH BUTTON
			AcceptButton					= refrButton;
		}
		
		
		// ********************************************** //
		// FUNCTIONS
		// ********************************************** //

		private void RefrButtonClick(object sender, EventArgs e)
		{
			// The popup is created before the worker starts. ShowDialog then blocks here until
			// ThreadJobDone closes it, which keeps the user from acting during discovery.
			popup								= new PopupMessage(true, Resources.msgListRefresh);    
			popup.StartPosition					= FormStartPosition.CenterParent;
			
			bkgWorker.RunWorkerAsync();
			popup.ShowDialog();
		}
		
		
		/// <summary>
		/// Runs discovery again the same way a Refresh click does.
		/// </summary>
		void RefreshTimerTick(object sender, EventArgs e)
		{
			Debugger.ManageEvent("Timer elapsed",(int)Debugger.severity.error,"RefreshTimerTick");
			RefrButtonClick(null,null);
		}
		
		/// <summary>
		/// The controls are reset first because this event also fires when the selection is
		/// cleared, for example when ThreadJobDone empties the list. On an empty selection, the
		/// panel is left blank.
		/// </summary>
		void deviceList_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			remoteMode							= false;
			
			// FORCE SELECTION RESET
			ipButton.Enabled					= false;
			rebootButton.Enabled				= false;
			updateButton.Enabled				= false;
			defButton.Enabled                   = false;
			swBox.Text							= "-";
			swAvBox.Text						= "-";
			hwBox.Text							= "-";
			hwAvBox.Text						= "-";
			updateStateLabel.Text				= "-";
			
			telltale.BackColor					= Color.DarkGray;
			
			// CHECK IF ONE DEVICE HAVE BEEN SELECTED
			if((sender as ListView).SelectedIndices.Count != 0)
			{   
				// Subitem 8 is the software-version column and subitem 7 the hardware one, because
				// column 0 is the empty column at the front. Both get a leading "0" for display.
				swBox.Text						= "0" + (sender as ListView).SelectedItems[0].SubItems[8].Text;
				hwBox.Text						= "0" + (sender as ListView).SelectedItems[0].SubItems[7].Text;
				ipButton.Enabled				= true;
                
				// Any earlier device connection is closed before a connection to the new selection
				// is opened.
				if(localSocket.Connected)
					TcpCom.CloseConnection();
				
				// STOP CONNECTION IF ADDRESS OUT OF PC NETWORK		
				if((sender as ListView).SelectedItems[0].ForeColor == ConfigTable.outNetBackColor)
				{
					PopupMessage notNetwork		= new PopupMessage(Resources.msgDeviceNotNetwork);
					
					Debugger.ManageEvent("Cannot connect to " + (sender as ListView).SelectedItems[0].SubItems[3].Text + " - out of PC network",(int)Debugger.severity.error,"deviceList_SelectedIndexChanged");
					notNetwork.ShowDialog();
					notNetwork.Dispose();
					return;
				}
				
				if(!localSocket.Connect((sender as ListView).SelectedItems[0].SubItems[3].Text, Config.defTcpPort, false))
				{
					PopupMessage notReady		= new PopupMessage(Resources.msgDeviceNotAnswer);
					
					Debugger.ManageEvent("Cannot connect to " + (sender as ListView).SelectedItems[0].SubItems[3].Text + " - Not ready device",(int)Debugger.severity.error,"deviceList_SelectedIndexChanged");
					notReady.ShowDialog();
					notReady.Dispose();
					return;
				}
				
				currAddress							= (sender as ListView).SelectedItems[0].SubItems[3].Text;
				
				GetVersion 							verCmd = new GetVersion();
				if(!Command.Command.ExecuteCommand(verCmd))
				{
					PopupMessage answerErrMsg		= new PopupMessage(Resources.msgDeviceNotAnswer);
					
					answerErrMsg.ShowDialog();
					answerErrMsg.Dispose();
					return;
				}

				rebootButton.Enabled				= true;
                defButton.Enabled                   = true;
				// Result 1 means the file is newer than the device, 2 means the device is already
				// up to date, and 0 (the default branch) means no firmware file matches the
				// product.
				switch(CheckDisplayUpdate(verCmd.PCode,verCmd.Hw_version,verCmd.Sw_version))
				{
					
					// NOT AVAILABLE FIRMWARE                    
					default:
						updateButton.Enabled		= false;					
						swAvBox.Text				= "-";
						hwAvBox.Text				= "-";
						updateStateLabel.Text		= Resources.CheckNoFile;
						telltale.BackColor			= Color.Yellow;
						break;
						
					// UPDATE FIRMWARE    
					case 1:
						updateButton.Enabled		= true;
						updateButton.Focus();
						swAvBox.Text				= fileSwVer;
						hwAvBox.Text				= fileHwVer;
						updateStateLabel.Text		= Resources.CheckToUpdate;
						telltale.BackColor			= Color.Red;
						break;
						
					// DEVICE ALREADY UPDATED    
					case 2:
						updateButton.Enabled		= true;
						swAvBox.Text				= fileSwVer;
						hwAvBox.Text				= fileHwVer;
						updateStateLabel.Text		= Resources.CheckUpdated;		
						telltale.BackColor			= Color.Green;
						break;
				}
			}
		}
		
		void UpdateButtonClick(object sender, EventArgs e)
		{		
			// After the upgrade, the UI thread waits 2 s and then runs discovery again, so the
			// list shows the new versions.
			if(PasswordCheck())
			{
				FwUpgrade.FwMain upgradeForm			= new FwUpgrade.FwMain(SelectedFilename);    
				
				upgradeForm.ShowDialog();
				upgradeForm.Dispose();
				
				// UPDATE VERSIONS
				Thread.Sleep(2000);
				RefrButtonClick(null,null);
			}
		}
		
		void IpButtonClick(object sender, EventArgs e)
        {
			if (deviceList.SelectedIndices.Count != 0)
			{
				// Subitems 2 to 5 are the MAC, IP, netmask and gateway columns. This is because of
				// the empty column at index 0.
				string[] netParams			= new string[4] { 	deviceList.SelectedItems[0].SubItems[2].Text,	// mac
																deviceList.SelectedItems[0].SubItems[3].Text,	// ip
																deviceList.SelectedItems[0].SubItems[4].Text,	// netmask
																deviceList.SelectedItems[0].SubItems[5].Text};	// gateway
																
				IPSettingsPanel netFrm		= new IPSettingsPanel(true, netParams);
                
				netFrm.NewDiscoveryIpEvent	+= new Common.Common.NotifyEmpty(HandleIpChanged);
				netFrm.ShowDialog();
				netFrm.Dispose();
			}
		}
		
		void HandleIpChanged ()
		{
			// SHOW A WAIT MESSAGE BEFORE PROCEEDING WITH DISCOVERY PROCEDURE
			popup 								= new PopupMessage(true, null);    
			popup.StartPosition 				= FormStartPosition.CenterScreen;
			popup.Show(this);
			popup.Update();
			
			// NEEDS TO WAIT FOR THE DEVICE TO BE STARTED
			Thread.Sleep(10000);
			popup.Close();
			
			RefrButtonClick(null,null);
		}
        
        void RebootButtonClick(object sender, EventArgs e)
		{
			if(PasswordCheck())
			{
				Reboot rebootCmd				= new Reboot();
				
				// The password is checked before the confirmation. The result of the command is
				// not shown to the user.
				if(MessageBox.Show(Resources.msgConfirmOperation,Resources.captionAttention,MessageBoxButtons.YesNo) == DialogResult.Yes)
					Command.Command.ExecuteCommand (rebootCmd);
			}
		}
		
        private void DefButtonClick(object sender, EventArgs e)
        {
            if(PasswordCheck())
            {
                ResetDefault resetCmd			= new ResetDefault();
                
                if(MessageBox.Show(Resources.msgConfirmReset,Resources.captionAttention,MessageBoxButtons.YesNo) == DialogResult.Yes)
                    Command.Command.ExecuteCommand (resetCmd);
            }
        }

        void infoBtn_Click(object sender, EventArgs e)
		{
			InfoRelease			frmInfo	= new InfoRelease();
			
			frmInfo.ShowDialog();
			frmInfo.Dispose();
		}

		void MainFormShown(object sender, EventArgs e)
		{
			RefrButtonClick(null,null);
		}
		
		void remoteBtn_Click(object sender, EventArgs e)
		{
			// BYPASS LOST CONNECTION EVENT
			TcpCom.LostConnectionEvent		-= new Common.Common.TcpNotify(LostConnectionHandler);
	
			remConn							= new RemoteConnect();
			remConn.StartPosition			= FormStartPosition.CenterScreen;
			remConn.remoteDeviceEvent		+= new Common.Common.NotifyStringArray(RemoteUpdate);
			
			remConn.ShowDialog();
			remConn.Dispose();
			// RESET EVENT ALSO WHEN NO DEVICE WAS SELECTED, WITHOUT SUBSCRIBING TWICE
			TcpCom.LostConnectionEvent		-= new Common.Common.TcpNotify(LostConnectionHandler);
			TcpCom.LostConnectionEvent		+= new Common.Common.TcpNotify(LostConnectionHandler);
		}
		
		/// <summary>
		/// The array holds the product code, hardware version and software version at indexes 0, 1
		/// and 2. Setting remoteMode makes LostConnectionHandler skip reconnecting to the list
		/// device. The upgrade runs only for result 1 and after a password check. The other results
		/// only show a message.
		/// </summary>
		void RemoteUpdate(string[] remoteVersion)
		{
			bool updateMode;
			
			// RESET EVENT
			TcpCom.LostConnectionEvent		+= new Common.Common.TcpNotify(LostConnectionHandler);			
			
			remoteMode						= true;
			switch(CheckDisplayUpdate(remoteVersion[0],remoteVersion[1],remoteVersion[2]))
			{	
				default:
					PopupMessage notAvailable		= new PopupMessage(Resources.CheckNoFile);
					updateMode						= false;
					
					notAvailable.ShowDialog();
					notAvailable.Dispose();
					break;
					
				case 1:
					updateMode						= true;
					break;
					
				case 2:
					PopupMessage alreadyUpdated		= new PopupMessage(Resources.CheckUpdated);
					updateMode						= false;
					
					alreadyUpdated.ShowDialog();
					alreadyUpdated.Dispose();
					break;
			}
			
			// PROCEED IF UPDATE NEEDED AND PASSWORD ACCEPTED
			if(updateMode && PasswordCheck())
			{
				// UPDATE PROCEDURE
				FwUpgrade.FwMain upgradeForm			= new FwUpgrade.FwMain(SelectedFilename);
				
				upgradeForm.ShowDialog();
				upgradeForm.Dispose();
			}
		}
		
        /// <summary>
        /// This runs on the worker thread and must not touch controls. An exception thrown here
        /// reaches ThreadJobDone as e.Error.
        /// </summary>
        private void ThreadJob(object sender, DoWorkEventArgs e)
		{
			UdpBroadcastCom	udpCom			= new UdpBroadcastCom();
			
			udpCom.Discovery();
			ansArr							= udpCom.ListenToAnswer();
			udpCom.TerminateConn();
		}
		
		private void ThreadJobDone(object sender, RunWorkerCompletedEventArgs e)
		{				
			// A FAILED DISCOVERY LISTS NO DEVICE
			if(e.Error != null)
			{
				Debugger.ManageEvent("Discovery failed: " + e.Error.Message,(int)Debugger.severity.error,"ThreadJobDone");
				ansArr								= new string[0];
			}
			deviceList.SelectedItems.Clear();					
			deviceList.Items.Clear();
			// Sorting is turned off while the list is filled, so each new item is appended at the
			// end. The code relies on Items[Count - 1] being the item just added, and with
			// ascending sorting an Add would insert it in sorted order instead.
			deviceList.Sorting							= SortOrder.None;
			bool doubleDevice							= false;
			
			// A "," is put in front of each answer so that Split gives an empty field 0 for the
			// empty column. For example, "A, B" becomes ["", "A", "B"] after TrimStart.
			for (int i = 0; i < ansArr.Length; i++)
			{
				// EMPTY FIRST FIELD FOR THE FAKE COLUMN
				ansArr[i]					= "," + ansArr[i];
			    string[] msg				= ansArr[i].Split(',').Select(x => x.TrimStart(' ')).ToArray();
				
				// SKIP DISCOVERY AND SLIDESHOW ADVERTISING MESSAGES
				if(!(ansArr[i].Contains("DISCOVERY") || ansArr[i].Contains("SLIDESHOW")))
                {
					// CHECK IF THE DEVICE IS ALREADY PRESENT (HAPPENS WHEN IP ADDRESS SAME CLASS NETWORKS)
					if(deviceList.Items.Cast<ListViewItem>().Any(x => x.SubItems[2].Text == msg[2]))
					{
						doubleDevice				= true;
						Debugger.ManageEvent("Found duplicate answer from " + msg[2],(int)Debugger.severity.error,"ThreadJobDone");
					}
					else
					{
	                // ADD ANSWER TO THE TABLE
						deviceList.Items.Add(	new ListViewItem(msg));	                
					
					// GRAY DEVICE ADDRESSES OUT OF PC NETWORK    
					bool devInNetwork			= LocalMachineIPMgt.PingHost(deviceList.Items[deviceList.Items.Count - 1].SubItems[3].Text);
	                // A failed ping greys the row out. deviceList_SelectedIndexChanged refuses to
	                // connect to rows with this colour.
	                deviceList.Items[deviceList.Items.Count - 1].ForeColor = (devInNetwork) ? Color.Black : ConfigTable.outNetBackColor;
				}
			}
			}
			deviceList.Sorting							= SortOrder.Ascending;
			
			// JOB COMPLETED
			popup.Close();
			
			if (doubleDevice)
			{
				PopupMessage	doubleDeviceMessage		= new PopupMessage(Resources.msgTwoNetwork);
				
				doubleDeviceMessage.ShowDialog();
				doubleDeviceMessage.Dispose();
			}
		}

		/// <summary>
		/// The prefix is "P" plus the padded product code, and the first resource key in
		/// enumeration order that starts with it is chosen. The four characters after the first 'H'
		/// and the first 'S' become the file versions. For example, pCode "3.1" gives "P0301", and
		/// a key "P0301H0102S0205" gives "01.02" and "02.05". The method returns 1 if the device
		/// hardware or software is lower, 2 if both are equal or higher, and 0 if no key matches.
		/// </summary>
		private byte CheckDisplayUpdate(string pCode, string hwVer, string swVer)
		{
			string filter                           = "P" + CreateVerString(pCode);
			string keyEnt                           = "";
			bool matched                            = false;
			
			System.Globalization.CultureInfo info   = System.Globalization.CultureInfo.CurrentCulture;
			
			// SEARCH FOR RESOURCE FILE
			foreach (System.Collections.DictionaryEntry entry in Properties.FirmwareFiles.ResourceManager.GetResourceSet(info,true,true))
			{
				keyEnt							= entry.Key.ToString();
				Regex	r						= new Regex("^" + filter);
				
				if(r.IsMatch(keyEnt))
				{
					fileHwVer					= keyEnt.Substring(keyEnt.IndexOf('H') + 1,4);
					fileSwVer					= keyEnt.Substring(keyEnt.IndexOf('S') + 1,4);
					SelectedFilename			= keyEnt;
					matched						= true;
					break;
				}
			}
			
			// DISPLAY VERSIONS
			if(matched)
			{
				fileHwVer							= fileHwVer.Substring(0,2) + "." + fileHwVer.Substring(2,2);
				fileSwVer							= fileSwVer.Substring(0,2) + "." + fileSwVer.Substring(2,2);

				// GREATER OR DIFFERENT VERSION AVAILABLE
				if(!CompareVer(hwVer, fileHwVer)) return 1;
				
				if(!CompareVer(swVer, fileSwVer)) return 1;
					
				// FILE OR DEVICE ALREADY UPDATED
				return 2;
			}
			// NO VERSION AVAILABLE
			else
				return 0;
		}
		
		/// <summary>
		/// Each dot-separated part is padded to two characters and the parts are joined, so "3.12"
		/// becomes "0312". Parts longer than two characters stay as they are.
		/// </summary>
		private static string CreateVerString(string ver)
		{
			string[] verArr				= ver.Split('.');
			
			for (int i = 0; i < verArr.Length; i++)
			{
				// EXTENDING VERSION
				if(verArr[i].Length < 2) verArr[i]	= "0" + verArr[i];
			}
			return string.Concat(verArr);
		}

		/// <summary>
		/// Returns true when currVer is equal to or above storedVer, comparing the major part and
		/// then the minor part as bytes. For example, "1.5" against "01.04" gives 1 == 1 and 5
		/// &gt;= 4, so true. Each part must parse as 0–255, or Convert.ToByte throws.
		/// </summary>
		private bool CompareVer (string currVer,string storedVer)
		{
			if(Convert.ToByte(currVer.Split('.')[0]) > Convert.ToByte(storedVer.Split('.')[0])) return true;
			if(Convert.ToByte(currVer.Split('.')[0]) == Convert.ToByte(storedVer.Split('.')[0]))
			{
				if(Convert.ToByte(currVer.Split('.')[1]) >= Convert.ToByte(storedVer.Split('.')[1])) return true;
				return false;
			}
			return false;
		}
		
		/// <summary>
		/// Tries to reconnect to currAddress until it succeeds. The first five failures retry
		/// silently while count goes from 4 to 0. After that, each failure asks the user, and
		/// answering No stops trying.
		/// </summary>
		void LostConnectionHandler(string addr = null, string port = null)
		{
			if(!remoteMode)
			{
				byte count						= 4;
				PopupMessage	connectionLost	= new PopupMessage(true, Resources.msgConnectInProgress);
				connectionLost.StartPosition	= FormStartPosition.CenterScreen;
				
				connectionLost.Show();
				while(true)
				{
					if(localSocket.Connect(currAddress, Config.defTcpPort, false)) break;
					if(count > 0) count--;
					else if(MessageBox.Show(Resources.msgCannotConnect, Resources.captionAttention, MessageBoxButtons.YesNo) == DialogResult.No) break;
				}
				connectionLost.Close();
			}
		}
		
        /// <summary>
        /// Returns true straight away when the password is disabled or already valid. Otherwise it
        /// shows the password form, asks for the status again, and returns false if the command
        /// fails or the password is still invalid.
        /// </summary>
        private bool PasswordCheck()
        {
            // SEND  GET PASSWORD STATUS COMMAND
            if(!Command.Command.ExecuteCommand (getPw))
            {
                PopupMessage	commandFail	        = new PopupMessage(Resources.msgCommandFail);
						
                commandFail.ShowDialog();
                commandFail.Dispose();
                return false;
            }
							
            if (getPw.Pw_enable.Equals("1") && getPw.Pw_valid.Equals("0"))
            {
                PwFormPwOff  pwForm                 = new PwFormPwOff();
                pwForm.StartPosition                = FormStartPosition.CenterParent;
								
                pwForm.ShowDialog();
					
                // SEND  GET PASSWORD STATUS COMMAND
                if(!Command.Command.ExecuteCommand (getPw))
                {
                    PopupMessage	commandFail	    = new PopupMessage(Resources.msgCommandFail);
							
                    commandFail.ShowDialog();
                    commandFail.Dispose();
                    return false;
                }
								
                if (getPw.Pw_valid.Equals("0"))
                {
                    PopupMessage	        PwErr	    = new PopupMessage(Resources.FwFailedPw);
                    PwErr.ShowDialog();
                    PwErr.Dispose();	
                    return false;   
                }
            }
            return true;
        }
		
		/// <summary>
		/// KeyPreview lets the form see key presses before the focused control. Letter keys add
		/// their upper-case character, every key restarts the timer, and once the sequence ends
		/// with Config.keyCode the remote group stays visible.
		/// </summary>
		void MainFormKeyDown(object sender, KeyEventArgs e)
		{
			// LETTERS TYPED LESS THAN keyTimer's INTERVAL APART
			if(e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
				keysComb						+= (char)e.KeyValue;
			keyTimer.Stop();
			keyTimer.Start();
			
			if(keysComb.EndsWith(Config.keyCode))
				groupBox1.Visible				= true;
		}
		
		void keyTimerTick(object sender, EventArgs e)
		{
			// STOP TIMER
			keyTimer.Stop();
			keysComb							= "";
		}
		
	}
}

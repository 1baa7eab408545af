namespace DalviLia
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel basePanel;
		private System.Windows.Forms.TableLayoutPanel mainTableLayout;
		private System.Windows.Forms.Panel row3Panel;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox operBox;
		private System.Windows.Forms.Button rebootButton;
		private System.Windows.Forms.Button ipButton;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.Panel telltale;
		private System.Windows.Forms.Label updateStateLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox hwAvBox;
		private System.Windows.Forms.TextBox swAvBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox hwBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox swBox;
		private System.Windows.Forms.Panel row1Panel;
		private System.Windows.Forms.Label swLabel;
		private System.Windows.Forms.Label verLabel;
		private System.Windows.Forms.PictureBox logoBox;
		private System.Windows.Forms.Button defButton;
		private System.Windows.Forms.Button infoBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button remoteBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel row2Panel;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button refrButton;
		private System.Windows.Forms.ListView deviceList;
		private System.Windows.Forms.ColumnHeader fakeCol;
		private System.Windows.Forms.ColumnHeader typeCol;
		private System.Windows.Forms.ColumnHeader macCol;
		private System.Windows.Forms.ColumnHeader ipCol;
		private System.Windows.Forms.ColumnHeader netCol;
		private System.Windows.Forms.ColumnHeader gwCol;
		private System.Windows.Forms.ColumnHeader idCol;
		private System.Windows.Forms.ColumnHeader hvVer;
		private System.Windows.Forms.ColumnHeader swVer;
		private System.Windows.Forms.ColumnHeader serCol;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.basePanel = new System.Windows.Forms.Panel();
			this.mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.row3Panel = new System.Windows.Forms.Panel();
			this.infoBtn = new System.Windows.Forms.Button();
			this.verLabel = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.operBox = new System.Windows.Forms.GroupBox();
			this.defButton = new System.Windows.Forms.Button();
			this.rebootButton = new System.Windows.Forms.Button();
			this.ipButton = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.updateButton = new System.Windows.Forms.Button();
			this.telltale = new System.Windows.Forms.Panel();
			this.updateStateLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.hwAvBox = new System.Windows.Forms.TextBox();
			this.swAvBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.hwBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.swBox = new System.Windows.Forms.TextBox();
			this.row2Panel = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.refrButton = new System.Windows.Forms.Button();
			this.deviceList = new System.Windows.Forms.ListView();
			this.fakeCol = new System.Windows.Forms.ColumnHeader();
			this.typeCol = new System.Windows.Forms.ColumnHeader();
			this.macCol = new System.Windows.Forms.ColumnHeader();
			this.ipCol = new System.Windows.Forms.ColumnHeader();
			this.netCol = new System.Windows.Forms.ColumnHeader();
			this.gwCol = new System.Windows.Forms.ColumnHeader();
			this.idCol = new System.Windows.Forms.ColumnHeader();
			this.hvVer = new System.Windows.Forms.ColumnHeader();
			this.swVer = new System.Windows.Forms.ColumnHeader();
			this.serCol = new System.Windows.Forms.ColumnHeader();
			this.row1Panel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.remoteBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.logoBox = new System.Windows.Forms.PictureBox();
			this.swLabel = new System.Windows.Forms.Label();
			this.basePanel.SuspendLayout();
			this.mainTableLayout.SuspendLayout();
			this.row3Panel.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.operBox.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.row2Panel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.row1Panel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoBox)).BeginInit();
			this.SuspendLayout();
			// 
			// basePanel
			// 
			resources.ApplyResources(this.basePanel, "basePanel");
			this.basePanel.Controls.Add(this.mainTableLayout);
			this.basePanel.Name = "basePanel";
			// 
			// mainTableLayout
			// 
			resources.ApplyResources(this.mainTableLayout, "mainTableLayout");
			this.mainTableLayout.Controls.Add(this.row3Panel, 0, 2);
			this.mainTableLayout.Controls.Add(this.row2Panel, 0, 1);
			this.mainTableLayout.Controls.Add(this.row1Panel, 0, 0);
			this.mainTableLayout.Name = "mainTableLayout";
			this.mainTableLayout.TabStop = true;
			// 
			// row3Panel
			// 
			resources.ApplyResources(this.row3Panel, "row3Panel");
			this.row3Panel.Controls.Add(this.infoBtn);
			this.row3Panel.Controls.Add(this.verLabel);
			this.row3Panel.Controls.Add(this.groupBox3);
			this.row3Panel.Name = "row3Panel";
			// 
			// infoBtn
			// 
			resources.ApplyResources(this.infoBtn, "infoBtn");
			this.infoBtn.Name = "infoBtn";
			this.infoBtn.UseVisualStyleBackColor = true;
			this.infoBtn.Click += new System.EventHandler(this.infoBtn_Click);
			// 
			// verLabel
			// 
			resources.ApplyResources(this.verLabel, "verLabel");
			this.verLabel.Name = "verLabel";
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.operBox);
			this.groupBox3.Controls.Add(this.groupBox4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// operBox
			// 
			this.operBox.Controls.Add(this.defButton);
			this.operBox.Controls.Add(this.rebootButton);
			this.operBox.Controls.Add(this.ipButton);
			resources.ApplyResources(this.operBox, "operBox");
			this.operBox.Name = "operBox";
			this.operBox.TabStop = false;
			// 
			// defButton
			// 
			resources.ApplyResources(this.defButton, "defButton");
			this.defButton.Name = "defButton";
			this.defButton.UseVisualStyleBackColor = true;
			this.defButton.Click += new System.EventHandler(this.DefButtonClick);
			// 
			// rebootButton
			// 
			resources.ApplyResources(this.rebootButton, "rebootButton");
			this.rebootButton.Name = "rebootButton";
			this.rebootButton.UseVisualStyleBackColor = true;
			this.rebootButton.Click += new System.EventHandler(this.RebootButtonClick);
			// 
			// ipButton
			// 
			resources.ApplyResources(this.ipButton, "ipButton");
			this.ipButton.Name = "ipButton";
			this.ipButton.UseVisualStyleBackColor = true;
			this.ipButton.Click += new System.EventHandler(this.IpButtonClick);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.updateButton);
			this.groupBox4.Controls.Add(this.telltale);
			this.groupBox4.Controls.Add(this.updateStateLabel);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.hwAvBox);
			this.groupBox4.Controls.Add(this.swAvBox);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.hwBox);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.swBox);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// updateButton
			// 
			resources.ApplyResources(this.updateButton, "updateButton");
			this.updateButton.Name = "updateButton";
			this.updateButton.UseVisualStyleBackColor = true;
			this.updateButton.Click += new System.EventHandler(this.UpdateButtonClick);
			// 
			// telltale
			// 
			this.telltale.BackColor = System.Drawing.Color.DarkGray;
			this.telltale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.telltale, "telltale");
			this.telltale.Name = "telltale";
			// 
			// updateStateLabel
			// 
			resources.ApplyResources(this.updateStateLabel, "updateStateLabel");
			this.updateStateLabel.Name = "updateStateLabel";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// hwAvBox
			// 
			this.hwAvBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.hwAvBox, "hwAvBox");
			this.hwAvBox.Name = "hwAvBox";
			this.hwAvBox.ReadOnly = true;
			this.hwAvBox.TabStop = false;
			// 
			// swAvBox
			// 
			this.swAvBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.swAvBox, "swAvBox");
			this.swAvBox.Name = "swAvBox";
			this.swAvBox.ReadOnly = true;
			this.swAvBox.TabStop = false;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// hwBox
			// 
			this.hwBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.hwBox, "hwBox");
			this.hwBox.Name = "hwBox";
			this.hwBox.ReadOnly = true;
			this.hwBox.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// swBox
			// 
			this.swBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.swBox, "swBox");
			this.swBox.Name = "swBox";
			this.swBox.ReadOnly = true;
			this.swBox.TabStop = false;
			// 
			// row2Panel
			// 
			resources.ApplyResources(this.row2Panel, "row2Panel");
			this.row2Panel.Controls.Add(this.groupBox2);
			this.row2Panel.Name = "row2Panel";
			this.row2Panel.TabStop = true;
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.refrButton);
			this.groupBox2.Controls.Add(this.deviceList);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// refrButton
			// 
			resources.ApplyResources(this.refrButton, "refrButton");
			this.refrButton.Name = "refrButton";
			this.refrButton.UseVisualStyleBackColor = true;
			this.refrButton.Click += new System.EventHandler(this.RefrButtonClick);
			// 
			// deviceList
			// 
			resources.ApplyResources(this.deviceList, "deviceList");
			this.deviceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.fakeCol,
									this.typeCol,
									this.macCol,
									this.ipCol,
									this.netCol,
									this.gwCol,
									this.idCol,
									this.hvVer,
									this.swVer,
									this.serCol});
			this.deviceList.FullRowSelect = true;
			this.deviceList.GridLines = true;
			this.deviceList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.deviceList.HideSelection = false;
			this.deviceList.MultiSelect = false;
			this.deviceList.Name = "deviceList";
			this.deviceList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.deviceList.UseCompatibleStateImageBehavior = false;
			this.deviceList.View = System.Windows.Forms.View.Details;
			this.deviceList.SelectedIndexChanged += new System.EventHandler(this.deviceList_SelectedIndexChanged);
			// 
			// fakeCol
			// 
			resources.ApplyResources(this.fakeCol, "fakeCol");
			// 
			// typeCol
			// 
			resources.ApplyResources(this.typeCol, "typeCol");
			// 
			// macCol
			// 
			resources.ApplyResources(this.macCol, "macCol");
			// 
			// ipCol
			// 
			resources.ApplyResources(this.ipCol, "ipCol");
			// 
			// netCol
			// 
			resources.ApplyResources(this.netCol, "netCol");
			// 
			// gwCol
			// 
			resources.ApplyResources(this.gwCol, "gwCol");
			// 
			// idCol
			// 
			resources.ApplyResources(this.idCol, "idCol");
			// 
			// hvVer
			// 
			resources.ApplyResources(this.hvVer, "hvVer");
			// 
			// swVer
			// 
			resources.ApplyResources(this.swVer, "swVer");
			// 
			// serCol
			// 
			resources.ApplyResources(this.serCol, "serCol");
			// 
			// row1Panel
			// 
			resources.ApplyResources(this.row1Panel, "row1Panel");
			this.row1Panel.Controls.Add(this.groupBox1);
			this.row1Panel.Controls.Add(this.label1);
			this.row1Panel.Controls.Add(this.logoBox);
			this.row1Panel.Controls.Add(this.swLabel);
			this.row1Panel.Name = "row1Panel";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.remoteBtn);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// remoteBtn
			// 
			resources.ApplyResources(this.remoteBtn, "remoteBtn");
			this.remoteBtn.Name = "remoteBtn";
			this.remoteBtn.UseVisualStyleBackColor = true;
			this.remoteBtn.Click += new System.EventHandler(this.remoteBtn_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// logoBox
			// 
			this.logoBox.Image = global::DalviLia.Properties.Resources.logo;
			resources.ApplyResources(this.logoBox, "logoBox");
			this.logoBox.Name = "logoBox";
			this.logoBox.TabStop = false;
			// 
			// swLabel
			// 
			resources.ApplyResources(this.swLabel, "swLabel");
			this.swLabel.Name = "swLabel";
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.basePanel);
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Shown += new System.EventHandler(this.MainFormShown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFormKeyDown);
			this.basePanel.ResumeLayout(false);
			this.mainTableLayout.ResumeLayout(false);
			this.mainTableLayout.PerformLayout();
			this.row3Panel.ResumeLayout(false);
			this.row3Panel.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.operBox.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.row2Panel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.row1Panel.ResumeLayout(false);
			this.row1Panel.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

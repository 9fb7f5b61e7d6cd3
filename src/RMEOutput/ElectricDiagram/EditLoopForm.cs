/*
 * A modal dialog for editing one loop record. On load it fills each combo box from a
 * caller-supplied dictionary of item lists, then shows the loop's current values. On OK it copies
 * the combo texts back into LoopInfo and writes each combo's items back into the same dictionary
 * lists. Callers must set SwitchBox and DicComboBoxUserData before showing the form, because Load
 * reads both without a null check.
 */
using WelviVio.LIB.HYControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RMEOutput.ElectricDiagram
{
	public class EditLoopForm : WelviVio.Controls.HYBaseForm
	{
		private ElectricSystemDiagramLoopInfo loopInfo;

		private ElectricSystemDiagramSwitchBoxInfo switchBox;

		private LoopComboBoxData comboBoxData;

		private Dictionary<string, List<string>> dicComboBoxUserData;

		private IContainer components;

		private WelviVioComboBox cboWireBreakrWireType;

		private Label lab1;

		private Button btnOK;

		private Button btnCancel;

		private WelviVioComboBox cboWireBreakrSwitchBox1;

		private Label lab6;

		private Label lab7;

		private WelviVioComboBox cboWireBreakrProtector;

		private WelviVioComboBox cboWireBreakrLayMode;

		private WelviVioComboBox cboWireBreakrUsing;

		private Label lab2;

		private WelviVioComboBox cboWireBreakrPolar;

		private WelviVioComboBox cboWireBreakrSwitchBox2;

		private Label lab5;

		private WelviVioComboBox cboWireBreakrSwitchBox3;

		private Label lab3;

		private Label lab4;

		private Label lab8;

		public ElectricSystemDiagramLoopInfo LoopInfo
		{
			get
			{
				return loopInfo;
			}
			set
			{
				loopInfo = value;
			}
		}

		public ElectricSystemDiagramSwitchBoxInfo SwitchBox
		{
			get
			{
				return switchBox;
			}
			set
			{
				switchBox = value;
			}
		}

		public LoopComboBoxData ComboBoxData
		{
			private get
			{
				return comboBoxData;
			}
			set
			{
				comboBoxData = value;
			}
		}

		/// <summary>
		/// Keys are matched as substrings of each combo box's Name, so one key can serve any combo
		/// whose Name contains it.
		/// </summary>
		public Dictionary<string, List<string>> DicComboBoxUserData
		{
			get
			{
				return dicComboBoxUserData;
			}
			set
			{
				dicComboBoxUserData = value;
			}
		}

		public EditLoopForm()
		{
			InitializeComponent();
			// Gives ShowLoopInfo and SaveLoopInfo an object to work on even when the caller never
			// assigns LoopInfo.
			LoopInfo = new ElectricSystemDiagramLoopInfo();
		}

		private void EditLoopForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void EditLoopForm_Load(object sender, EventArgs e)
		{
			// Polar editing is turned off when the switch box's Polar string equals the name of
			// BreakerPolar.Unknown.
			if (SwitchBox.Polar == BreakerPolar.Unknown.ToString())
			{
				cboWireBreakrPolar.Enabled = false;
			}
			// The order matters: loading items sets SelectedIndex to -1, which clears the combo
			// text, so the loop values are shown only afterwards.
			LoadComboBoxUserData();
			ShowLoopInfo();
		}

		private void LoadComboBoxUserData()
		{
			foreach (Control control in Controls)
			{
				ComboBox comboBox = control as ComboBox;
				if (comboBox == null)
				{
					continue;
				}
				// Matching uses the designer Name, not the field name, so
				// "cboWireBreakrSwitchBox1" is matched through "cboWireBreakrOutBreakerName1".
				// When no key matches, FirstOrDefault returns a default pair whose Value is null,
				// and that combo is left unchanged.
				KeyValuePair<string, List<string>> keyValuePair = DicComboBoxUserData.FirstOrDefault((KeyValuePair<string, List<string>> m) => comboBox.Name.Contains(m.Key));
				if (keyValuePair.Value != null)
				{
					comboBox.Items.Clear();
					comboBox.Items.AddRange(keyValuePair.Value.ToArray());
					comboBox.SelectedIndex = -1;
				}
			}
		}

		private void ShowLoopInfo()
		{
			cboWireBreakrPolar.Text = LoopInfo.Polar;
			cboWireBreakrSwitchBox1.Text = LoopInfo.OutBreakerName1;
			cboWireBreakrSwitchBox2.Text = LoopInfo.OutBreakerName2;
			cboWireBreakrSwitchBox3.Text = LoopInfo.OutBreakerName3;
			cboWireBreakrWireType.Text = LoopInfo.WireType;
			cboWireBreakrProtector.Text = LoopInfo.Protector;
			cboWireBreakrLayMode.Text = LoopInfo.LayMode;
			cboWireBreakrUsing.Text = LoopInfo.Using;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			SaveLoopInfo();
			SaveComboBoxUserData();
			// SaveLoopInfo writes into the caller's LoopInfo object itself, so the edits reach the
			// caller when the dialog returns OK.
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void SaveLoopInfo()
		{
			LoopInfo.Polar = cboWireBreakrPolar.Text;
			LoopInfo.OutBreakerName1 = cboWireBreakrSwitchBox1.Text;
			LoopInfo.OutBreakerName2 = cboWireBreakrSwitchBox2.Text;
			LoopInfo.OutBreakerName3 = cboWireBreakrSwitchBox3.Text;
			LoopInfo.WireType = cboWireBreakrWireType.Text;
			LoopInfo.Protector = cboWireBreakrProtector.Text;
			LoopInfo.LayMode = cboWireBreakrLayMode.Text;
			LoopInfo.Using = cboWireBreakrUsing.Text;
		}

		private void SaveComboBoxUserData()
		{
			foreach (Control control in Controls)
			{
				ComboBox comboBox = control as ComboBox;
				if (comboBox == null)
				{
					continue;
				}
				KeyValuePair<string, List<string>> keyValuePair = DicComboBoxUserData.FirstOrDefault((KeyValuePair<string, List<string>> m) => comboBox.Name.Contains(m.Key));
				if (keyValuePair.Value != null)
				{
					// The list already stored in the dictionary is refilled in place, so anyone
					// holding that list sees the new items. Cast<string> requires every item to be
					// a string.
					keyValuePair.Value.Clear();
					keyValuePair.Value.AddRange(comboBox.Items.Cast<string>().ToArray());
				}
			}
		}

		private void cboWireBreakrUsing_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The three cable-related combos are cleared only when the Using text equals the name
			// of BreakerPolar.Common.
			if (BreakerPolar.Common.ToString() != cboWireBreakrUsing.Text)
			{
				return;
			}
			cboWireBreakrWireType.SelectedIndex = -1;
			cboWireBreakrProtector.SelectedIndex = -1;
			cboWireBreakrLayMode.SelectedIndex = -1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo Names set here are the strings the dictionary keys are matched against, so
		/// renaming a combo changes which item list it receives.
		/// </summary>
		private void InitializeComponent()
		{
			this.cboWireBreakrWireType = new WelviVioComboBox();
			this.lab1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cboWireBreakrSwitchBox1 = new WelviVioComboBox();
			this.lab6 = new System.Windows.Forms.Label();
			this.lab7 = new System.Windows.Forms.Label();
			this.cboWireBreakrProtector = new WelviVioComboBox();
			this.cboWireBreakrLayMode = new WelviVioComboBox();
			this.cboWireBreakrUsing = new WelviVioComboBox();
			this.lab2 = new System.Windows.Forms.Label();
			this.cboWireBreakrPolar = new WelviVioComboBox();
			this.cboWireBreakrSwitchBox2 = new WelviVioComboBox();
			this.lab5 = new System.Windows.Forms.Label();
			this.cboWireBreakrSwitchBox3 = new WelviVioComboBox();
			this.lab3 = new System.Windows.Forms.Label();
			this.lab4 = new System.Windows.Forms.Label();
			this.lab8 = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.cboWireBreakrWireType.BeRecord = true;
			this.cboWireBreakrWireType.DropDownWidth = 130;
			this.cboWireBreakrWireType.FormattingEnabled = true;
			this.cboWireBreakrWireType.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrWireType.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrWireType.IsOnlyPositive = false;
			this.cboWireBreakrWireType.Location = new System.Drawing.Point(78, 116);
			this.cboWireBreakrWireType.Name = "cboWireBreakrWireType";
			this.cboWireBreakrWireType.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrWireType.TabIndex = 4;
			this.lab1.AutoSize = true;
			this.lab1.Location = new System.Drawing.Point(15, 42);
			this.lab1.Name = "lab1";
			this.lab1.Size = new System.Drawing.Size(59, 12);
			this.lab1.TabIndex = 21;
			this.lab1.Text = "出线开关1";
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(46, 231);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(65, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "确定";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(btnOK_Click);
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(123, 231);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "关闭";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(btnCancel_Click);
			this.cboWireBreakrSwitchBox1.BeRecord = true;
			this.cboWireBreakrSwitchBox1.FormattingEnabled = true;
			this.cboWireBreakrSwitchBox1.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrSwitchBox1.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrSwitchBox1.IsOnlyPositive = false;
			this.cboWireBreakrSwitchBox1.Location = new System.Drawing.Point(78, 38);
			this.cboWireBreakrSwitchBox1.Name = "cboWireBreakrOutBreakerName1";
			this.cboWireBreakrSwitchBox1.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrSwitchBox1.TabIndex = 26;
			this.lab6.AutoSize = true;
			this.lab6.Location = new System.Drawing.Point(32, 202);
			this.lab6.Name = "lab6";
			this.lab6.Size = new System.Drawing.Size(41, 12);
			this.lab6.TabIndex = 29;
			this.lab6.Text = "用电类";
			this.lab7.AutoSize = true;
			this.lab7.Location = new System.Drawing.Point(8, 176);
			this.lab7.Name = "lab7";
			this.lab7.Size = new System.Drawing.Size(65, 12);
			this.lab7.TabIndex = 28;
			this.lab7.Text = "敷设方式：";
			this.cboWireBreakrProtector.BeRecord = true;
			this.cboWireBreakrProtector.FormattingEnabled = true;
			this.cboWireBreakrProtector.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrProtector.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrProtector.IsOnlyPositive = false;
			this.cboWireBreakrProtector.Location = new System.Drawing.Point(78, 144);
			this.cboWireBreakrProtector.Name = "cboWireBreakrProtector";
			this.cboWireBreakrProtector.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrProtector.TabIndex = 30;
			this.cboWireBreakrLayMode.BeRecord = true;
			this.cboWireBreakrLayMode.FormattingEnabled = true;
			this.cboWireBreakrLayMode.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrLayMode.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrLayMode.IsOnlyPositive = false;
			this.cboWireBreakrLayMode.Location = new System.Drawing.Point(78, 171);
			this.cboWireBreakrLayMode.Name = "cboWireBreakrLayMode";
			this.cboWireBreakrLayMode.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrLayMode.TabIndex = 35;
			this.cboWireBreakrUsing.BeRecord = true;
			this.cboWireBreakrUsing.FormattingEnabled = true;
			this.cboWireBreakrUsing.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrUsing.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrUsing.IsOnlyPositive = false;
			this.cboWireBreakrUsing.Location = new System.Drawing.Point(78, 200);
			this.cboWireBreakrUsing.Name = "cboWireBreakrUsing";
			this.cboWireBreakrUsing.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrUsing.TabIndex = 34;
			this.cboWireBreakrUsing.SelectedIndexChanged += new System.EventHandler(cboWireBreakrUsing_SelectedIndexChanged);
			this.lab2.AutoSize = true;
			this.lab2.Location = new System.Drawing.Point(15, 15);
			this.lab2.Name = "lab2";
			this.lab2.Size = new System.Drawing.Size(59, 12);
			this.lab2.TabIndex = 37;
			this.lab2.Text = "进线开关";
			this.cboWireBreakrPolar.BeRecord = true;
			this.cboWireBreakrPolar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWireBreakrPolar.FormattingEnabled = true;
			this.cboWireBreakrPolar.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrPolar.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrPolar.IsOnlyPositive = false;
			this.cboWireBreakrPolar.Location = new System.Drawing.Point(78, 12);
			this.cboWireBreakrPolar.Name = "cboWireBreakrPolar";
			this.cboWireBreakrPolar.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrPolar.TabIndex = 36;
			this.cboWireBreakrSwitchBox2.BeRecord = true;
			this.cboWireBreakrSwitchBox2.FormattingEnabled = true;
			this.cboWireBreakrSwitchBox2.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrSwitchBox2.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrSwitchBox2.IsOnlyPositive = false;
			this.cboWireBreakrSwitchBox2.Location = new System.Drawing.Point(78, 64);
			this.cboWireBreakrSwitchBox2.Name = "cboWireBreakrOutBreakerName2";
			this.cboWireBreakrSwitchBox2.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrSwitchBox2.TabIndex = 39;
			this.lab5.AutoSize = true;
			this.lab5.Location = new System.Drawing.Point(16, 68);
			this.lab5.Name = "lab5";
			this.lab5.Size = new System.Drawing.Size(59, 12);
			this.lab5.TabIndex = 38;
			this.lab5.Text = "出线开关2";
			this.cboWireBreakrSwitchBox3.BeRecord = true;
			this.cboWireBreakrSwitchBox3.FormattingEnabled = true;
			this.cboWireBreakrSwitchBox3.IsInt = default(WelviVioComboBox.NumberType);
			this.cboWireBreakrSwitchBox3.IsNumber = default(WelviVioComboBox.InputSelection);
			this.cboWireBreakrSwitchBox3.IsOnlyPositive = false;
			this.cboWireBreakrSwitchBox3.Location = new System.Drawing.Point(78, 90);
			this.cboWireBreakrSwitchBox3.Name = "cboWireBreakrOutBreakerName3";
			this.cboWireBreakrSwitchBox3.Size = new System.Drawing.Size(109, 20);
			this.cboWireBreakrSwitchBox3.TabIndex = 41;
			this.lab3.AutoSize = true;
			this.lab3.Location = new System.Drawing.Point(16, 94);
			this.lab3.Name = "lab3";
			this.lab3.Size = new System.Drawing.Size(59, 12);
			this.lab3.TabIndex = 40;
			this.lab3.Text = "出线开关3";
			this.lab4.AutoSize = true;
			this.lab4.Location = new System.Drawing.Point(34, 121);
			this.lab4.Name = "lab4";
			this.lab4.Size = new System.Drawing.Size(41, 12);
			this.lab4.TabIndex = 42;
			this.lab4.Text = "导线型";
			this.lab8.AutoSize = true;
			this.lab8.Location = new System.Drawing.Point(23, 148);
			this.lab8.Name = "lab8";
			this.lab8.Size = new System.Drawing.Size(53, 12);
			this.lab8.TabIndex = 44;
			this.lab8.Text = "保护方式";
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(199, 262);
			base.Controls.Add(this.lab8);
			base.Controls.Add(this.lab4);
			base.Controls.Add(this.cboWireBreakrSwitchBox3);
			base.Controls.Add(this.lab3);
			base.Controls.Add(this.cboWireBreakrSwitchBox2);
			base.Controls.Add(this.lab5);
			base.Controls.Add(this.lab2);
			base.Controls.Add(this.cboWireBreakrPolar);
			base.Controls.Add(this.cboWireBreakrLayMode);
			base.Controls.Add(this.cboWireBreakrUsing);
			base.Controls.Add(this.cboWireBreakrProtector);
			base.Controls.Add(this.lab6);
			base.Controls.Add(this.lab7);
			base.Controls.Add(this.cboWireBreakrSwitchBox1);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.lab1);
			base.Controls.Add(this.cboWireBreakrWireType);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "编辑导线配电图设备";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "编辑导线配电图设备";
			base.Load += new System.EventHandler(EditLoopForm_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(EditLoopForm_KeyDown);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

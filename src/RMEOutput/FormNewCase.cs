/*
 * Dialog that asks for a new name, prefilled with the given one, and checks it against the entries
 * of the given combo box. Closes with DialogResult.OK only for a non-empty name that no entry
 * matches, with or without the entry's hyphens; callers then read strName.
 */
using WelviVio.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RMEOutput
{
	public class FormNewCase : HYBaseForm
	{
		public string strName;

		private ComboBox combo;

		private IContainer components;

		private Button btnOK;

		private Button btnCanel;

		private Label label1;

		private TextBox textBox1;

		public FormNewCase(string name, ComboBox cb)
		{
			InitializeComponent();
			strName = "";
			textBox1.Text = name;
			strName = name;
			combo = cb;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			strName = textBox1.Text;
			if (strName == null || strName.Length == 0 || strName == "")
			{
				HYMessageBox.Show("请输入名称");
				return;
			}
			foreach (object item in combo.Items)
			{
				// An entry "A-1" blocks both "A-1" and "A1".
				string unhyphenated = item.ToString().Replace("-", "");
				if (strName.Equals(item.ToString()) || strName.Equals(unhyphenated))
				{
					HYMessageBox.Show("名称重复");
					return;
				}
			}
			base.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Closes without setting DialogResult to OK.
		/// </summary>
		private void btnCanel_Click(object sender, EventArgs e)
		{
			Close();
		}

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
			btnOK = new Button();
			btnCanel = new Button();
			label1 = new Label();
			textBox1 = new TextBox();
			SuspendLayout();
			btnOK.Location = new Point(16, 39);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 0;
			btnOK.Text = "确定";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCanel.Location = new Point(101, 39);
			btnCanel.Name = "btnCanel";
			btnCanel.Size = new Size(75, 23);
			btnCanel.TabIndex = 1;
			btnCanel.Text = "取消";
			btnCanel.UseVisualStyleBackColor = true;
			btnCanel.Click += new EventHandler(btnCanel_Click);
			label1.AutoSize = true;
			label1.Location = new Point(14, 17);
			label1.Name = "label1";
			label1.Size = new Size(59, 12);
			label1.TabIndex = 2;
			label1.Text = "名称：";
			textBox1.Location = new Point(79, 12);
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(100, 21);
			textBox1.TabIndex = 3;
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(195, 73);
			Controls.Add(textBox1);
			Controls.Add(label1);
			Controls.Add(btnCanel);
			Controls.Add(btnOK);
			Cursor = Cursors.Default;
			Name = "FormNewCase";
			Text = "新建";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

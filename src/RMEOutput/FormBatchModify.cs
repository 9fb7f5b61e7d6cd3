/*
 * Shows a fixed dialog for editing one electrical loop's attributes, held in a
 * ElectricSystemDiagramInfo object that the caller can supply through LoopInfo. On load, each
 * combo box is bound to its option list and cleared, and then the controls are filled from
 * LoopInfo. OK writes every control's text back into that same object and sets DialogResult to OK.
 * Cancel sets DialogResult to Cancel and writes nothing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.LIB;

namespace RMEOutput
{
    public class FormBatchModify : HYBaseForm
    {
        /// <summary>
        /// Backing field for LoopInfo. This is the object that is displayed and, on OK, edited in
        /// place, so a caller holding the same reference sees the changes.
        /// </summary>
        ElectricAutoSystemDiagram.ElectricSystemDiagramInfo loopInfo;
        public ElectricAutoSystemDiagram.ElectricSystemDiagramInfo LoopInfo { get => loopInfo; set => loopInfo = value; }

        #region 构造及窗体程序
        public FormBatchModify()
        {
            InitializeComponent();
            // Default instance so the form can load without the caller supplying one. Assigning
            // LoopInfo before showing the form replaces it.
            LoopInfo = new ElectricAutoSystemDiagram.ElectricSystemDiagramInfo();
        }

        private void FormBatchModify_Load(object sender, EventArgs e)
        {
            // DataBinding must run first. It sets SelectedIndex to -1, which would wipe any text
            // that DisplayBatchModifyResults had already placed in the boxes.
            DataBinding();
            DisplayBatchModifyResults();
        }


        /// <summary>
        /// 数据绑定，初始化ComboBox
        /// </summary>
        private void DataBinding()
        {
            comboBox_Polar.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.PolarList;
            comboBox_SettingCurrent.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.SettingCurrentList;
            comboBox_WireType.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.WireTypeList;
            comboBox_WireNum.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.WireNumList;
            comboBox_CrossSection.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.CrossSectionList;
            comboBox_ConduitType.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.ConduitTypeList;
            comboBox_Diameter.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.DiameterList;
            comboBox_LayMode.DataSource = ElectricAutoSystemDiagram.AutoSystemComboxDataSource.LayModeList;

            // The search goes only two levels deep: the form's own children, then their children.
            // That reaches the combo boxes inside groupBox1, but a box nested deeper would keep
            // the first item that binding selects.
            foreach (Control controlItem in this.Controls)
            {
                foreach (Control groupItem in controlItem.Controls)
                {
                    ComboBox comboBoxItem = groupItem as ComboBox;
                    if (comboBoxItem != null)
                    {
                        comboBoxItem.SelectedIndex = -1;
                    }
                }
            }
        }

        private void DisplayBatchModifyResults()
        {
            // Numbers are shown through ToString, so a box matches only if its list uses the same
            // text; for example, a double of 16.0 prints as "16". Every box is a DropDownList, so
            // text with no matching item cannot be typed in instead.
            comboBox_Polar.Text = LoopInfo.Polar;
            comboBox_SettingCurrent.Text = LoopInfo.SettingCurrent.ToString();
            comboBox_WireType.Text = LoopInfo.WireType;
            comboBox_WireNum.Text = LoopInfo.WireNum.ToString();
            comboBox_CrossSection.Text = LoopInfo.CrossSection.ToString();
            comboBox_ConduitType.Text = LoopInfo.ConduitType;
            comboBox_Diameter.Text = LoopInfo.Diameter.ToString();
            comboBox_LayMode.Text = LoopInfo.LayMode;
            txt_LoopName.Text = LoopInfo.LoopName;
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // DataConvert runs before DialogResult is set, so LoopInfo already holds the edited
            // values when the caller reads it after OK.
            DataConvert();
            DialogResult = DialogResult.OK;
        }

        private void DataConvert()
        {
            // Every field is overwritten, including boxes left without a selection. A DropDownList
            // with nothing selected has empty Text, so a blank box replaces the old value instead
            // of keeping it.
            LoopInfo.Polar = comboBox_Polar.Text;
            LoopInfo.SettingCurrent = comboBox_SettingCurrent.Text.ToDouble(0);
            LoopInfo.WireType = comboBox_WireType.Text;
            LoopInfo.WireNum = comboBox_WireNum.Text.ToDouble(0);
            LoopInfo.CrossSection = comboBox_CrossSection.Text.ToDouble(0);
            LoopInfo.ConduitType = comboBox_ConduitType.Text;
            LoopInfo.Diameter = comboBox_Diameter.Text.ToDouble(0);
            LoopInfo.LayMode = comboBox_LayMode.Text;
            LoopInfo.LoopName = txt_LoopName.Text;
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // LoopInfo is left exactly as it was, including any values the caller set before
            // showing the form.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region 设计器生成
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only when disposing explicitly, then lets
            // the base form release its controls.
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.txt_LoopName = new System.Windows.Forms.TextBox();
            this.comboBox_Polar = new Assist.HYComboBox();
            this.label_Polar = new System.Windows.Forms.Label();
            this.label_SettingCurrent = new System.Windows.Forms.Label();
            this.comboBox_SettingCurrent = new Assist.HYComboBox();
            this.label_WireType = new System.Windows.Forms.Label();
            this.comboBox_WireType = new Assist.HYComboBox();
            this.label_WireNum = new System.Windows.Forms.Label();
            this.comboBox_WireNum = new Assist.HYComboBox();
            this.label_CrossSection = new System.Windows.Forms.Label();
            this.comboBox_CrossSection = new Assist.HYComboBox();
            this.label_ConduitType = new System.Windows.Forms.Label();
            this.comboBox_ConduitType = new Assist.HYComboBox();
            this.label_Diameter = new System.Windows.Forms.Label();
            this.comboBox_Diameter = new Assist.HYComboBox();
            this.label_LayMode = new System.Windows.Forms.Label();
            this.comboBox_LayMode = new Assist.HYComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(105, 269);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 10;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(186, 269);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // txt_LoopName
            // 
            this.txt_LoopName.Location = new System.Drawing.Point(94, 229);
            this.txt_LoopName.Name = "txt_LoopName";
            this.txt_LoopName.Size = new System.Drawing.Size(150, 21);
            this.txt_LoopName.TabIndex = 9;
            // 
            // comboBox_Polar
            // 
            this.comboBox_Polar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Polar.FormattingEnabled = true;
            this.comboBox_Polar.Location = new System.Drawing.Point(94, 20);
            this.comboBox_Polar.Name = "comboBox_Polar";
            this.comboBox_Polar.Size = new System.Drawing.Size(150, 20);
            this.comboBox_Polar.TabIndex = 8;
            // 
            // label_Polar
            // 
            this.label_Polar.AutoSize = true;
            this.label_Polar.Location = new System.Drawing.Point(35, 23);
            this.label_Polar.Name = "label_Polar";
            this.label_Polar.Size = new System.Drawing.Size(53, 12);
            this.label_Polar.TabIndex = 12;
            this.label_Polar.Text = "极    数";
            // 
            // label_SettingCurrent
            // 
            this.label_SettingCurrent.AutoSize = true;
            this.label_SettingCurrent.Location = new System.Drawing.Point(5, 49);
            this.label_SettingCurrent.Name = "label_SettingCurrent";
            this.label_SettingCurrent.Size = new System.Drawing.Size(83, 12);
            this.label_SettingCurrent.TabIndex = 14;
            this.label_SettingCurrent.Text = "整定电流(A）";
            // 
            // comboBox_SettingCurrent
            // 
            this.comboBox_SettingCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SettingCurrent.FormattingEnabled = true;
            this.comboBox_SettingCurrent.Location = new System.Drawing.Point(94, 46);
            this.comboBox_SettingCurrent.Name = "comboBox_SettingCurrent";
            this.comboBox_SettingCurrent.Size = new System.Drawing.Size(150, 20);
            this.comboBox_SettingCurrent.TabIndex = 13;
            // 
            // label_WireType
            // 
            this.label_WireType.AutoSize = true;
            this.label_WireType.Location = new System.Drawing.Point(29, 75);
            this.label_WireType.Name = "label_WireType";
            this.label_WireType.Size = new System.Drawing.Size(59, 12);
            this.label_WireType.TabIndex = 16;
            this.label_WireType.Text = "线缆类型";
            // 
            // comboBox_WireType
            // 
            this.comboBox_WireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WireType.FormattingEnabled = true;
            this.comboBox_WireType.Location = new System.Drawing.Point(94, 72);
            this.comboBox_WireType.Name = "comboBox_WireType";
            this.comboBox_WireType.Size = new System.Drawing.Size(150, 20);
            this.comboBox_WireType.TabIndex = 15;
            // 
            // label_WireNum
            // 
            this.label_WireNum.AutoSize = true;
            this.label_WireNum.Location = new System.Drawing.Point(53, 101);
            this.label_WireNum.Name = "label_WireNum";
            this.label_WireNum.Size = new System.Drawing.Size(35, 12);
            this.label_WireNum.TabIndex = 18;
            this.label_WireNum.Text = "根  数";
            // 
            // comboBox_WireNum
            // 
            this.comboBox_WireNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WireNum.FormattingEnabled = true;
            this.comboBox_WireNum.Location = new System.Drawing.Point(94, 98);
            this.comboBox_WireNum.Name = "comboBox_WireNum";
            this.comboBox_WireNum.Size = new System.Drawing.Size(150, 20);
            this.comboBox_WireNum.TabIndex = 17;
            // 
            // label_CrossSection
            // 
            this.label_CrossSection.AutoSize = true;
            this.label_CrossSection.Location = new System.Drawing.Point(41, 127);
            this.label_CrossSection.Name = "label_CrossSection";
            this.label_CrossSection.Size = new System.Drawing.Size(47, 12);
            this.label_CrossSection.TabIndex = 20;
            this.label_CrossSection.Text = "截面(mm)";
            // 
            // comboBox_CrossSection
            // 
            this.comboBox_CrossSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CrossSection.FormattingEnabled = true;
            this.comboBox_CrossSection.Location = new System.Drawing.Point(94, 124);
            this.comboBox_CrossSection.Name = "comboBox_CrossSection";
            this.comboBox_CrossSection.Size = new System.Drawing.Size(150, 20);
            this.comboBox_CrossSection.TabIndex = 19;
            // 
            // label_ConduitType
            // 
            this.label_ConduitType.AutoSize = true;
            this.label_ConduitType.Location = new System.Drawing.Point(29, 153);
            this.label_ConduitType.Name = "label_ConduitType";
            this.label_ConduitType.Size = new System.Drawing.Size(59, 12);
            this.label_ConduitType.TabIndex = 22;
            this.label_ConduitType.Text = "导管类型";
            // 
            // comboBox_ConduitType
            // 
            this.comboBox_ConduitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ConduitType.FormattingEnabled = true;
            this.comboBox_ConduitType.Location = new System.Drawing.Point(94, 150);
            this.comboBox_ConduitType.Name = "comboBox_ConduitType";
            this.comboBox_ConduitType.Size = new System.Drawing.Size(150, 20);
            this.comboBox_ConduitType.TabIndex = 21;
            // 
            // label_Diameter
            // 
            this.label_Diameter.AutoSize = true;
            this.label_Diameter.Location = new System.Drawing.Point(53, 179);
            this.label_Diameter.Name = "label_Diameter";
            this.label_Diameter.Size = new System.Drawing.Size(35, 12);
            this.label_Diameter.TabIndex = 24;
            this.label_Diameter.Text = "管  径";
            // 
            // comboBox_Diameter
            // 
            this.comboBox_Diameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Diameter.FormattingEnabled = true;
            this.comboBox_Diameter.Location = new System.Drawing.Point(94, 176);
            this.comboBox_Diameter.Name = "comboBox_Diameter";
            this.comboBox_Diameter.Size = new System.Drawing.Size(150, 20);
            this.comboBox_Diameter.TabIndex = 23;
            // 
            // label_LayMode
            // 
            this.label_LayMode.AutoSize = true;
            this.label_LayMode.Location = new System.Drawing.Point(29, 205);
            this.label_LayMode.Name = "label_LayMode";
            this.label_LayMode.Size = new System.Drawing.Size(59, 12);
            this.label_LayMode.TabIndex = 26;
            this.label_LayMode.Text = "敷设方式";
            // 
            // comboBox_LayMode
            // 
            this.comboBox_LayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LayMode.FormattingEnabled = true;
            this.comboBox_LayMode.Location = new System.Drawing.Point(94, 202);
            this.comboBox_LayMode.Name = "comboBox_LayMode";
            this.comboBox_LayMode.Size = new System.Drawing.Size(150, 20);
            this.comboBox_LayMode.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 231);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 28;
            this.label3.Text = "回路名称";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_Polar);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txt_LoopName);
            this.groupBox1.Controls.Add(this.label_LayMode);
            this.groupBox1.Controls.Add(this.label_Polar);
            this.groupBox1.Controls.Add(this.comboBox_LayMode);
            this.groupBox1.Controls.Add(this.comboBox_SettingCurrent);
            this.groupBox1.Controls.Add(this.label_Diameter);
            this.groupBox1.Controls.Add(this.label_SettingCurrent);
            this.groupBox1.Controls.Add(this.comboBox_Diameter);
            this.groupBox1.Controls.Add(this.comboBox_WireType);
            this.groupBox1.Controls.Add(this.label_ConduitType);
            this.groupBox1.Controls.Add(this.label_WireType);
            this.groupBox1.Controls.Add(this.comboBox_ConduitType);
            this.groupBox1.Controls.Add(this.comboBox_WireNum);
            this.groupBox1.Controls.Add(this.label_CrossSection);
            this.groupBox1.Controls.Add(this.label_WireNum);
            this.groupBox1.Controls.Add(this.comboBox_CrossSection);
            this.groupBox1.Location = new System.Drawing.Point(5, -2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 265);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            // 
            // FormBatchModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 298);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormBatchModify";
            this.Text = "LoopInfo";
            this.Load += new System.EventHandler(this.FormBatchModify_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and the check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.TextBox txt_LoopName;
        private Assist.HYComboBox comboBox_Polar;
        private System.Windows.Forms.Label label_Polar;
        private System.Windows.Forms.Label label_SettingCurrent;
        private Assist.HYComboBox comboBox_SettingCurrent;
        private System.Windows.Forms.Label label_WireType;
        private Assist.HYComboBox comboBox_WireType;
        private System.Windows.Forms.Label label_WireNum;
        private Assist.HYComboBox comboBox_WireNum;
        private System.Windows.Forms.Label label_CrossSection;
        private Assist.HYComboBox comboBox_CrossSection;
        private System.Windows.Forms.Label label_ConduitType;
        private Assist.HYComboBox comboBox_ConduitType;
        private System.Windows.Forms.Label label_Diameter;
        private Assist.HYComboBox comboBox_Diameter;
        private System.Windows.Forms.Label label_LayMode;
        private Assist.HYComboBox comboBox_LayMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        #endregion


    }
}

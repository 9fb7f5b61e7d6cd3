/*
 * Edits the settings for one specialty (table name, font name, and which fixed columns appear) and
 * keeps them in an XML user-setting file named after the form class. ReadData fills the controls
 * at construction and falls back to TableSetting defaults. OK saves through SaveData before
 * closing, and GetUIData turns the checked items into ExportColumn entries. Column checks are
 * stored as a comma-separated string of 1s and 0s whose positions follow the rows of _columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelviVio.Controls;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 表格设置：表名、字体和表头列，按专业保存
    /// </summary>
    public class TableSettingForm : Form
    {
        /// <summary>
        /// 可选列：表头文字与ExportRowData的属性名
        /// </summary>
        private static readonly string[,] _columns =
        {
            { "序号", "RowNumber" }, { "名称", "Name" }, { "系统类型", "SystemType" }, { "规格", "Size" }, { "壁厚", "Thickness" },
            { "单位", "Unit" }, { "数量", "Quantity" }, { "备注", "Remark" }, { "图例", "Instance" }
        };

        private readonly SpecialtyType _specialtyType;
        private TextBox TxtTableName;
        private TextBox TxtFontName;
        private CheckedListBox LstCols;
        private Button BtnOk;
        private Button BtnCancel;

        public TableSettingForm(SpecialtyType specialtyType, Point ownerLocation, Size ownerSize)
        {
            _specialtyType = specialtyType;
            InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;
            // Places the dialog immediately to the right of the owner window with the tops
            // aligned: an owner at (100, 50) that is 400 wide gives (500, 50).
            this.Location = new Point(ownerLocation.X + ownerSize.Width, ownerLocation.Y);
            ReadData();
        }

        /// <summary>
        /// 取界面上的设置
        /// </summary>
        public TableSetting GetUIData()
        {
            TableSetting setting = new TableSetting { TableName = TxtTableName.Text, FontName = TxtFontName.Text };
            // Item i matches row i of _columns because InitializeComponent adds the items in that
            // order, which keeps each header text paired with its field name.
            for (int i = 0; i < LstCols.Items.Count; i++)
            {
                if (LstCols.GetItemChecked(i))
                {
                    setting.Cols.Add(new ExportColumn { Name = _columns[i, 0], FieldName = _columns[i, 1] });
                }
            }
            return setting;
        }

        private string FileName
        {
            get { return this.GetType().Name + Configure.TempFileExtension; }
        }

        /// <summary>
        /// 读取保存的设置，没有时用默认值
        /// </summary>
        private void ReadData()
        {
            XMLUserSetting xmlUserSetting = new XMLUserSetting();
            // Keys are prefixed with the specialty value, so each specialty keeps its own entries
            // in the shared file.
            string tableName = xmlUserSetting.ReadValue(FileName, _specialtyType + "TableName");
            string fontName = xmlUserSetting.ReadValue(FileName, _specialtyType + "FontName");
            string cols = xmlUserSetting.ReadValue(FileName, _specialtyType + "Cols");
            TxtTableName.Text = string.IsNullOrWhiteSpace(tableName) ? new TableSetting().TableName : tableName;
            TxtFontName.Text = string.IsNullOrWhiteSpace(fontName) ? new TableSetting().FontName : fontName;
            // A missing value splits into one empty entry, so unless the list has exactly one
            // column the length test below fails and every column ends up checked.
            string[] flags = (cols ?? string.Empty).Split(',');
            for (int i = 0; i < LstCols.Items.Count; i++)
            {
                // If the saved count differs from the item count, every column is checked;
                // otherwise only positions saved as "1" are checked. With nine columns,
                // "1,1,0,1,1,1,1,1,1" unchecks only 系统类型.
                LstCols.SetItemChecked(i, flags.Length != LstCols.Items.Count || flags[i] == "1");
            }
        }

        private void SaveData()
        {
            XMLUserSetting xmlUserSetting = new XMLUserSetting();
            xmlUserSetting.WriteValue(FileName, _specialtyType + "TableName", TxtTableName.Text);
            xmlUserSetting.WriteValue(FileName, _specialtyType + "FontName", TxtFontName.Text);
            // Writes one flag per item in list order, for example "1,1,1,1,0,1,1,1,1" when only 壁厚
            // is unchecked.
            xmlUserSetting.WriteValue(FileName, _specialtyType + "Cols", string.Join(",", Enumerable.Range(0, LstCols.Items.Count).Select(i => LstCols.GetItemChecked(i) ? "1" : "0")));
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Saving happens only on OK, so Cancel leaves the stored settings unchanged.
            SaveData();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label lblTableName = new Label { Text = "表名：", Location = new Point(12, 15), AutoSize = true };
            Label lblFontName = new Label { Text = "字体：", Location = new Point(12, 45), AutoSize = true };
            Label lblCols = new Label { Text = "表头：", Location = new Point(12, 75), AutoSize = true };
            this.TxtTableName = new TextBox { Name = "TxtTableName", Location = new Point(60, 12), Size = new Size(200, 21) };
            this.TxtFontName = new TextBox { Name = "TxtFontName", Location = new Point(60, 42), Size = new Size(200, 21) };
            this.LstCols = new CheckedListBox { Name = "LstCols", Location = new Point(60, 72), Size = new Size(200, 160), CheckOnClick = true };
            for (int i = 0; i < _columns.GetLength(0); i++)
            {
                this.LstCols.Items.Add(_columns[i, 0]);
            }
            this.BtnOk = new Button { Name = "BtnOk", Text = "确定", Location = new Point(104, 242), Size = new Size(75, 23) };
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            this.BtnCancel = new Button { Name = "BtnCancel", Text = "取消", Location = new Point(185, 242), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.AcceptButton = this.BtnOk;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new Size(275, 277);
            this.Controls.AddRange(new Control[] { lblTableName, lblFontName, lblCols, TxtTableName, TxtFontName, LstCols, BtnOk, BtnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "TableSettingForm";
            this.Text = "参数设置";
        }
    }
}

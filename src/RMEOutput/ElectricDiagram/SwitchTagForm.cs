/*
 * A modal dialog for editing a list of string tags and picking one of them. The constructor copies
 * the caller's tags into a private list, which add and delete then change, and the list view is
 * rebuilt after each change. Picking a tag, with the button or by double-click, passes the tag to
 * SetTagText and then passes the edited list to SaveTags before closing. Cancel closes without
 * calling either callback, so the caller's own list is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.Electric;
using WelviVio.LIB;
using WelviVio.Controls;

namespace RMEOutput.ElectricDiagram
{
    public class SwitchTagForm : Form
    {
        /// <summary>
        /// Working copy of the tags, filled element by element in the constructor and passed to
        /// SaveTags as this same list instance.
        /// </summary>
        private readonly List<string> _lstTag;

        private Action<string> _setTagText;

        public Action<string> SetTagText
        {
            get { return _setTagText; }
            set { _setTagText = value; }
        }

        private Action<List<string>> _saveTags;

        public Action<List<string>> SaveTags
        {
            get { return _saveTags; }
            set { _saveTags = value; }
        }

        private IContainer components;
        private ListView lvTagList;
        private Label label1;
        private TextBox txtTag;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnPick;
        private Button btnCancel;
        private ColumnHeader columnHeader1;
        private ToolTip toolTip1;

        /// <summary>
        /// InitializeComponent must run before UpdateListView, because UpdateListView writes to
        /// lvTagList and txtTag.
        /// </summary>
        public SwitchTagForm(List<string> lstTag)
        {
            _lstTag = new List<string>();
            InitializeComponent();
            for (int i = 0; i < lstTag.Count; i++)
            {
                this._lstTag.Add(lstTag[i]);
            }
            UpdateListView();
            this.toolTip1.SetToolTip(this.btnAdd, "添加当前标记");
            this.toolTip1.SetToolTip(this.btnDelete, "删除当前标记");
        }

        /// <summary>
        /// Empty text and exact duplicates are ignored, and Contains compares case-sensitively.
        /// After an add, the text box is reset to the first row of the list.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            string tagName = this.txtTag.Text;
            if (tagName != string.Empty && !_lstTag.Contains(tagName))
            {
                _lstTag.Add(this.txtTag.Text);
                UpdateListView();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            string tagName = this.txtTag.Text;
            if (tagName != string.Empty && _lstTag.Contains(tagName))
            {
                _lstTag.Remove(this.txtTag.Text);
                UpdateListView();
            }
        }

        /// <summary>
        /// SetTagText is called before SaveTags, and a null callback is skipped.
        /// </summary>
        private void BtnPick_Click(object sender, EventArgs e)
        {
            if (this.lvTagList.SelectedItems.Count <= 0)
            {
                HYMessageBox.Show("请选择一个标记！");
                return;
            }
            _setTagText?.Invoke(this.lvTagList.SelectedItems[0].Text);
            _saveTags?.Invoke(_lstTag);
            this.Close();
        }

        /// <summary>
        /// Because the list view sorts ascending, row 0 is the alphabetically first tag, not the
        /// first one added. For example, tags "B" then "A" give row 0 "A". Selecting row 0 also
        /// raises SelectedIndexChanged.
        /// </summary>
        private void UpdateListView()
        {
            this.lvTagList.Items.Clear();
            foreach (var str in this._lstTag)
            {
                this.lvTagList.Items.Add(str);
            }

            if (this.lvTagList.Items.Count > 0)
            {
                this.txtTag.Text = this.lvTagList.Items[0].Text;
                this.lvTagList.Items[0].Selected = true;
            }
            else
            {
                this.txtTag.Text = "";
            }
        }

        /// <summary>
        /// The event also fires when the selection is cleared, leaving zero selected items, so that
        /// case keeps the current text.
        /// </summary>
        private void LvTagList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvTagList.SelectedItems.Count <= 0)
            {
                return;
            }

            this.txtTag.Text = this.lvTagList.SelectedItems[0].Text;
        }

        private void SwitchTagForm_Load(object sender, EventArgs e)
        {
            this.btnAdd.Image = Resources.GetImage(LStyleManager.kAddImage);
            this.btnDelete.Image = Resources.GetImage(LStyleManager.kDeleteImage);
            this.Icon = Resource.WelviVioIcon;
        }

        /// <summary>
        /// A double-click on blank space finds no item, so a prompt is shown instead of a pick.
        /// </summary>
        private void LvTagList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.lvTagList.HitTest(e.X, e.Y).Item;
            if (item == null)
            {
                HYMessageBox.Show("请选择一个标记！");
                return;
            }

            _setTagText?.Invoke(item.Text);
            _saveTags?.Invoke(_lstTag);
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lvTagList = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.label1 = new Label();
            this.txtTag = new TextBox();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnPick = new Button();
            this.btnCancel = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lvTagList
            // 
            this.lvTagList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvTagList.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.lvTagList.GridLines = true;
            this.lvTagList.HideSelection = false;
            this.lvTagList.Location = new Point(10, 11);
            this.lvTagList.MultiSelect = false;
            this.lvTagList.Name = "lvTagList";
            this.lvTagList.Size = new Size(204, 204);
            this.lvTagList.Sorting = SortOrder.Ascending;
            this.lvTagList.TabIndex = 1;
            this.lvTagList.UseCompatibleStateImageBehavior = false;
            this.lvTagList.View = View.Details;
            this.lvTagList.SelectedIndexChanged += new EventHandler(this.LvTagList_SelectedIndexChanged);
            this.lvTagList.MouseDoubleClick += new MouseEventHandler(this.LvTagList_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "标记";
            this.columnHeader1.Width = 200;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 232);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "标记：";
            // 
            // txtTag
            // 
            this.txtTag.Location = new Point(51, 228);
            this.txtTag.Name = "txtTag";
            this.txtTag.Size = new Size(100, 21);
            this.txtTag.TabIndex = 3;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(156, 226);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(26, 26);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.BtnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(188, 226);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(26, 26);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.BtnDelete_Click);
            // 
            // btnPick
            // 
            this.btnPick.Location = new Point(106, 263);
            this.btnPick.Name = "btnPick";
            this.btnPick.Size = new Size(51, 23);
            this.btnPick.TabIndex = 5;
            this.btnPick.Text = "选择";
            this.btnPick.UseVisualStyleBackColor = true;
            this.btnPick.Click += new EventHandler(this.BtnPick_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(163, 263);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(51, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // SwitchTagForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(225, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPick);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.txtTag);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvTagList);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchTagForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "开关标记";
            this.Load += new EventHandler(this.SwitchTagForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

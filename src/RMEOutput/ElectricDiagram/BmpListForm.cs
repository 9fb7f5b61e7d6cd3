/*
 * A borderless popup form shows a list of CellInfo images as large icons in a ListView and reports
 * the clicked item's index through a callback. The constructor stores the list and the callback
 * and then fills the ListView, so the list must not be null when the form is built. Clicking an
 * item invokes the callback and hides the form. Losing activation also hides it, so the form is
 * hidden rather than closed and can be shown again. CellInfo compares equal by name, image and
 * family, while LoopComboBoxData only carries lists of strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 选择界面
    /// </summary>
    public class BmpListForm : Form
    {
        #region 属性
        // 图表
        private List<CellInfo> _imageList;
        public List<CellInfo> ImageList
        {
            get => _imageList;
            set => _imageList = value;
        }

        // 点击select，回调将 index 传入
        private Action<int> _clickCallback;
        /// <summary>
        /// The callback may be null, as the one-argument constructor passes; a click then only
        /// hides the form.
        /// </summary>
        public Action<int> ClickCallback
        {
            get => _clickCallback;
            set => _clickCallback = value;
        }
        #endregion
        #region 构造函数
        public BmpListForm(List<CellInfo> imageList, Action<int> callback)
        {
            // InitializeComponent must run before ConfigImageView, because it creates listView and
            // the image list that ConfigImageView fills; in the other order those fields would
            // still be null.
            InitializeComponent();
            ImageList = imageList;
            ClickCallback = callback;
            ConfigImageView();
        }
        public BmpListForm(List<CellInfo> imageList) : this(imageList, null)
        { }
        #endregion

        #region 方法
        /// <summary>
        /// 设置默认高亮元素下标
        /// </summary>
        /// <param name="index"></param>
        public void SetSelectIndex(int index)
        {
            // Negative indices are clamped to 0, so -3 selects the first item; an index past the
            // last item matches nothing and just clears every selection.
            var i = index < 0 ? 0 : index;
            for (int u = 0; u < listView.Items.Count; u++)
            {
                if (i == u)
                {
                    listView.Items[u].Focused = true;
                    listView.Items[u].Selected = true;
                    // Scrolls the list so the chosen item is on screen.
                    listView.Items[u].EnsureVisible();
                }
                else
                {
                    listView.Items[u].Selected = false;
                }
            }
        }

        /// <summary>
        /// Deactivate fires when another window takes focus, so clicking outside the popup hides
        /// it.
        /// </summary>
        private void BmpListForm_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// 配置图标列表
        /// </summary>
        private void ConfigImageView()
        {
            // Overrides the 32x32 size set in InitializeComponent, so every added image is drawn
            // at 44x36.
            listView.LargeImageList.ImageSize = new Size(44, 36);
            listView.Items.Clear();
            // BeginUpdate and EndUpdate stop redrawing while the items are added one by one.
            listView.BeginUpdate();
            foreach (var info in ImageList)
            {
                // The image is stored under the cell name, and the item below finds its picture
                // through ImageKey with that same name.
                listView.LargeImageList.Images.Add(info.Name, info.Image);
                ListViewItem item = new ListViewItem
                {
                    Text = info.Name,
                    ImageKey = info.Name,
                };
                // Items are added in ImageList order, so an item's Index equals the position of
                // its CellInfo in ImageList.
                listView.Items.Add(item);
            }
            listView.EndUpdate();
            listView.Focus();
        }

        private void listView_Click(object sender, EventArgs e)
        {
            // A click on empty space can leave nothing selected; then no index is reported and the
            // form stays open.
            if (listView.SelectedItems.Count <= 0)
            {
                return;
            }
            // Only the first selected item is reported.
            var index = listView.SelectedItems[0].Index;
            ClickCallback?.Invoke(index);
            this.Hide();
        }
        #endregion

        #region 界面
        /// <summary>
        /// Owns imageList1, so Dispose below also releases the image list.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListView listView;
        private System.Windows.Forms.ImageList imageList1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No border, no taskbar entry and manual start position make this a popup whose Location
        /// the caller must set; HideSelection false keeps the highlight visible without focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList1;
            this.listView.Location = new Point(1, 1);
            this.listView.Name = "listView";
            this.listView.Size = new Size(356, 242);
            this.listView.SmallImageList = this.imageList1;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.Click += new EventHandler(this.listView_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(32, 32);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // BmpListForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(359, 244);
            this.Controls.Add(this.listView);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "BmpListForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "BmpListForm";
            this.Deactivate += new EventHandler(this.BmpListForm_Deactivate);
            this.ResumeLayout(false);
            this.ShowInTaskbar = false;
        }
        #endregion
    }
    /// <summary>
    /// 图片，显示用
    /// </summary>
    public struct CellInfo
    {
        private string _name;
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private Image _image;
        public Image Image
        {
            get => _image;
            set => _image = value;
        }

        private string _family;
        public string Family
        {
            get => _family;
            set => _family = value;
        }

        public CellInfo(string name, Image image, string family)
        {
            // A struct constructor must assign every field before the property setters can be
            // called, hence the null assignments first.
            _name = null;
            _image = null;
            _family = null;
            Name = name;
            Image = image;
            Family = family;
        }

        public override bool Equals(object obj)
        {
            if (obj is CellInfo info)
            {
                // Image does not override Equals, so images compare by reference: two separately
                // loaded copies of one picture are not equal.
                return Name == info.Name &&
                       EqualityComparer<Image>.Default.Equals(Image, info.Image) &&
                       Family == info.Family;
            }
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same three fields Equals uses, so equal values hash alike;
                // unchecked lets the multiplications wrap on overflow, and a null field adds 0.
                int hashCode = 494219097;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
                hashCode = hashCode * -1521134295 + EqualityComparer<Image>.Default.GetHashCode(Image);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Family);
                return hashCode;
            }
        }

        /// <summary>
        /// Calls Equals(object), which boxes right on each comparison.
        /// </summary>
        static public bool operator ==(CellInfo left, CellInfo right) => left.Equals(right);
        static public bool operator !=(CellInfo left, CellInfo right) => !(left == right);
    }

    /// <summary>
    /// 可选择项的数据
    /// </summary>
    public struct LoopComboBoxData
    {
        /// <summary>
        /// In a default LoopComboBoxData every list is null until assigned.
        /// </summary>
        private List<string> _phaseSequence;
        
        public List<string> PhaseSequence
        {
            get => _phaseSequence;
            set => _phaseSequence = value;
        }

        private List<string> _polar;
        public List<string> Polar
        {
            get => _polar;
            set => _polar = value;
        }

        private List<string> _breakerType;

        public List<string> BreakerType
        {
            get => _breakerType;
            set => _breakerType = value;
        }

        private List<string> _wireType;
        
        public List<string> WireType
        {
            get => _wireType;
            set => _wireType = value;
        }

        private List<string> _wireNum;
        
        public List<string> WireNum
        {
            get => _wireNum;
            set => _wireNum = value;
        }

        private List<string> _crossSection;
        
        public List<string> CrossSection
        {
            get => _crossSection;
            set => _crossSection = value;
        }

        private List<string> _conduitType;
        
        public List<string> ConduitType
        {
            get => _conduitType;
            set => _conduitType = value;
        }

        private List<string> _diameter;
        
        public List<string> Diameter
        {
            get => _diameter;
            set => _diameter = value;
        }

        private List<string> _layMode;
        
        public List<string> LayMode
        {
            get => _layMode;
            set => _layMode = value;
        }

        private List<string> _using;
        public List<string> Using
        {
            get => _using;
            set => _using = value;
        }
    }
}

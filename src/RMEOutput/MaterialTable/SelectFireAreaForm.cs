/*
 * Builds a checkbox tree for picking Revit area plans whose title contains "建筑防火分区", together with
 * their areas, from the host document and from the linked documents that MaterialTableSetting
 * returns. The constructor fills the tree and the lookup collections at once. After the dialog
 * closes, GetSelectFireArea walks the checked leaf nodes and returns their area elements. It also
 * looks up each area's position in dicAllFireArea and uses that position to pick an entry from
 * listTransforms.
 */
using Autodesk.Revit.DB;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RMEOutput.MaterialTable
{
    public class SelectFireAreaForm : Form
    {
        Document doc;
        /// <summary>
        /// Each area shown in the tree, mapped to its display label. Insertion order (host areas
        /// first, then linked ones) is the position GetIndexFromDicAllFireArea reports, and that
        /// position indexes listTransforms.
        /// </summary>
        Dictionary<Element, string> dicAllFireArea = new Dictionary<Element, string>();
        /// <summary>
        /// Only area plans that have at least one area get an entry here.
        /// </summary>
        public Dictionary<ViewPlan, List<Element>> dicAllNodes = new Dictionary<ViewPlan, List<Element>>();
        /// <summary>
        /// Filled in build order: one null per host area, added during AddTreeViewNode, then the
        /// transforms returned for links.
        /// </summary>
        public List<Transform> listTransforms = new List<Transform>();
        /// <summary>
        /// GetSelectFireArea appends to this list and does not clear it.
        /// </summary>
        public List<Transform> listSelectTransforms = new List<Transform>();
        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private Button button3;
        private Button button2;
        private Button button1;
        private TreeView treeView1;
        public SelectFireAreaForm(Document doc)
        {
            InitializeComponent();
            this.doc = doc;
            Init();
        }
        /// <summary>
        /// The host tree must be built before the link transforms are added, so that the host's
        /// null entries sit at the front of listTransforms.
        /// </summary>
        void Init()
        {
            TreeNode node0 = treeView1.Nodes.Add("本体");
            AddTreeViewNode(doc, node0);
            TreeNode node1 = treeView1.Nodes.Add("链接");
            List<Document> listlinkdoc = new List<Document>();
            List<Transform> tmpListTransforms = new List<Transform>();
            MaterialTableSetting.GetLinkDocsAndTransform(doc, listlinkdoc, tmpListTransforms, StatisticsType.ByFireArea);
            listTransforms.AddRange(tmpListTransforms);
            foreach (Document itemDoc in listlinkdoc)
            {
                AddTreeViewNode(itemDoc, node1);
            }
            treeView1.ExpandAll();
        }
        void AddTreeViewNode(Document itemdoc, TreeNode node)
        {
            FilteredElementCollector collector = new FilteredElementCollector(itemdoc);
            // Only area plans are kept, and only those whose title contains the fire-compartment
            // text. Each one becomes a child of the given root node, with the view stored in Tag.
            foreach (ViewPlan item in collector.OfClass(typeof(ViewPlan)).OfType<ViewPlan>().ToList<ViewPlan>().FindAll(p => { return p.ViewType == ViewType.AreaPlan && p.Title.Contains("建筑防火分区"); }))
            {
                List<Element> listalls = new List<Element>();
                TreeNode node1 = node.Nodes.Add(item.Name);
                node1.Tag = item;
                // Collecting with the view's id limits the result to areas visible in that plan.
                List<Element> listareas = new FilteredElementCollector(itemdoc, item.Id).OfCategory(BuiltInCategory.OST_Areas).ToList();
                string name = string.Empty;
                foreach (Element item1 in listareas)
                {
                    name = GetParameterValue(item1);
                    node1.Nodes.Add(name).Tag = item1;
                    // Dictionary.Add throws if the same element is already a key.
                    dicAllFireArea.Add(item1, name);
                    listalls.Add(item1);
                    // Only host areas add a transform slot, as null. Linked areas rely on the
                    // transforms appended in Init.
                    if (itemdoc == doc)
                    {
                        listTransforms.Add(null);
                    }
                }
                if (listalls.Count > 0)
                    dicAllNodes.Add(item, listalls);
            }
        }
        string GetParameterValue(Element item)
        {
            // Missing parameters add nothing. For example, an area named F1 whose only filled
            // parameter is 耐火等级 = 一级 gives "F1【一级】".
            return item.Name + "【" + GetParam(item, "防火分类") + GetParam(item, "火灾危险性") + GetParam(item, "使用性质") + GetParam(item, "耐火等级") + "】";
        }
        string GetParam(Element item, string para)
        {
            string name = string.Empty;
            Parameter parama = item.GetParameter(para);
            // A parameter that is absent or has no value yields an empty string instead of null.
            if (parama != null && parama.HasValue)
            {
                name = parama.AsString();
            }
            return name;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            SetAll(true);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SetAll(false);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Only the two root nodes are inverted, and each new state is pushed down to their
            // children. A root with mixed children therefore ends up uniform, not per-leaf
            // inverted.
            for (int i = 0; i < treeView1.Nodes.Count; i++)
            {
                TreeNode item = treeView1.Nodes[i];
                item.Checked = !item.Checked;
                MaterialTableSetting.SetChildNodeCheckedState(item, item.Checked);
            }
        }

        private void SelectFireAreaForm_Load(object sender, EventArgs e)
        {
            Icon = WelviVio.LIB.Resource.WelviVioIcon;
        }

        void SetAll(bool flag)
        {
            for (int i = 0; i < treeView1.Nodes.Count; i++)
            {
                TreeNode item = treeView1.Nodes[i];
                item.Checked = flag;
                MaterialTableSetting.SetChildNodeCheckedState(item, flag);
            }
        }
        /// <summary>
        /// Reads only the third tree level (root, then plan, then area) and ignores checks on root
        /// or plan nodes. A leaf is matched back to dicAllFireArea through its Tag.
        /// </summary>
        public List<Element> GetSelectFireArea()
        {
            List<Element> selectfirearea = new List<Element>();
            foreach (TreeNode item in treeView1.Nodes)
            {
                foreach (TreeNode item1 in item.Nodes)
                {
                    foreach (TreeNode item2 in item1.Nodes)
                    {
                        if (item2.Checked == true)
                        {
                            KeyValuePair<Element, string> firearea = dicAllFireArea.FirstOrDefault(p => p.Key == item2.Tag as Element);
                            if(firearea.Key!=null)
                            {
                                selectfirearea.Add(firearea.Key);
                                int index = GetIndexFromDicAllFireArea(firearea);
                                if (index != -1)
                                {
                                    // The area's position in dicAllFireArea is used directly as an
                                    // index into listTransforms. For a host area this gives its
                                    // null slot.
                                    listSelectTransforms.Add(listTransforms[index]);
                                }
                            }
                        }
                    }
                }
            }
            return selectfirearea;
        }
        int GetIndexFromDicAllFireArea(KeyValuePair<Element, string> firearea)
        {
            int index = -1;
            for (int i = 0; i < dicAllFireArea.Count; i++)
            {
                if(firearea.Key== dicAllFireArea.ElementAt(i).Key)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked in code also raises this event, so SetAll and button3_Click reach
            // this handler as well as making their own call.
            MaterialTableSetting.SetChildNodeCheckedState(e.Node, e.Node.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.button3 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.treeView1 = new TreeView();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(201, 217);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(201, 249);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new Point(201, 90);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 9;
            this.button3.Text = "反选";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(201, 51);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "全不选";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(201, 12);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "全选";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(183, 263);
            this.treeView1.TabIndex = 10;
            this.treeView1.AfterCheck += new TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // SelectFireAreaForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(288, 287);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFireAreaForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择防火分区";
            this.Load += new EventHandler(this.SelectFireAreaForm_Load);
            this.ResumeLayout(false);
        }
    }
}

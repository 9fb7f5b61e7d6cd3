/*
 * Runs the material-table export wizard for Revit elements. The user picks a specialty, a
 * statistics mode, options, and the categories and MEP systems to include, and each choice is
 * written into the shared MaterialTableSetting. Picking a specialty rebuilds both check-box trees
 * from lists that MaterialTableSetting supplies. Confirming reads the checked nodes back into that
 * object, makes sure a TableSetting exists, filters elements and saves the category check states
 * to an XML user-settings file, which the first Load reads back. Choosing the floor, area or
 * fire-area mode closes the dialog at once with its own DialogResult, while the project mode keeps
 * it open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.LIB.HYControls;
using Autodesk.Revit.DB;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 材料表导出向导窗口
    /// </summary>
    public class MaterialTableGuideForm : HYBaseForm
    {
        /// <summary>
        /// Stays null until the settings dialog is confirmed or BtnOk_Click fills it with that
        /// dialog's initial values.
        /// </summary>
        private TableSetting _tableSetting = null;
        /// <summary>
        /// 获得最新的设置
        /// </summary>
        public TableSetting TableSetting
        {
            get { return _tableSetting; }
            set { _tableSetting = value; }
        }

        /// <summary>
        /// Every handler uses this without a null check, so it must be assigned before the form
        /// loads, because Form_Load already triggers RdoBtnProject_CheckedChanged.
        /// </summary>
        private MaterialTableSetting _materialTableSetting = null;
        /// <summary>
        /// 获得最新的设置
        /// </summary>
        public MaterialTableSetting MaterialTableSetting
        {
            get { return _materialTableSetting; }
            set { _materialTableSetting = value; }
        }

        /// <summary>
        /// 第一次加载
        /// </summary>
        public bool IsFirstLoad { get; set; }

        private System.ComponentModel.IContainer components = null;
        private HYGroupBoxBlackSide GrpBoxSpecialty;
        private HYGroupBoxBlackSide GrpBoxStatistics;
        private HYGroupBoxBlackSide GrpBoxOption;
        private System.Windows.Forms.TreeView CategoryTreeView;
        private System.Windows.Forms.TreeView SystemTreeView;
        private System.Windows.Forms.Button BtnSetting;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.RadioButton RdoBtnOthers;
        private System.Windows.Forms.RadioButton RdoBtnMEP;
        private System.Windows.Forms.RadioButton RdoBtnArch;
        private System.Windows.Forms.RadioButton RdoBtnFireArea;
        private System.Windows.Forms.RadioButton RdoBtnArea;
        private System.Windows.Forms.RadioButton RdoBtnBuilding;
        private System.Windows.Forms.RadioButton RdoBtnProject;
        private System.Windows.Forms.CheckBox ChkBoxFitting;
        private System.Windows.Forms.CheckBox ChkBoxLink;

        public MaterialTableGuideForm() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        private void BtnSetting_Click(object sender, EventArgs e)
        {
            // The settings dialog gets the specialty read from the radio tags and this form's
            // location and size.
            using(TableSettingForm form = new TableSettingForm(GetSelectedSpecialtyType(), this.Location, this.Size))
            {
                // The result is taken only when the settings dialog is confirmed.
                if(form.ShowDialog() == DialogResult.OK)
                    this.TableSetting = form.GetUIData();
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Both calls append to the lists in MaterialTableSetting and do not clear them first.
            GetSelectCategorys(); //专业构件
            GetSelectSystems();  //管道系统

            // Setting DialogResult to None keeps the modal form open so the user can correct the
            // selection.
            if(this.MaterialTableSetting.SelectCategory.Count == 0)
            {
                HYMessageBox.Show("请至少勾选一个构件类型!");

                //关闭/打开窗口
                this.DialogResult = System.Windows.Forms.DialogResult.None;

                return;
            }

            if(this.TableSetting == null)
            {
                // The form is created but never shown, so GetUIData returns whatever values it
                // starts with; the using block disposes it right away.
                using(TableSettingForm form = new TableSettingForm(GetSelectedSpecialtyType(), this.Location, this.Size))
                {
                    this.TableSetting = form.GetUIData();
                }
            }

            if(this.MaterialTableSetting.SelectCategory.Count == 0)
            {
                HYMessageBox.Show("请至少配置一个调节项目表的视图!");

                //关闭/打开窗口
                this.DialogResult = System.Windows.Forms.DialogResult.None;

                return;
            }

            //根据窗口返回的进行筛选出要生成表格的Element
            this.MaterialTableSetting.FilterElements();

            //保存拾取数据
            SaveData();

            //关闭/打开窗口
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            //保存窗口数据
            SaveUserDataIntoXML();

            // The file name is the class name plus the temp extension;
            // ReadXMLAndSetSaveDatatToCtrl builds the same name, so the two must stay in step.
            string fileName = this.GetType().Name + Configure.TempFileExtension;
            XMLUserSetting xmlUserSetting = new XMLUserSetting();
            string categoryName = string.Empty;
            // The key is the checked specialty radio's name, and it falls back to "RdoBtnOthers"
            // whenever neither Arch nor MEP is checked; the read side uses the same rule.
            if(this.RdoBtnArch.Checked)
            {
                categoryName = "RdoBtnArch";
            }
            else if(this.RdoBtnMEP.Checked)
            {
                categoryName = "RdoBtnMEP";
            }
            else
            {
                categoryName = "RdoBtnOthers";
            }

            xmlUserSetting.WriteValue(fileName, categoryName, SaveSelectCategoryNamesToString());
        }

        /// <summary>
        /// Writes one 0/1 flag per node in tree order, each root followed by its children. For
        /// example, a checked root with children checked, unchecked and checked gives "1,1,0,1".
        /// </summary>
        private string SaveSelectCategoryNamesToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach(TreeNode node in this.CategoryTreeView.Nodes)
            {
                builder.Append(Convert.ToInt16(node.Checked) + ",");
                foreach(TreeNode childNode in node.Nodes)
                {
                    builder.Append(Convert.ToInt16(childNode.Checked) + ",");
                }
            }

            // Drops the comma left after the last flag.
            builder.Remove(builder.Length - 1, 1);

            return builder.ToString();
        }

        /// <summary>
        /// 收集构件
        /// </summary>
        private void GetSelectCategorys()
        {
            if(this.CategoryTreeView.Nodes == null)
            {
                return;
            }
            foreach(TreeNode node in this.CategoryTreeView.Nodes)
            {
                // Only second-level nodes are turned into categories; the root node's own check
                // state is ignored.
                if(node.Nodes.Count != 0)
                {
                    foreach(TreeNode childNode in node.Nodes)
                    {
                        if(childNode.Checked)
                        {
                            // The child's display text is the lookup key, so it must match the
                            // names from GetCategorysBySpecialtyType.
                            Autodesk.Revit.DB.BuiltInCategory builtInCategory = this.MaterialTableSetting.GetCategoryByName(childNode.Text);
                            this.MaterialTableSetting.SelectCategory.Add(builtInCategory);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 收集系统
        /// </summary>
        private void GetSelectSystems()
        {
            if(this.SystemTreeView.Nodes == null)
            {
                return;
            }
            foreach(TreeNode node in this.SystemTreeView.Nodes)
            {
                if(node.Nodes.Count != 0)
                {
                    foreach(TreeNode childNode in node.Nodes)
                    {
                        if(childNode.Checked)
                        {
                            // Children under the root whose text matches the duct root created in
                            // LoadSystemTypeTreeView go to the duct list; children under any other
                            // root go to the pipe list.
                            if("风管系统" == node.Text)
                            {
                                this.MaterialTableSetting.SelectDuctSystem.Add(childNode.Text);
                            }
                            else
                            {
                                this.MaterialTableSetting.SelectPipeSystem.Add(childNode.Text);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 专业类型 发生变化
        /// </summary>
        private void RdoBtnSpecialtyType_CheckChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;

            short type = 0;
            // The tags "0", "1" and "2" are parsed and cast to SpecialtyType; if parsing fails,
            // type stays 0.
            short.TryParse(radio.Tag.ToString(), out type);
            // The handler does not test radio.Checked, so it runs for any radio that raises
            // CheckedChanged.
            SpecialtyType specialtyType = (SpecialtyType)type;
            //存储结果
            this.MaterialTableSetting.SelectSpecialtyType = specialtyType;
            //按构件类型分类
            LoadCategoryTreeView(specialtyType);
            //按照专业类型加载系统类型
            LoadSystemTypeTreeView(specialtyType);
        }

        /// <summary>
        /// 获得单选按钮是选择的专业类型
        /// </summary>
        private SpecialtyType GetSelectedSpecialtyType()
        {
            SpecialtyType type;
            string name = string.Empty;
            if(this.RdoBtnArch.Checked)
            {
                name = this.RdoBtnArch.Tag.ToString();
            }
            else if(this.RdoBtnMEP.Checked)
            {
                name = this.RdoBtnMEP.Tag.ToString();
            }
            else if(this.RdoBtnOthers.Checked)
            {
                name = this.RdoBtnOthers.Tag.ToString();
            }

            // Enum.TryParse also accepts numeric strings such as the tags. If no radio is checked,
            // name is empty, parsing fails and type is left at its default of 0.
            Enum.TryParse<SpecialtyType>(name, out type);
            return type;
        }


        /// <summary>
        /// 按照专业类型加载构件分类
        /// </summary>
        private void LoadCategoryTreeView(SpecialtyType specialtyType)
        {
            // Builds a single root with the category names as children; GetSelectCategorys and the
            // saved flag string both depend on this two-level shape.
            this.CategoryTreeView.Nodes.Clear();

            TreeNode rootNode = this.CategoryTreeView.Nodes.Add("专业构件");

            //加载专业类别构件
            string[] categorysName = this.MaterialTableSetting.GetCategorysBySpecialtyType(specialtyType);
            for(int i = 0;i < categorysName.Length;i++)
            {
                rootNode.Nodes.Add(categorysName[i]);
            }

            this.CategoryTreeView.ExpandAll();
        }

        /// <summary>
        /// 按照专业类型加载系统类型
        /// </summary>
        /// <param name="specialtyType"></param>
        private void LoadSystemTypeTreeView(SpecialtyType specialtyType)
        {
            this.SystemTreeView.Nodes.Clear();

            // For Electric the tree is left empty, so GetSelectSystems adds nothing.
            if(SpecialtyType.Electric == specialtyType)//电专业下 暂时不需要
            {
                return;
            }

            TreeNode node = null;
            int count = 0;
            // HVAC gets the duct root first, followed by the pipe root; any other non-Electric
            // specialty gets only the pipe root.
            if(SpecialtyType.HVAC == specialtyType)
            {
                node = this.SystemTreeView.Nodes.Add("风管系统");

                count = this.MaterialTableSetting.DuctSystems.Count;
                for(int i = 0;i < count;i++)
                {
                    node.Nodes.Add(this.MaterialTableSetting.DuctSystems[i]);
                }
            }

            node = this.SystemTreeView.Nodes.Add("管路类系统");
            count = this.MaterialTableSetting.PipeSystems.Count;
            for(int i = 0;i < count;i++)
            {
                node.Nodes.Add(this.MaterialTableSetting.PipeSystems[i]);
            }

            this.SystemTreeView.ExpandAll();

            if(this.SystemTreeView.Nodes.Count > 0)
            {
                // Scrolls back to the first root after the trees are rebuilt and expanded.
                this.SystemTreeView.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        /// Keeps the levels whose elevation lies within bottom..top, both ends inclusive, in
        /// Level.Elevation units, and sorts them ascending. With bottom 0 and top 10, levels at 0
        /// and 10 are kept and a level at 12 is dropped.
        /// </summary>
        public static List<Level> GetSortLevels(Autodesk.Revit.DB.Document doc, double bottom, double top)
        {
            List<Level> sortLevels = new List<Level>();

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            IList<Element> elements = collector.OfClass(typeof(Level)).ToElements();
            foreach(Element element in elements)
            {
                Level level = element as Level;
                double levelElevation = level.Elevation;
                if(levelElevation >= bottom && levelElevation <= top)
                {
                    sortLevels.Add(level);
                }
            }

            sortLevels.Sort(new LevelComparer());
            return sortLevels;
        }


        /// <summary>
        /// 统计方式
        /// </summary>
        private void RdoBtnBuilding_CheckedChanged(object sender, EventArgs e)
        {
            // IsFirstLoad stops the dialog from closing while Form_Load is still setting up the
            // controls.
            if(!this.RdoBtnBuilding.Checked || IsFirstLoad)
            {
                return;
            }
            // Giving DialogResult a value on a modal form closes it. Each mode uses its own result
            // (Retry here, Abort for area, Ignore for fire area), so the code that shows the
            // dialog can tell them apart.
            this.MaterialTableSetting.SelectStatisticsType = StatisticsType.ByFloor;

            //关闭/打开窗口
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
        }

        /// <summary>
        /// 统计方式
        /// </summary>
        private void RdoBtnProject_CheckedChanged(object sender, EventArgs e)
        {
            // The project mode only records the choice and keeps the dialog open.
            if(!this.RdoBtnProject.Checked)
            {
                return;
            }
            this.MaterialTableSetting.SelectStatisticsType = StatisticsType.ByProject;
        }

        /// <summary>
        /// 统计方式
        /// </summary>
        private void RdoBtnArea_CheckedChanged(object sender, EventArgs e)
        {
            if(!this.RdoBtnArea.Checked || IsFirstLoad)
            {
                return;
            }
            // Closes the dialog with Abort to signal area statistics.
            this.MaterialTableSetting.SelectStatisticsType = StatisticsType.ByArea;

            //关闭/打开窗口
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
        }

        /// <summary>
        /// 统计方式
        /// </summary>
        private void RdoBtnFireArea_CheckedChanged(object sender, EventArgs e)
        {
            if(!this.RdoBtnFireArea.Checked || IsFirstLoad)
            {
                return;
            }
            // Closes the dialog with Ignore to signal fire-area statistics.
            this.MaterialTableSetting.SelectStatisticsType = StatisticsType.ByFireArea;

            //关闭/打开窗口
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        }

        /// <summary>
        /// 统计链接项目内的模型
        /// </summary>
        private void ChkBoxLink_CheckedChanged(object sender, EventArgs e)
        {
            // The two option boxes write straight into MaterialTableSetting as they toggle.
            this.MaterialTableSetting.IsStatisticsLinkModel = this.ChkBoxLink.Checked;
        }

        /// <summary>
        /// 统计管件
        /// </summary>
        private void ChkBoxFitting_CheckedChanged(object sender, EventArgs e)
        {
            this.MaterialTableSetting.IsMergeFitting = this.ChkBoxFitting.Checked;
        }

        /// <summary>
        /// 点击 treeview 上checkbox，其所有子节点全选或全不选
        /// </summary>
        private void TreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Check changes made in code arrive with TreeViewAction.Unknown. Skipping them stops
            // the cascade from re-triggering itself when child nodes are set, and keeps restored
            // states from spreading to children.
            if(e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            // Both trees share this handler.
            MaterialTableSetting.SetChildNodeCheckedState(e.Node, e.Node.Checked);
        }


        /// <summary>
        /// 展开所有层次
        /// </summary>
        public void ExpandAllTreeView()
        {
            this.CategoryTreeView.ExpandAll();

            this.SystemTreeView.ExpandAll();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Restoring and the project default only run on the first load. Clearing the flag
            // afterwards lets the floor, area and fire-area radios close the dialog from then on.
            if(this.IsFirstLoad)
            {
                ReadXMLAndSetSaveDatatToCtrl();

                // Checking this radio runs RdoBtnProject_CheckedChanged, which sets the ByProject
                // mode.
                RdoBtnProject.Checked = true;
                this.IsFirstLoad = false;
            }
        }

        private void ReadXMLAndSetSaveDatatToCtrl()
        {
            // The specialty key below is chosen after this call, from whichever radio is checked
            // at that point.
            GetXMLSaveDataSetIntoCtrl(null);
            string fileName = this.GetType().Name + Configure.TempFileExtension;
            XMLUserSetting xmlUserSetting = new XMLUserSetting();
            string categoryName = string.Empty;

            #region 专业类型
            if(this.RdoBtnArch.Checked)
            {
                categoryName = "RdoBtnArch";
            }
            else if(this.RdoBtnMEP.Checked)
            {
                categoryName = "RdoBtnMEP";
            }
            else
            {
                categoryName = "RdoBtnOthers";
            }
            #endregion

            string result = xmlUserSetting.ReadValue(fileName, categoryName);
            // Returns quietly when nothing has been saved under this key.
            if(string.IsNullOrWhiteSpace(result))
            {
                return;
            }

            string[] resultArray = result.Split(',');
            int index = 0;
            if(resultArray.Length == 0)
            {
                return;
            }
            try
            {
                // Flags are read back in the same root-then-children order
                // SaveSelectCategoryNamesToString wrote them in, and each nonzero value becomes
                // checked.
                foreach(TreeNode node in this.CategoryTreeView.Nodes)
                {
                    node.Checked = Convert.ToBoolean(resultArray[index].ToInt(0));
                    index++;
                    foreach(TreeNode childNode in node.Nodes)
                    {
                        childNode.Checked = Convert.ToBoolean(resultArray[index].ToInt(0));
                        index++;
                    }
                }
            }
            catch(Exception)
            {

                // If the list is shorter than the current tree, the index runs past the end; the
                // exception is caught here and only this message is shown.
                HYMessageBox.Show("未获取历史表格内容!");
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the specialty radios to one shared handler, whose Tag values "0"–"2" become
        /// SpecialtyType. Each statistics radio gets its own handler, and both trees share
        /// TreeView1_AfterCheck. BtnCancel also carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.GrpBoxSpecialty = new HYGroupBoxBlackSide();
            this.RdoBtnOthers = new System.Windows.Forms.RadioButton();
            this.RdoBtnMEP = new System.Windows.Forms.RadioButton();
            this.RdoBtnArch = new System.Windows.Forms.RadioButton();
            this.GrpBoxStatistics = new HYGroupBoxBlackSide();
            this.RdoBtnFireArea = new System.Windows.Forms.RadioButton();
            this.RdoBtnArea = new System.Windows.Forms.RadioButton();
            this.RdoBtnBuilding = new System.Windows.Forms.RadioButton();
            this.RdoBtnProject = new System.Windows.Forms.RadioButton();
            this.GrpBoxOption = new HYGroupBoxBlackSide();
            this.ChkBoxFitting = new System.Windows.Forms.CheckBox();
            this.ChkBoxLink = new System.Windows.Forms.CheckBox();
            this.CategoryTreeView = new System.Windows.Forms.TreeView();
            this.SystemTreeView = new System.Windows.Forms.TreeView();
            this.BtnSetting = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.GrpBoxSpecialty.SuspendLayout();
            this.GrpBoxStatistics.SuspendLayout();
            this.GrpBoxOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpBoxSpecialty
            // 
            this.GrpBoxSpecialty.Controls.Add(this.RdoBtnOthers);
            this.GrpBoxSpecialty.Controls.Add(this.RdoBtnMEP);
            this.GrpBoxSpecialty.Controls.Add(this.RdoBtnArch);
            this.GrpBoxSpecialty.Location = new System.Drawing.Point(13, 13);
            this.GrpBoxSpecialty.Name = "GrpBoxSpecialty";
            this.GrpBoxSpecialty.Size = new System.Drawing.Size(71, 113);
            this.GrpBoxSpecialty.TabIndex = 0;
            this.GrpBoxSpecialty.TabStop = false;
            this.GrpBoxSpecialty.Text = "专业";
            // 
            // RdoBtnOthers
            // 
            this.RdoBtnOthers.AutoSize = true;
            this.RdoBtnOthers.Location = new System.Drawing.Point(7, 67);
            this.RdoBtnOthers.Name = "RdoBtnOthers";
            this.RdoBtnOthers.Size = new System.Drawing.Size(47, 16);
            this.RdoBtnOthers.TabIndex = 2;
            this.RdoBtnOthers.TabStop = true;
            this.RdoBtnOthers.Tag = "2";
            this.RdoBtnOthers.Text = "其他";
            this.RdoBtnOthers.UseVisualStyleBackColor = true;
            this.RdoBtnOthers.CheckedChanged += new System.EventHandler(this.RdoBtnSpecialtyType_CheckChanged);
            // 
            // RdoBtnMEP
            // 
            this.RdoBtnMEP.AutoSize = true;
            this.RdoBtnMEP.Location = new System.Drawing.Point(7, 44);
            this.RdoBtnMEP.Name = "RdoBtnMEP";
            this.RdoBtnMEP.Size = new System.Drawing.Size(59, 16);
            this.RdoBtnMEP.TabIndex = 1;
            this.RdoBtnMEP.TabStop = true;
            this.RdoBtnMEP.Tag = "1";
            this.RdoBtnMEP.Text = "机电";
            this.RdoBtnMEP.UseVisualStyleBackColor = true;
            this.RdoBtnMEP.CheckedChanged += new System.EventHandler(this.RdoBtnSpecialtyType_CheckChanged);
            // 
            // RdoBtnArch
            // 
            this.RdoBtnArch.AutoSize = true;
            this.RdoBtnArch.Location = new System.Drawing.Point(7, 21);
            this.RdoBtnArch.Name = "RdoBtnArch";
            this.RdoBtnArch.Size = new System.Drawing.Size(47, 16);
            this.RdoBtnArch.TabIndex = 0;
            this.RdoBtnArch.TabStop = true;
            this.RdoBtnArch.Tag = "0";
            this.RdoBtnArch.Text = "建筑";
            this.RdoBtnArch.UseVisualStyleBackColor = true;
            this.RdoBtnArch.CheckedChanged += new System.EventHandler(this.RdoBtnSpecialtyType_CheckChanged);
            // 
            // GrpBoxStatistics
            // 
            this.GrpBoxStatistics.Controls.Add(this.RdoBtnFireArea);
            this.GrpBoxStatistics.Controls.Add(this.RdoBtnArea);
            this.GrpBoxStatistics.Controls.Add(this.RdoBtnBuilding);
            this.GrpBoxStatistics.Controls.Add(this.RdoBtnProject);
            this.GrpBoxStatistics.Location = new System.Drawing.Point(90, 13);
            this.GrpBoxStatistics.Name = "GrpBoxStatistics";
            this.GrpBoxStatistics.Size = new System.Drawing.Size(120, 113);
            this.GrpBoxStatistics.TabIndex = 1;
            this.GrpBoxStatistics.TabStop = false;
            this.GrpBoxStatistics.Text = "统计方式";
            // 
            // RdoBtnFireArea
            // 
            this.RdoBtnFireArea.AutoSize = true;
            this.RdoBtnFireArea.Location = new System.Drawing.Point(6, 89);
            this.RdoBtnFireArea.Name = "RdoBtnFireArea";
            this.RdoBtnFireArea.Size = new System.Drawing.Size(107, 16);
            this.RdoBtnFireArea.TabIndex = 6;
            this.RdoBtnFireArea.Tag = "3";
            this.RdoBtnFireArea.Text = "按防火分区统计";
            this.RdoBtnFireArea.UseVisualStyleBackColor = true;
            this.RdoBtnFireArea.CheckedChanged += new System.EventHandler(this.RdoBtnFireArea_CheckedChanged);
            // 
            // RdoBtnArea
            // 
            this.RdoBtnArea.AutoSize = true;
            this.RdoBtnArea.Location = new System.Drawing.Point(6, 67);
            this.RdoBtnArea.Name = "RdoBtnArea";
            this.RdoBtnArea.Size = new System.Drawing.Size(83, 16);
            this.RdoBtnArea.TabIndex = 5;
            this.RdoBtnArea.Tag = "2";
            this.RdoBtnArea.Text = "按区域统计";
            this.RdoBtnArea.UseVisualStyleBackColor = true;
            this.RdoBtnArea.CheckedChanged += new System.EventHandler(this.RdoBtnArea_CheckedChanged);
            // 
            // RdoBtnBuilding
            // 
            this.RdoBtnBuilding.AutoSize = true;
            this.RdoBtnBuilding.Location = new System.Drawing.Point(6, 44);
            this.RdoBtnBuilding.Name = "RdoBtnBuilding";
            this.RdoBtnBuilding.Size = new System.Drawing.Size(83, 16);
            this.RdoBtnBuilding.TabIndex = 4;
            this.RdoBtnBuilding.Tag = "1";
            this.RdoBtnBuilding.Text = "按楼层统计";
            this.RdoBtnBuilding.UseVisualStyleBackColor = true;
            this.RdoBtnBuilding.CheckedChanged += new System.EventHandler(this.RdoBtnBuilding_CheckedChanged);
            // 
            // RdoBtnProject
            // 
            this.RdoBtnProject.AutoSize = true;
            this.RdoBtnProject.Location = new System.Drawing.Point(6, 21);
            this.RdoBtnProject.Name = "RdoBtnProject";
            this.RdoBtnProject.Size = new System.Drawing.Size(83, 16);
            this.RdoBtnProject.TabIndex = 3;
            this.RdoBtnProject.Tag = "0";
            this.RdoBtnProject.Text = "按项目统计";
            this.RdoBtnProject.UseVisualStyleBackColor = true;
            this.RdoBtnProject.CheckedChanged += new System.EventHandler(this.RdoBtnProject_CheckedChanged);
            // 
            // GrpBoxOption
            // 
            this.GrpBoxOption.Controls.Add(this.ChkBoxFitting);
            this.GrpBoxOption.Controls.Add(this.ChkBoxLink);
            this.GrpBoxOption.Location = new System.Drawing.Point(216, 13);
            this.GrpBoxOption.Name = "GrpBoxOption";
            this.GrpBoxOption.Size = new System.Drawing.Size(116, 113);
            this.GrpBoxOption.TabIndex = 1;
            this.GrpBoxOption.TabStop = false;
            this.GrpBoxOption.Text = "选项";
            // 
            // ChkBoxFitting
            // 
            this.ChkBoxFitting.AutoSize = true;
            this.ChkBoxFitting.Location = new System.Drawing.Point(7, 42);
            this.ChkBoxFitting.Name = "ChkBoxFitting";
            this.ChkBoxFitting.Size = new System.Drawing.Size(96, 16);
            this.ChkBoxFitting.TabIndex = 1;
            this.ChkBoxFitting.Text = "统计管件";
            this.ChkBoxFitting.UseVisualStyleBackColor = true;
            this.ChkBoxFitting.CheckedChanged += new System.EventHandler(this.ChkBoxFitting_CheckedChanged);
            // 
            // ChkBoxLink
            // 
            this.ChkBoxLink.AutoSize = true;
            this.ChkBoxLink.Location = new System.Drawing.Point(7, 20);
            this.ChkBoxLink.Name = "ChkBoxLink";
            this.ChkBoxLink.Size = new System.Drawing.Size(96, 16);
            this.ChkBoxLink.TabIndex = 0;
            this.ChkBoxLink.Text = "统计链接模型";
            this.ChkBoxLink.UseVisualStyleBackColor = true;
            this.ChkBoxLink.CheckedChanged += new System.EventHandler(this.ChkBoxLink_CheckedChanged);
            // 
            // CategoryTreeView
            // 
            this.CategoryTreeView.CheckBoxes = true;
            this.CategoryTreeView.Location = new System.Drawing.Point(12, 132);
            this.CategoryTreeView.Name = "CategoryTreeView";
            this.CategoryTreeView.Size = new System.Drawing.Size(145, 360);
            this.CategoryTreeView.TabIndex = 2;
            this.CategoryTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterCheck);
            // 
            // SystemTreeView
            // 
            this.SystemTreeView.CheckBoxes = true;
            this.SystemTreeView.Location = new System.Drawing.Point(163, 132);
            this.SystemTreeView.Name = "SystemTreeView";
            this.SystemTreeView.Size = new System.Drawing.Size(169, 360);
            this.SystemTreeView.TabIndex = 3;
            this.SystemTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterCheck);
            // 
            // BtnSetting
            // 
            this.BtnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSetting.Location = new System.Drawing.Point(96, 502);
            this.BtnSetting.Name = "BtnSetting";
            this.BtnSetting.Size = new System.Drawing.Size(75, 23);
            this.BtnSetting.TabIndex = 4;
            this.BtnSetting.Text = "参数设置";
            this.BtnSetting.UseVisualStyleBackColor = true;
            this.BtnSetting.Click += new System.EventHandler(this.BtnSetting_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.Location = new System.Drawing.Point(177, 502);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 5;
            this.BtnOk.Text = "确定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(258, 502);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 6;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // MaterialTableGuideForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 533);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnSetting);
            this.Controls.Add(this.SystemTreeView);
            this.Controls.Add(this.CategoryTreeView);
            this.Controls.Add(this.GrpBoxOption);
            this.Controls.Add(this.GrpBoxStatistics);
            this.Controls.Add(this.GrpBoxSpecialty);
            this.Name = "MaterialTableGuideForm";
            this.Text = "材料表";
            this.Load += new System.EventHandler(this.Form_Load);
            this.GrpBoxSpecialty.ResumeLayout(false);
            this.GrpBoxSpecialty.PerformLayout();
            this.GrpBoxStatistics.ResumeLayout(false);
            this.GrpBoxStatistics.PerformLayout();
            this.GrpBoxOption.ResumeLayout(false);
            this.GrpBoxOption.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 按标高高程排序
        /// </summary>
        private class LevelComparer : IComparer<Level>
        {
            /// <summary>
            /// Orders levels by ascending elevation for GetSortLevels.
            /// </summary>
            public int Compare(Level x, Level y)
            {
                return x.Elevation.CompareTo(y.Elevation);
            }
        }
    }
}

/*
 * Lets the user review distribution-box systems read from a Revit model in a tree grid, edit their
 * loop settings, and draw a system diagram into a drafting view. The grid has three levels: system
 * rows, loop rows under each system, and device rows under each loop. Menu actions that need work
 * outside the form only set PickItem, BePick and BeSelected and close the dialog with OK;
 * SingleSelect and SystemCreate are the public entry points that load boxes and draw. Each row's
 * Tag holds its ElectricSystemDiagramInfo, and grid edits are copied into it. AutoSystemService
 * then recalculates currents and breaker names on that info, and the results are written into
 * neighbouring cells. mIsLoading mutes selection handling while the tree fills, and the form size,
 * breaker plan index and lay-mode items are saved on close and read on the next open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.LIB.HYControls;
using Autodesk.Revit.UI;
using RMEOutput.ElectricAutoSystemDiagram;
using RMEOutput;
using HYElectricCalculation.SectionalAreaCalculation;
using WelviVio.Revit.Electric.Common;
using AdvancedDataGridView;

namespace RMEOutput
{
    /// <summary>
    /// 自动生成系统图
    /// </summary>
    public class AutoSystemCreateForm : HYBaseForm
    {
        #region 界面

        /// <summary>
        /// True while the tree and bottom panel are being filled, so SelectionChanged returns early
        /// and rows added in code do not overwrite the panel. Frm_Load and RefreshTreeData set it,
        /// and only the end of a non-empty RefreshTreeData clears it.
        /// </summary>
        private bool mIsLoading;
        /// <summary>
        /// Reads systems from the model and recalculates calculated current, setting current,
        /// breaker name and polarity on an ElectricSystemDiagramInfo in place; the document
        /// constructor builds it with the saved breaker plan index.
        /// </summary>
        private readonly AutoSystemService m_Service;
        private readonly ExternalCommandData m_cmdData;
        /// <summary>
        /// Index of the breaker plan chosen in CircuitBreakerForm; read from user settings in the
        /// constructor and written back in Form_FormClosed under the same file name and key.
        /// </summary>
        private int mSelectIndex;
        /// <summary>
        /// It starts at 100 and takes the scale of the last drafting view matched by name. That
        /// value is then the scale for a newly created drafting view.
        /// </summary>
        private int mViewScale;
        /// <summary>
        /// Top-level system infos whose Children are loops and whose loops' Children are devices,
        /// the same three levels RefreshTreeData builds in the grid. SingleSelect replaces it, and
        /// SystemCreate adds loops to it only for the length of one drawing.
        /// </summary>
        private List<ElectricSystemDiagramInfo> mSystemDiagramInfoLst;
        /// <summary>
        /// Replaced with the UI document's Document at the start of each drawing in SystemCreate.
        /// </summary>
        private Document mDoc;
        /// <summary>
        /// Overlay combo for the lay-mode column, which is read-only in the grid;
        /// dgv_Main_CellClick moves it over the clicked cell and its choice is written into that
        /// cell.
        /// </summary>
        private readonly WelviVioComboBox mCommonComboBox;

        /// <summary>
        /// Action chosen before the dialog closed with OK, for the caller to read: a Chinese action
        /// label or the reload handler's name. It is cleared after a successful drawing.
        /// </summary>
        public string PickItem { get; set; }

        /// <summary>
        /// Set only by the single-select and box-select actions, marking that the chosen action is
        /// a pick in the model.
        /// </summary>
        public bool BePick { get; set; }

        /// <summary>
        /// Set by every menu action that closes the form. When it stays false, as when the user
        /// closes the window, Form_FormClosed forces DialogResult to Cancel.
        /// </summary>
        public bool BeSelected { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        public AutoSystemCreateForm()
        {
            // Created before the designer code: the grid may scroll while it is laid out.
            mCommonComboBox = new WelviVioComboBox() { Name = "cobLayMode" };
            InitializeComponent();           
            mViewScale = 100;
            mSystemDiagramInfoLst = new List<ElectricSystemDiagramInfo>();
            PickItem = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the designer controls exist before the
        /// saved plan index is read and the service is built with it.
        /// </summary>
        public AutoSystemCreateForm(ExternalCommandData cmdData, Document doc) : this()
        {
            mDoc = doc;

            m_cmdData = cmdData;
            var readValue = new XMLUserSetting().ReadValue(GetType().Name + "SelectIndex", "NSelectIndex");
            mSelectIndex = StringTools.ToInt(readValue, default);

            m_Service = new AutoSystemService(doc, mSelectIndex);
        }

        /// <summary>
        /// 重新加载配置
        /// </summary>
        private void ReloadConfigBtn_Click(object sender, EventArgs e)
        {
            // Closes with OK and leaves the reload itself to the caller, which can tell this
            // action apart by the handler name in PickItem.
            PickItem = "ReloadConfigBtn_Click";
            BeSelected = true;
            DialogResult = DialogResult.OK;
        }

        private void SetCircuitBreaker_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current plan index; any result other than OK leaves the plan
            // and the grid unchanged.
            using (var frm = new CircuitBreakerForm("自动出断路器", mSelectIndex, m_cmdData))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The service gets the new plan before the rows below are refreshed.
                mSelectIndex = frm.NSelectIndex;
                m_Service.SwitchBreakerPaln(mSelectIndex);
                //处理已经选择的
                foreach (TreeGridNode knode in dgv_Main.Nodes)
                {
                    // Only system rows and their direct loop rows are visited; device rows are
                    // not, since SetDeviceNode turned their breaker cell into read-only text.
                    var bandInfo = knode?.Tag as ElectricSystemDiagramInfo;
                    if (bandInfo != null)
                    {
                        // RefreshSettingCurrent sets BreakerName on the info, which is then copied
                        // into the row's breaker cell.
                        m_Service.RefreshSettingCurrent(bandInfo);
                        knode.Cells[DataCell.DiagramBreakerColumn].SetValue(bandInfo.BreakerName);
                        foreach (TreeGridNode snode in knode.Nodes)
                        {
                            var bandInfoChild = snode?.Tag as ElectricSystemDiagramInfo;
                            if (bandInfoChild != null)
                            {
                                m_Service.RefreshSettingCurrent(bandInfoChild);
                                snode.Cells[DataCell.DiagramBreakerColumn].SetValue(bandInfoChild.BreakerName);
                            }
                        }
                    }
                }
            }
        }

        private void SingleSelect_Click(object sender, EventArgs e)
        {
            // Closes with OK; BePick tells the caller that a pick in the model is wanted.
            PickItem = "单选";
            BePick = true;
            BeSelected = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 框选配电箱：关闭窗体后由命令框选，选中的配电箱交给 SingleSelect
        /// </summary>
        private void BoxSelect_Click(object sender, EventArgs e)
        {
            PickItem = "框选";
            BePick = true;
            BeSelected = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 生成系统图：关闭窗体后由命令调用 SystemCreate
        /// </summary>
        private void Create_Click(object sender, EventArgs e)
        {
            PickItem = "开始创建";
            BeSelected = true;
            DialogResult = DialogResult.OK;
        }

        private void Frm_Load(object sender, EventArgs e)
        {
            // Keeps SelectionChanged quiet while the data sources and the tree are set up.
            mIsLoading = true;
            var xMLUserSetting = new XMLUserSetting();
            var formSizeSetting = XmlDataHelper.GetFormSizeSetting("FormSize" + GetType().Name);
            // The saved size is passed to Convert.ToInt32; a missing setting gives the designed size.
            var width = Convert.ToInt32(xMLUserSetting.GetValueFromDic("width", "1010", formSizeSetting));
            // Height is stored under "Height" and width under "width"; Form_FormClosed writes the
            // same two keys, so these names must stay in step.
            var height = Convert.ToInt32(xMLUserSetting.GetValueFromDic("Height", "586", formSizeSetting));

            Width = width;
            Height = height;

            // Order matters: the panel combos and the grid column lists are bound before
            // RefreshTreeData writes values into combo cells and the panel, and the lay-mode
            // overlay is added last.
            InitDataSource();
            InitComboxDataSource();
            RefreshTreeData();
            InitLayModeComboBox();
        }

        private void InitDataSource()
        {
            // DataSource is cleared before rebinding so the combo rebinds even when the same list
            // object is assigned again.
            cobPolar.DataSource = null;
            cobPolar.DataSource = AutoSystemComboxDataSource.PolarList;
            // Index -1 leaves the panel combo blank until a system is loaded or a loop is
            // selected.
            cobPolar.SelectedIndex = -1;

            cobSetcurrent.DataSource = null;
            // The setting-current combo gets its own clone of the list, while the polarity combo
            // and the grid columns share the static lists.
            cobSetcurrent.DataSource = AutoSystemComboxDataSource.SettingCurrentList.Clone();
            cobSetcurrent.SelectedIndex = -1;
        }

        /// <summary>
        /// Sets every combo column's list to null and then rebinds it, so each call rebinds even to
        /// the same static lists; SingleSelect calls it again before refilling the tree.
        /// </summary>
        private void InitComboxDataSource()
        {
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramStyleColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramPolarColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramSetCurrentColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramWireModelColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramLineColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramLineTypeColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramConduitTypeColumn]).DataSource = null;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramPipeColumn]).DataSource = null;

            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramStyleColumn]).DataSource = AutoSystemComboxDataSource.DiagramStyleList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramPolarColumn]).DataSource = AutoSystemComboxDataSource.PolarList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramSetCurrentColumn]).DataSource = AutoSystemComboxDataSource.SettingCurrentList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramWireModelColumn]).DataSource = AutoSystemComboxDataSource.WireTypeList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramLineColumn]).DataSource = AutoSystemComboxDataSource.WireNumList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramLineTypeColumn]).DataSource = AutoSystemComboxDataSource.CrossSectionList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramConduitTypeColumn]).DataSource = AutoSystemComboxDataSource.ConduitTypeList;
            ((DataGridViewComboBoxColumn)dgv_Main.Columns[DataCell.DiagramPipeColumn]).DataSource = AutoSystemComboxDataSource.DiameterList;
        }

        /// <summary>
        /// 把系统数据填入树形表格
        /// </summary>
        private void RefreshTreeData()
        {
            // Clears all rows first, so each call replaces the whole tree; with no systems the
            // grid is left empty and the panel unchanged.
            mIsLoading = true;
            dgv_Main.Nodes.Clear();
            if (mSystemDiagramInfoLst == null || mSystemDiagramInfoLst.Count == 0)
            {
                return;
            }

            foreach (var sysInfo in mSystemDiagramInfoLst)
            {
                // Builds three levels: system rows, expanded as they are added, then loop rows
                // under each, then device rows under each loop. Each row keeps its info in Tag for
                // the edit handlers.
                TreeGridNode sysNode = dgv_Main.Nodes.Add(sysInfo.SysName);
                sysNode.Expand();
                SetSystemNode(sysNode, sysInfo);
                foreach (var loopInfo in sysInfo.Children)
                {
                    TreeGridNode loopNode = sysNode.Nodes.Add(loopInfo.SysName);
                    SetLoopNode(loopNode, loopInfo);
                    foreach (var childInfo in loopInfo.Children)
                    {
                        TreeGridNode childNode = loopNode.Nodes.Add(childInfo.SysName);
                        SetDeviceNode(childNode, childInfo);
                    }
                }
            }

            // The bottom panel starts from the first system, so that system must have at least one
            // loop for the First() call on its Children below.
            var firstSysInfo = mSystemDiagramInfoLst.First();
            txt_Name.Text = firstSysInfo.SysName;
            // The suggested count of new loops is a quarter of the existing ones; for example, 8
            // loops give 8 × 0.25 = 2.
            nud_LoopCount.Value = StringTools.ToInt(firstSysInfo.Children.Count * 0.25);
            cobPolar.Text = firstSysInfo.Children.First().Polar;
            cobSetcurrent.Text = string.Empty;
            txt_LoopName.Text = string.Empty;
            // Cleared only after the tree is built, so selection changes raised while rows were
            // added are ignored.
            mIsLoading = false;
        }

        /// <summary>
        /// 设置系统行
        /// </summary>
        private void SetSystemNode(TreeGridNode node, ElectricSystemDiagramInfo info)
        {
            // System rows keep style, polarity, setting current, breaker, calculated current and
            // capacity. Their wire, conduit, lay-mode and loop-name cells are swapped for
            // read-only text cells, so those columns show no drop-down there.
            node.Tag = info;
            node.ReadOnly = false;
            node.Cells[DataCell.DiagramStyleColumn].SetValue(info.DiagramStyle);
            node.Cells[DataCell.DiagramPolarColumn].SetValue(info.Polar);
            node.Cells[DataCell.DiagramSetCurrentColumn].SetValue(info.SettingCurrent, 3);
            node.Cells[DataCell.DiagramBreakerColumn].SetValue(info.BreakerName);
            SetReadOnlyTextCell(node, DataCell.DiagramWireModelColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramLineColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramLineTypeColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramConduitTypeColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramPipeColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramLayModeColumn);
            SetReadOnlyTextCell(node, DataCell.DiagramLoopNameColumn);
            node.Cells[DataCell.DiagramElectricalCalcCurrent].SetValue(info.CalculateCurrent, 3);
            node.Cells[DataCell.DiagramCalcCapacity].SetValue(info.Power, 3);
        }

        /// <summary>
        /// 设置回路行
        /// </summary>
        private void SetLoopNode(TreeGridNode node, ElectricSystemDiagramInfo info)
        {
            node.Tag = info;
            node.ReadOnly = false;
            // Indices follow the designer's column order: 0 name, 1 style, 2 polarity, 3 setting
            // current, 4 breaker, 5 wire model, 6 wire count, 7 cross-section, 8 conduit type, 9
            // diameter, 10 lay mode, 11 loop name, 12 calculated current, 13 capacity. Reordering
            // the columns in InitializeComponent breaks this mapping. Loop rows have no diagram
            // style, so cell 1 becomes read-only text.
            node.Cells[1] = new DataGridViewTextBoxCell();
            node.Cells[1].ReadOnly = true;
            node.Cells[2].SetValue(info.Polar);
            node.Cells[3].SetValue(info.SettingCurrent, 3);
            node.Cells[4].SetValue(info.BreakerName);
            node.Cells[5].SetValue(info.WireType);
            node.Cells[6].SetValue(info.WireNum, 3);
            node.Cells[7].SetValue(info.CrossSection, 3);
            node.Cells[8].SetValue(info.ConduitType);
            node.Cells[9].SetValue(info.Diameter, 3);
            node.Cells[10].SetValue(info.LayMode);
            node.Cells[11].SetValue(info.LoopName);
            node.Cells[12].SetValue(info.CalculateCurrent, 3);
            node.Cells[13].SetValue(info.Power, 3);
        }

        /// <summary>
        /// 设置回路下的设备行
        /// </summary>
        private void SetDeviceNode(TreeGridNode node, ElectricSystemDiagramInfo info)
        {
            node.Tag = info;
            node.ReadOnly = false;
            // Cells 1 to 11, style through loop name, become read-only text; cell 12 is left as it
            // is and only capacity, cell 13, is filled.
            for (int i = 1; i <= 11; i++)
            {
                node.Cells[i] = new DataGridViewTextBoxCell();
                node.Cells[i].ReadOnly = true;
            }
            node.Cells[13].SetValue(info.Power, 3);
        }

        private void SetReadOnlyTextCell(TreeGridNode node, string columnName)
        {
            // Replacing the cell drops the combo cell the column would supply, so this row shows
            // plain read-only text there.
            node.Cells[columnName] = new DataGridViewTextBoxCell();
            node.Cells[columnName].ReadOnly = true;
        }

        /// <summary>
        /// An empty handler stops the grid from showing its default error dialog when a cell value
        /// is not in its combo list or cannot be formatted.
        /// </summary>
        private void dgv_Main_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void DiagramStyle_Click(object sender, EventArgs e)
        {
            // Shown modally; its result is not read here.
            using (var frm = new SystemDiagramStyleForm())
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// 读取所选配电箱的系统数据
        /// </summary>
        public void SingleSelect(List<FamilyInstance> fis)
        {
            try
            {
                // The service builds the system list from the picked family instances, and it
                // replaces the previous list even when it comes back empty.
                mSystemDiagramInfoLst = m_Service.GetElectricalSystem(fis);
                if (mSystemDiagramInfoLst.Count == 0)
                {
                    HYMessageBox.Show("所选配电箱没有回路!");
                }
                else
                {
                    // Column lists are rebound before the tree is rebuilt from the new list.
                    InitComboxDataSource();
                    RefreshTreeData();
                }
                // DialogResult becomes OK whether or not loops were found; an exception skips this
                // line and only logs and shows a message.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "AutoSystemCreateForm");
                HYMessageBox.Show("读取配电箱回路失败!");
            }
        }

        /// <summary>
        /// 生成系统图
        /// </summary>
        public bool SystemCreate(UIDocument uiDoc)
        {
            txt_Name.Select();
            // Checks run in order and stop at the first failure with a message: data loaded,
            // system name, polarity, a non-zero setting current (text that does not parse counts
            // as 0), and a loop name.
            if (mSystemDiagramInfoLst == null || mSystemDiagramInfoLst.Count == 0)
            {
                HYMessageBox.Show("没有可生成的系统数据!");
                return false;
            }
            if (string.IsNullOrEmpty(txt_Name.Text))
            {
                HYMessageBox.Show("系统名称不能为空!");
                return false;
            }
            if (string.IsNullOrEmpty(cobPolar.Text))
            {
                HYMessageBox.Show("请选择极数!");
                return false;
            }
            if (string.IsNullOrEmpty(cobSetcurrent.Text) || StringTools.ToDouble(cobSetcurrent.Text, 0) == 0)
            {
                HYMessageBox.Show("请输入整定电流!");
                return false;
            }
            if (string.IsNullOrEmpty(txt_LoopName.Text))
            {
                HYMessageBox.Show("请输入回路编号!");
                return false;
            }

            // Builds nud_LoopCount loop infos, all with the same panel values.
            // RefreshSettingCurrent sets each one's breaker name, as at the other call sites. With
            // a count of 0, none are added and only the existing loops are drawn.
            var loopInfos = new List<ElectricSystemDiagramInfo>();
            for (int i = 0; i < nud_LoopCount.Value; i++)
            {
                var loopInfo = new ElectricSystemDiagramInfo
                {
                    SysType = ElectricSysType.EST_Loop,
                    SysName = txt_Name.Text,
                    Polar = cobPolar.Text,
                    SettingCurrent = StringTools.ToDouble(cobSetcurrent.Text, 0),
                    Diameter = 0,
                    LoopName = txt_LoopName.Text,
                    LoopType = 0
                };
                m_Service.RefreshSettingCurrent(loopInfo);
                loopInfos.Add(loopInfo);
            }

            mDoc = uiDoc.Document;
            XYZ startPoint = null;
            var addedLoops = new List<ElectricSystemDiagramInfo>();
            try
            {
                var manager = new SystemDiagramManager();
                var drawer = new DrawSystemDiagram(uiDoc, new Action<LegendData, FamilyInstance>(manager.SetSystemDiagramFamilyInstanceParameters), null);
                // Only drafting views in the Views category are offered, by name, in FormView.
                List<Element> draftingViews = RevitFilter.GetElementsOfType(mDoc, typeof(ViewDrafting)).OfCategory(BuiltInCategory.OST_Views).ToList();
                var viewNames = new List<string>();
                foreach (var view in draftingViews)
                {
                    viewNames.Add(view.Name);
                }

                using (var viewForm = new FormView(viewNames))
                {
                    ViewDrafting draftingView = null;
                    var result = viewForm.ShowDialog();
                    // OK means use or create the named drafting view, Abort means draw in the
                    // active view, and any other result ends without drawing.
                    if (DialogResult.OK == result)
                    {
                        string viewName = viewForm.ViewName;
                        foreach (var view in draftingViews)
                        {
                            // A matching name makes that view active and takes its scale.
                            if (view.Name.CompareTo(viewName) == 0)
                            {
                                draftingView = view as ViewDrafting;
                                mViewScale = draftingView.Scale;
                                uiDoc.ActiveView = draftingView;
                            }
                        }
                        // No existing view has that name, so one is created at mViewScale. A
                        // return of 2 (name already taken) shows a message and 1 ends quietly;
                        // other values go on to drawing.
                        if (draftingView == null)
                        {
                            int state = drawer.GetOrCreatDraftingView(viewName, mViewScale);
                            if (state == 2)
                            {
                                HYMessageBox.Show("视图名称已存在!");
                                return false;
                            }
                            if (state == 1)
                            {
                                return false;
                            }
                        }
                    }
                    else if (result != DialogResult.Abort)
                    {
                        return false;
                    }
                }

                var curves = new List<CurveData>();
                var legends = new List<LegendData>();
                var textNotes = new List<TextNoteData>();
                // The jig preview is sized from the first system's layout.
                XYZ jigSize = manager.GetJigSize(mSystemDiagramInfoLst.First());
                XYZ transformVector;
                using (var jig = new SystemDiagramJig(uiDoc, 0, jigSize.Y, jigSize.X))
                {
                    startPoint = jig.PickStartPoint("请选择插入点");
                    transformVector = jig.TransformVector;
                }
                // A null start point ends without drawing; finally still runs, but no loops have
                // been added yet at this point.
                if (startPoint == null)
                {
                    return false;
                }

                // Each system gets its own copies of the new loops. They are taken out again in
                // finally, so a failed run shown again does not keep them or add them twice.
                foreach (var sysInfo in mSystemDiagramInfoLst)
                {
                    // Each copy takes its system's diagram style, so the new loops are drawn in
                    // the same style as the system they join.
                    loopInfos.ForEach(loop =>
                    {
                        var copy = loop.Copy();
                        copy.DiagramStyle = sysInfo.DiagramStyle;
                        sysInfo.Children.Add(copy);
                        addedLoops.Add(copy);
                    });
                }

                // The drawer scales the points about the origin by scale/100, so the insertion point is
                // given at 1:100 to land where it was picked.
                manager.GetDrawDatas(mSystemDiagramInfoLst, startPoint.Multiply(100.0 / mDoc.ActiveView.Scale), ref curves, ref legends, ref textNotes);
                // One transaction holds the whole drawing. If an exception comes before Commit,
                // disposing the started transaction rolls it back and the catch below returns
                // false.
                using (var trans = new Transaction(mDoc, "生成系统图"))
                {
                    trans.Start();
                    drawer.SetCurveList(curves);
                    drawer.SetLegendData(legends);
                    drawer.SetTextNote(textNotes);
                    drawer.Execute(transformVector, mDoc.ActiveView.Scale, true, false, 0);
                    trans.Commit();
                }
                // On success PickItem is cleared and the form result becomes Cancel, unlike the OK
                // that the menu actions set.
                PickItem = "";
                DialogResult = DialogResult.Cancel;
            }
            catch (OperationCanceledException)
            {
                // An OperationCanceledException anywhere in the try counts as a normal end and
                // returns true; finally still removes the added loops.
                return true;
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "AutoSystemCreateForm");
                HYMessageBox.Show("生成系统图失败!");
                return false;
            }
            finally
            {
                // RemoveAll with addedLoops.Contains removes exactly the copies made above,
                // leaving the loops read from the model in place.
                mSystemDiagramInfoLst.ForEach(sysInfo => sysInfo.Children.RemoveAll(addedLoops.Contains));
            }
            return true;
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A close not caused by a menu action, where BeSelected is still false, is reported as
            // Cancel.
            if (!BeSelected)
            {
                DialogResult = DialogResult.Cancel;
            }

            var xMLUserSetting = new XMLUserSetting();
            var dic = new Dictionary<string, string> {
                { "width", Width.ToString() },
                { "Height", Height.ToString() }
            };
            // The size goes under "FormSize" plus the type name, the key Frm_Load reads.
            xMLUserSetting.WriteFormLocationSetting("FormSize" + GetType().Name, dic);
            var filePath = GetType().Name + "SelectIndex";
            var dictionary = new Dictionary<string, string> {
                { "NSelectIndex", mSelectIndex.ToString() }
            };
            // The plan index goes into a user-data file named after the type, under NSelectIndex,
            // which the constructor reads back.
            xMLUserSetting.WriteUserData(dictionary, filePath);

            // The overlay's items are saved here, and LoadLayModeItems reads them back on the next
            // open.
            mCommonComboBox.SaveItemsIntoXML();
        }

        private void btn_BatchModify_Click(object sender, EventArgs e)
        {
            // Needs at least one selected row, and among them at least one loop row;
            // GetMultiSameSysInfo and SetMultiSysInfo both skip system and device rows.
            if(dgv_Main.SelectedRows.Count == 0)
            {
                HYMessageBox.Show("请选择修改的行!");
                return;
            }
            bool hasLoop = false;
            ElectricSystemDiagramInfo sameSysInfo = GetMultiSameSysInfo(ref hasLoop);
            if (!hasLoop)
            {
                HYMessageBox.Show("请选择回路/出干线进行选择修改!");
                return;
            }
            // The dialog starts from the values the selected loops share, and only the fields it
            // returns as set are written to the rows.
            using (FormBatchModify f = new FormBatchModify() { LoopInfo = sameSysInfo })
            {
                if (DialogResult.OK != f.ShowDialog())
                {
                    return;
                }
                SetMultiSysInfo(f.LoopInfo);
            }
        }

        /// <summary>
        /// 获取选中多行的相同数据
        /// </summary>
        private ElectricSystemDiagramInfo GetMultiSameSysInfo(ref bool given)
        {
            // The ref flag also reports whether any loop was found. The first loop row fills
            // result and sets the flag, and each later loop row clears every field that differs. A
            // cleared field holds a value SetMultiSysInfo treats as unset: empty text, 0 for wire
            // count and diameter, or -1 for setting current and cross-section. For example, two
            // loops with different polarities leave Polar empty, so a batch edit keeps each loop's
            // polarity unless a new one is chosen.
            ElectricSystemDiagramInfo result = new ElectricSystemDiagramInfo();

            if(dgv_Main.SelectedRows.Count == 0)
            {
                return result;
            }

            for (int i = 0; i < dgv_Main.SelectedRows.Count; i++)
            {
                var selNode = dgv_Main.GetNodeForRow(dgv_Main.SelectedRows[i]);
                var bandInfo = selNode?.Tag as ElectricSystemDiagramInfo;
                // Only loop rows count; the info comes from Tag, which RefreshTreeData sets on
                // every row it builds.
                if (ElectricSysType.EST_Loop != bandInfo.SysType)
                {
                    continue;
                }

                if (!given)
                {
                    result.Polar = selNode.Cells[DataCell.DiagramPolarColumn].Value.ToString();
                    // Numbers are parsed from the cell text and fall back to the default, 0, when
                    // the text does not parse.
                    result.SettingCurrent = StringTools.ToDouble(selNode.Cells[DataCell.DiagramSetCurrentColumn].Value.ToString(), default);
                    result.WireType = selNode.Cells[DataCell.DiagramWireModelColumn].Value.ToString();
                    result.WireNum = StringTools.ToDouble(selNode.Cells[DataCell.DiagramLineColumn].Value.ToString(), default);
                    result.CrossSection = StringTools.ToDouble(selNode.Cells[DataCell.DiagramLineTypeColumn].Value.ToString(), default);
                    result.ConduitType = selNode.Cells[DataCell.DiagramConduitTypeColumn].Value.ToString();
                    result.Diameter = StringTools.ToDouble(selNode.Cells[DataCell.DiagramPipeColumn].Value.ToString(), default);
                    result.LayMode = selNode.Cells[DataCell.DiagramLayModeColumn].Value.ToString();
                    result.LoopName = selNode.Cells[DataCell.DiagramLoopNameColumn].Value.ToString();
                    given = true;
                }
                else
                {
                    if(result.Polar != selNode.Cells[DataCell.DiagramPolarColumn].Value.ToString())
                    {
                        result.Polar = string.Empty;
                    }
                    if (result.SettingCurrent != StringTools.ToDouble(selNode.Cells[DataCell.DiagramSetCurrentColumn].Value.ToString(), default))
                    {
                        // A mixed setting current is marked -1, not 0; SetMultiSysInfo skips
                        // either, since it applies only values above 0.
                        result.SettingCurrent = -1;
                    }
                    if (result.WireType != selNode.Cells[DataCell.DiagramWireModelColumn].Value.ToString())
                    {
                        result.WireType = string.Empty;
                    }
                    if (result.WireNum != StringTools.ToDouble(selNode.Cells[DataCell.DiagramLineColumn].Value.ToString(), default))
                    {
                        result.WireNum = 0;
                    }
                    if (result.CrossSection != StringTools.ToDouble(selNode.Cells[DataCell.DiagramLineTypeColumn].Value.ToString(), default))
                    {
                        result.CrossSection = -1;
                    }
                    if (result.ConduitType != selNode.Cells[DataCell.DiagramConduitTypeColumn].Value.ToString())
                    {
                        result.ConduitType = string.Empty;
                    }
                    if (result.Diameter != StringTools.ToDouble(selNode.Cells[DataCell.DiagramPipeColumn].Value.ToString(), default))
                    {
                        result.Diameter = 0;
                    }
                    if (result.LayMode != selNode.Cells[DataCell.DiagramLayModeColumn].Value.ToString())
                    {
                        result.LayMode = string.Empty;
                    }
                    if(result.LoopName != selNode.Cells[DataCell.DiagramLoopNameColumn].Value.ToString())
                    {
                        result.LoopName = string.Empty;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 设置选中多行的数据
        /// </summary>
        private void SetMultiSysInfo(ElectricSystemDiagramInfo info)
        {
            // Writes only the fields the batch dialog left meaningful, non-blank text and numbers
            // above 0, into the cells of each selected loop row; other rows and fields are
            // untouched.
            for (int i = 0; i < dgv_Main.SelectedRows.Count; i++)
            {
                var selNode = dgv_Main.GetNodeForRow(dgv_Main.SelectedRows[i]);
                var bandInfo = selNode?.Tag as ElectricSystemDiagramInfo;

                if (ElectricSysType.EST_Loop != bandInfo.SysType)
                {
                    continue;
                }
                //极性
                if (!string.IsNullOrWhiteSpace(info.Polar))
                {
                    selNode.Cells[DataCell.DiagramPolarColumn].SetValue(info.Polar);
                }
                //整定电流
                if (info.SettingCurrent > 0)
                {
                    selNode.Cells[DataCell.DiagramSetCurrentColumn].SetValue(info.SettingCurrent, 3);
                }
                //线缆类型
                if (!string.IsNullOrWhiteSpace(info.WireType))
                {
                    selNode.Cells[DataCell.DiagramWireModelColumn].SetValue(info.WireType);
                }
                //回路数
                if (info.WireNum > 0)
                {
                    selNode.Cells[DataCell.DiagramLineColumn].SetValue(info.WireNum, 3);
                }
                //截面积
                if (info.CrossSection > 0)
                {
                    selNode.Cells[DataCell.DiagramLineTypeColumn].SetValue(info.CrossSection, 3);
                }
                //管线类型
                if (!string.IsNullOrWhiteSpace(info.ConduitType))
                {
                    selNode.Cells[DataCell.DiagramConduitTypeColumn].SetValue(info.ConduitType);
                }
                //直径
                if (info.Diameter > 0)
                {
                    selNode.Cells[DataCell.DiagramPipeColumn].SetValue(info.Diameter, 3);
                }
                //敷设方式
                if (!string.IsNullOrWhiteSpace(info.LayMode))
                {
                    selNode.Cells[DataCell.DiagramLayModeColumn].SetValue(info.LayMode);
                }
                //回路名
                if (!string.IsNullOrWhiteSpace(info.LoopName))
                {
                    selNode.Cells[DataCell.DiagramLoopNameColumn].SetValue(info.LoopName);
                }
            }
        }


        /// <summary>
        /// 选择后布局对应的信息
        /// </summary>
        private void SelectionChanged(object sender, EventArgs e)
        {
            // Ignored while the tree is filling, when nothing is selected, or for non-loop rows; a
            // loop row fills the bottom panel from its parent system.
            if (mIsLoading)
            {
                return;
            }
            if (dgv_Main.SelectedRows.Count <= 0)
            {
                return;
            }
            // Cell 0 of a tree row is a TreeGridCell, which gives its owning node.
            var item = dgv_Main.SelectedRows[0].Cells[0] as TreeGridCell;
            var node = item.OwningNode;
            if (node == null)
            {
                return;
            }
            var info = node.Tag as ElectricSystemDiagramInfo;
            if (ElectricSysType.EST_Loop != info.SysType)
            {
                return;
            }
            var parentInfo = info.Parent;
            var loopCount = parentInfo.Children.Count;
            txt_Name.Text = parentInfo.SysName;
            // The name box's Tag keeps the parent system.
            txt_Name.Tag = parentInfo;

            // A quarter of the system's loop count, e.g. 12 loops give 3 new ones.
            nud_LoopCount.Value = StringTools.ToInt(loopCount * 0.25);
            cobPolar.Text = info.Polar;
            // The loop name is cleared, so a new one must be typed before creating.
            txt_LoopName.Text = string.Empty;
        }

        /// <summary>
        /// 表格修改时写回数据并计算整定电流
        /// </summary>
        private void DiagramConfigTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs for every committed cell change, including values set in code, and copies the
            // text into the matching field of the row's info; numbers that do not parse become 0.
            var colIndex = e.ColumnIndex;
            var rowIndex = e.RowIndex;
            if (colIndex < 0 || rowIndex < 0)
            {
                return;
            }
            var currentRow = dgv_Main.GetNodeForRow(rowIndex);
            var val = currentRow.Cells[colIndex].Value?.ToString().Trim() ?? string.Empty;
            var info = currentRow.Tag as ElectricSystemDiagramInfo;
            var colName = currentRow.Cells[colIndex].OwningColumn.Name;
            switch (colName)
            {
                case DataCell.DiagramStyleColumn:
                    info.DiagramStyle = val;
                    break;

                case DataCell.DiagramPolarColumn:
                    info.Polar = val;
                    break;

                // A new setting current recalculates the breaker name and, for a loop row, the
                // parent system's currents and breaker.
                case DataCell.DiagramSetCurrentColumn:
                    info.SettingCurrent = StringTools.ToDouble(val, 0);
                    m_Service.RefreshSettingCurrent(info);
                    currentRow.Cells[DataCell.DiagramBreakerColumn].SetValue(info.BreakerName);
                    RefreshParentInfo(info, currentRow);
                    break;

                case DataCell.DiagramBreakerColumn:
                    info.BreakerName = val;
                    break;

                case DataCell.DiagramWireModelColumn:
                    info.WireType = val;
                    break;

                case DataCell.DiagramLineColumn:
                    info.WireNum = StringTools.ToDouble(val, 0);
                    break;

                case DataCell.DiagramLineTypeColumn:
                    info.CrossSection = StringTools.ToDouble(val, 0);
                    break;

                case DataCell.DiagramConduitTypeColumn:
                    info.ConduitType = val;
                    break;

                case DataCell.DiagramPipeColumn:
                    info.Diameter = StringTools.ToDouble(val, 0);
                    break;

                case DataCell.DiagramLayModeColumn:
                    info.LayMode = val;
                    break;

                case DataCell.DiagramLoopNameColumn:
                    // SetElectricalSystem is called only when the loop name really changes, so
                    // writing the same value again makes no call.
                    if (info.LoopName != val)
                    {
                        info.LoopName = val;
                        m_Service.SetElectricalSystem(info);
                    }
                    break;

                case DataCell.DiagramElectricalCalcCurrent:
                    info.CalculateCurrent = StringTools.ToDouble(val, 0);
                    break;

                case DataCell.DiagramCalcCapacity:
                    info.Power = StringTools.ToDouble(val, 0);
                    break;
            }
        }

        /// <summary>
        /// 刷新干线的额定电流用于面积计算
        /// </summary>
        private void RefreshParentInfo(ElectricSystemDiagramInfo info, TreeGridNode node)
        {
            // Only loop rows have a parent system row to update.
            if (ElectricSysType.EST_Loop != info.SysType)
            {
                return;
            }

            // The parent's calculated current is recomputed and its setting current shown; then
            // that setting current gives a new breaker name for the parent row.
            m_Service.RefreshCalcCurrent(info.Parent);
            node.Parent.Cells[DataCell.DiagramSetCurrentColumn].SetValue(info.Parent.SettingCurrent, 3);

            m_Service.RefreshSettingCurrent(info.Parent);
            node.Parent.Cells[DataCell.DiagramBreakerColumn].SetValue(info.Parent.BreakerName);
        }

        /// <summary>
        /// 用列表填充下拉单元格，并选中给定值（找不到时选第一项）
        /// </summary>
        private string FillComboCell(DataGridViewCell cell, List<string> items, string value)
        {
            // Returns empty and leaves the cell alone for a non-combo cell or for a null or empty
            // list.
            var comboCell = cell as DataGridViewComboBoxCell;
            if (comboCell == null || items == null || !items.Any())
            {
                return string.Empty;
            }
            // DataSource is cleared first because a combo cell's Items cannot be changed while the
            // cell is bound.
            comboCell.DataSource = null;
            comboCell.Items.Clear();
            items.ForEach(item => comboCell.Items.Add(item));
            int index = items.IndexOf(value);
            // A value not in the list falls back to the first item; for example, value "6" with
            // items "2.5" and "4" selects "2.5".
            string selected = items[index < 0 ? 0 : index];
            comboCell.SetValue(selected);
            return selected;
        }

        /// <summary>
        /// These three lists come from CrossSectionServices.GetTargetLst, keyed by a Chinese column
        /// label and the wire type.
        /// </summary>
        private List<string> GetWireNumList(string wireType)
        {
            return CrossSectionServices.GetTargetLst("根数", wireType, "");
        }

        private List<string> GetCrossSectionList(string wireType)
        {
            return CrossSectionServices.GetTargetLst("截面积", wireType, "");
        }

        private List<string> GetConduitTypeList(string wireType)
        {
            return CrossSectionServices.GetTargetLst("配管类型", wireType, "");
        }

        private List<string> GetDiameterList(string wireType, string conduitType)
        {
            // Keeps entries whose WireType contains the given type and whose ConduitType equals
            // the given one exactly, then lists each diameter once, in first-seen order.
            return CrossSectionServices.wireConduitDataList
                .Where(data => data.WireType.Contains(wireType) && data.ConduitType == conduitType)
                .GroupBy(data => data.ConduitDiameter)
                .Select(group => group.Key)
                .ToList();
        }

        private void dgv_Main_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing combo across combo columns, so handlers are added here
            // for the current column and removed in that column's Leave handler; without the
            // removal, a later edit in another column would also run this column's handler.
            var combo = e.Control as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            // Only these seven columns get handlers; the diagram-style combo gets none.
            switch (dgv_Main.CurrentCell.OwningColumn.Name)
            {
                case DataCell.DiagramPolarColumn:
                    combo.SelectedIndexChanged += Polar_SelectedIndexChanged;
                    combo.Leave += Polar_Leave;
                    break;

                case DataCell.DiagramSetCurrentColumn:
                    combo.SelectedIndexChanged += SetCurrent_SelectedIndexChanged;
                    combo.Leave += SetCurrent_Leave;
                    break;

                case DataCell.DiagramWireModelColumn:
                    combo.SelectedIndexChanged += WireModel_SelectedIndexChanged;
                    combo.Leave += WireModel_Leave;
                    break;

                case DataCell.DiagramLineColumn:
                    combo.SelectedIndexChanged += WireNum_SelectedIndexChanged;
                    combo.Leave += WireNum_Leave;
                    break;

                case DataCell.DiagramLineTypeColumn:
                    combo.SelectedIndexChanged += CrossSection_SelectedIndexChanged;
                    combo.Leave += CrossSection_Leave;
                    break;

                case DataCell.DiagramConduitTypeColumn:
                    combo.SelectedIndexChanged += ConduitType_SelectedIndexChanged;
                    combo.Leave += ConduitType_Leave;
                    break;

                case DataCell.DiagramPipeColumn:
                    combo.SelectedIndexChanged += Pipe_SelectedIndexChanged;
                    combo.Leave += Pipe_Leave;
                    break;
            }
        }

        /// <summary>
        /// 按当前行数据刷新管径
        /// </summary>
        private void RefreshDiameter(ElectricSystemDiagramInfo info)
        {
            // The suggested diameter depends on wire type, cross-section and conduit type, while
            // the list is filtered by wire and conduit type only; a suggestion not in the list
            // falls back to the first item. It works on the current row.
            var diameterList = GetDiameterList(info.WireType, info.ConduitType);
            string diameter = CrossSectionServices.GetDiameterValue(info.WireType, info.CrossSection.ToString(), info.ConduitType);
            FillComboCell(dgv_Main.CurrentRow.Cells[DataCell.DiagramPipeColumn], diameterList, diameter);
        }

        /// <summary>
        /// 按当前行数据刷新截面积
        /// </summary>
        private void RefreshCrossSection(ElectricSystemDiagramInfo info)
        {
            // The suggested cross-section comes from setting current, wire type, lay mode and wire
            // count, and it is written into the current row's cross-section cell.
            var crossSectionList = GetCrossSectionList(info.WireType);
            string crossSection = CrossSectionServices.GetCrossSectionValue(info.SettingCurrent, info.WireType, info.LayMode, info.WireNum.ToString());
            FillComboCell(dgv_Main.CurrentRow.Cells[DataCell.DiagramLineTypeColumn], crossSectionList, crossSection);
        }

        private void Polar_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            // Rows without an info in Tag are ignored.
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string polar = combo.Text;
            // After the polarity cell, each recalculation feeds the next: RefreshPolar gives the
            // calculated current, RefreshCalcCurrent the setting current, and
            // RefreshSettingCurrent the breaker name, each shown as soon as it is computed.
            dgv_Main.CurrentRow.Cells[DataCell.DiagramPolarColumn].SetValue(polar);
            m_Service.RefreshPolar(info);
            dgv_Main.CurrentRow.Cells[DataCell.DiagramElectricalCalcCurrent].SetValue(info.CalculateCurrent, 3);
            m_Service.RefreshCalcCurrent(info);
            dgv_Main.CurrentRow.Cells[DataCell.DiagramSetCurrentColumn].SetValue(info.SettingCurrent, 3);
            m_Service.RefreshSettingCurrent(info);
            dgv_Main.CurrentRow.Cells[DataCell.DiagramBreakerColumn].SetValue(info.BreakerName);
        }

        private void Polar_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            // Removes exactly the two handlers that dgv_Main_EditingControlShowing added for this
            // column.
            combo.SelectedIndexChanged -= Polar_SelectedIndexChanged;
            combo.Leave -= Polar_Leave;
        }

        private void SetCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string settingCurrent = combo.Text;
            // The setting current is written as the combo's text. Breaker, cross-section and
            // diameter follow, cross-section before diameter because the diameter lookup takes the
            // cross-section; the parent system row is updated last.
            dgv_Main.CurrentRow.Cells[DataCell.DiagramSetCurrentColumn].SetValue(settingCurrent);
            m_Service.RefreshSettingCurrent(info);
            dgv_Main.CurrentRow.Cells[DataCell.DiagramBreakerColumn].SetValue(info.BreakerName);
            RefreshCrossSection(info);
            RefreshDiameter(info);
            RefreshParentInfo(info, dgv_Main.CurrentNode);
        }

        private void SetCurrent_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= SetCurrent_SelectedIndexChanged;
            combo.Leave -= SetCurrent_Leave;
        }

        private void WireModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string wireType = combo.Text;
            dgv_Main.CurrentRow.Cells[DataCell.DiagramWireModelColumn].SetValue(wireType);
            // A new wire type brings its own wire-count and conduit-type lists. Current values are
            // kept when present, otherwise the first item is chosen, and then cross-section and
            // diameter are refreshed in that order.
            var wireNumList = GetWireNumList(wireType);
            FillComboCell(dgv_Main.CurrentRow.Cells[DataCell.DiagramLineColumn], wireNumList, info.WireNum.ToString());
            var conduitTypeList = GetConduitTypeList(wireType);
            FillComboCell(dgv_Main.CurrentRow.Cells[DataCell.DiagramConduitTypeColumn], conduitTypeList, info.ConduitType);
            RefreshCrossSection(info);
            RefreshDiameter(info);
        }

        private void WireModel_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= WireModel_SelectedIndexChanged;
            combo.Leave -= WireModel_Leave;
        }

        private void WireNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string wireNum = combo.Text;
            // Wire count affects only the cross-section and, through it, the diameter.
            dgv_Main.CurrentRow.Cells[DataCell.DiagramLineColumn].SetValue(wireNum);
            RefreshCrossSection(info);
            RefreshDiameter(info);
        }

        private void WireNum_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= WireNum_SelectedIndexChanged;
            combo.Leave -= WireNum_Leave;
        }

        private void CrossSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string crossSection = combo.Text;
            // A manually chosen cross-section changes only the diameter.
            dgv_Main.CurrentRow.Cells[DataCell.DiagramLineTypeColumn].SetValue(crossSection);
            RefreshDiameter(info);
        }

        private void CrossSection_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= CrossSection_SelectedIndexChanged;
            combo.Leave -= CrossSection_Leave;
        }

        private void ConduitType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string conduitType = combo.Text;
            // Conduit type changes only the diameter.
            dgv_Main.CurrentRow.Cells[DataCell.DiagramConduitTypeColumn].SetValue(conduitType);
            RefreshDiameter(info);
        }

        private void ConduitType_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= ConduitType_SelectedIndexChanged;
            combo.Leave -= ConduitType_Leave;
        }

        private void Pipe_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            // Diameter is the end of the chain, so it only stores the chosen text.
            if (combo == null || !(dgv_Main.CurrentRow.Tag is ElectricSystemDiagramInfo))
            {
                return;
            }
            string diameter = combo.Text;
            dgv_Main.CurrentRow.Cells[DataCell.DiagramPipeColumn].SetValue(diameter);
        }

        private void Pipe_Leave(object sender, EventArgs e)
        {
            var combo = sender as System.Windows.Forms.ComboBox;
            if (combo == null)
            {
                return;
            }
            combo.SelectedIndexChanged -= Pipe_SelectedIndexChanged;
            combo.Leave -= Pipe_Leave;
        }

        private void dgv_Main_Scroll(object sender, ScrollEventArgs e)
        {
            // The overlay is placed by cell coordinates at click time, so it is hidden on scroll
            // rather than moved.
            mCommonComboBox.Visible = false;
        }

        /// <summary>
        /// 敷设方式列显示可输入的下拉框
        /// </summary>
        private void dgv_Main_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgv_Main.CurrentCell == null)
            {
                return;
            }
            if (DataCell.DiagramLayModeColumn != dgv_Main.CurrentCell.OwningColumn.Name)
            {
                mCommonComboBox.Visible = false;
                return;
            }
            // The handler is detached while the overlay is preset, so setting SelectedIndex and
            // Text here writes nothing into the cell. SelectedIndex 0 needs at least one item,
            // which LoadLayModeItems supplies from the saved items or LayModeList.
            mCommonComboBox.SelectedIndexChanged -= LayMode_SelectedIndexChanged;
            mCommonComboBox.SelectedIndex = 0;
            mCommonComboBox.Text = dgv_Main.CurrentCell.Value?.ToString() ?? string.Empty;
            // The overlay is sized to the cell's display rectangle; false asks for the whole
            // rectangle, even where the grid edge cuts the cell off.
            var rect = dgv_Main.GetCellDisplayRectangle(dgv_Main.CurrentCell.ColumnIndex, dgv_Main.CurrentCell.RowIndex, false);
            mCommonComboBox.Left = rect.Left;
            mCommonComboBox.Top = rect.Top;
            mCommonComboBox.Width = rect.Width;
            mCommonComboBox.Height = rect.Height;
            mCommonComboBox.Visible = true;
            mCommonComboBox.SelectedIndexChanged += LayMode_SelectedIndexChanged;
        }

        private void LayMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var info = dgv_Main.CurrentRow.Tag as ElectricSystemDiagramInfo;
            if (info == null)
            {
                return;
            }
            string layMode = ((System.Windows.Forms.ComboBox)sender).Text;
            // CurrentCell is the lay-mode cell under the overlay; its new value then drives
            // cross-section and diameter.
            dgv_Main.CurrentCell.SetValue(layMode);
            RefreshCrossSection(info);
            RefreshDiameter(info);
        }

        private void InitLayModeComboBox()
        {
            // The overlay is a child of the grid, so its Left and Top are in the grid coordinates
            // that GetCellDisplayRectangle returns.
            dgv_Main.Controls.Add(mCommonComboBox);
            mCommonComboBox.Visible = false;
            LoadLayModeItems();
        }

        private void LoadLayModeItems()
        {
            // Saved items take priority, and the built-in LayModeList is used only when none were
            // saved. DropDown style also lets the user type a value that is not in the list.
            mCommonComboBox.Items.Clear();
            mCommonComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            mCommonComboBox.LoadXMLSaveItems();
            if (mCommonComboBox.Items.Count != 0)
            {
                return;
            }
            for (int i = 0; i < AutoSystemComboxDataSource.LayModeList.Length; i++)
            {
                mCommonComboBox.Items.Add(AutoSystemComboxDataSource.LayModeList[i]);
            }
        }

        #endregion

        #region 设计器

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tsmReloadConfig;
        private ToolStripMenuItem tsmCircuitBreaker;
        private ToolStripMenuItem tsmDiagramStyle;
        private ToolStripMenuItem tsmSingleSelect;
        private ToolStripMenuItem tsmBoxSelect;
        private ToolStripMenuItem tsmCreate;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private TreeGridView dgv_Main;
        private ImageList imageList1;
        private ToolStripMenuItem tsmBatchModify;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Label label1;
        private NumericUpDown nud_LoopCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cobPolar;
        private System.Windows.Forms.ComboBox cobSetcurrent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_LoopName;
        /// <summary>
        /// These columns are added to dgv_Main in declaration order, which SetLoopNode's numeric
        /// indices rely on. Every one except colSysName is named by a DataCell constant that the
        /// handlers use for lookups.
        /// </summary>
        private TreeGridColumn colSysName;
        private DataGridViewComboBoxColumn colDiagramStyle;
        private DataGridViewComboBoxColumn colPolar;
        private DataGridViewComboBoxColumn colSetCurrent;
        private DataGridViewTextBoxColumn colBreaker;
        private DataGridViewComboBoxColumn colWireModel;
        private DataGridViewComboBoxColumn colLine;
        private DataGridViewComboBoxColumn colLineType;
        private DataGridViewComboBoxColumn colConduitType;
        private DataGridViewComboBoxColumn colPipe;
        private DataGridViewTextBoxColumn colLayMode;
        private DataGridViewTextBoxColumn colLoopName;
        private DataGridViewTextBoxColumn colCalcCurrent;
        private DataGridViewTextBoxColumn colCalcCapacity;

        /// <summary>
        /// Disposes the designer container, which owns imageList1, and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, the tree grid with its 14 columns, and the bottom panel, and wires the
        /// menu, grid and form events. The editing-combo and overlay handlers are attached at run
        /// time instead. colLayMode is read-only, so lay-mode edits go through the overlay;
        /// txt_Name is disabled and only shows the system name; nud_LoopCount starts at 3.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            menuStrip1 = new MenuStrip();
            tsmReloadConfig = new ToolStripMenuItem();
            tsmBatchModify = new ToolStripMenuItem();
            tsmCircuitBreaker = new ToolStripMenuItem();
            tsmDiagramStyle = new ToolStripMenuItem();
            tsmSingleSelect = new ToolStripMenuItem();
            tsmBoxSelect = new ToolStripMenuItem();
            tsmCreate = new ToolStripMenuItem();
            dgv_Main = new TreeGridView();
            imageList1 = new ImageList(components);
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            txt_Name = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            nud_LoopCount = new NumericUpDown();
            label2 = new System.Windows.Forms.Label();
            cobPolar = new System.Windows.Forms.ComboBox();
            cobSetcurrent = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            txt_LoopName = new System.Windows.Forms.TextBox();
            colSysName = new TreeGridColumn();
            colDiagramStyle = new DataGridViewComboBoxColumn();
            colPolar = new DataGridViewComboBoxColumn();
            colSetCurrent = new DataGridViewComboBoxColumn();
            colBreaker = new DataGridViewTextBoxColumn();
            colWireModel = new DataGridViewComboBoxColumn();
            colLine = new DataGridViewComboBoxColumn();
            colLineType = new DataGridViewComboBoxColumn();
            colConduitType = new DataGridViewComboBoxColumn();
            colPipe = new DataGridViewComboBoxColumn();
            colLayMode = new DataGridViewTextBoxColumn();
            colLoopName = new DataGridViewTextBoxColumn();
            colCalcCurrent = new DataGridViewTextBoxColumn();
            colCalcCapacity = new DataGridViewTextBoxColumn();
            menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_Main).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nud_LoopCount).BeginInit();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { tsmReloadConfig, tsmBatchModify, tsmCircuitBreaker, tsmDiagramStyle, tsmSingleSelect, tsmBoxSelect, tsmCreate });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(994, 25);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            // 
            // tsmReloadConfig
            // 
            tsmReloadConfig.Name = "tsmReloadConfig";
            tsmReloadConfig.Size = new System.Drawing.Size(68, 21);
            tsmReloadConfig.Text = "重新加载";
            tsmReloadConfig.Click += ReloadConfigBtn_Click;
            // 
            // tsmBatchModify
            // 
            tsmBatchModify.Name = "tsmBatchModify";
            tsmBatchModify.Size = new System.Drawing.Size(68, 21);
            tsmBatchModify.Text = "批量修改";
            tsmBatchModify.Click += btn_BatchModify_Click;
            // 
            // tsmCircuitBreaker
            // 
            tsmCircuitBreaker.Name = "tsmCircuitBreaker";
            tsmCircuitBreaker.Size = new System.Drawing.Size(92, 21);
            tsmCircuitBreaker.Text = "自动出断路器";
            tsmCircuitBreaker.Click += SetCircuitBreaker_Click;
            // 
            // tsmDiagramStyle
            // 
            tsmDiagramStyle.Name = "tsmDiagramStyle";
            tsmDiagramStyle.Size = new System.Drawing.Size(92, 21);
            tsmDiagramStyle.Text = "系统样式设置";
            tsmDiagramStyle.Click += DiagramStyle_Click;
            // 
            // tsmSingleSelect
            // 
            tsmSingleSelect.Name = "tsmSingleSelect";
            tsmSingleSelect.Size = new System.Drawing.Size(80, 21);
            tsmSingleSelect.Text = "单选配电箱";
            tsmSingleSelect.Click += SingleSelect_Click;
            // 
            // tsmBoxSelect
            // 
            tsmBoxSelect.Name = "tsmBoxSelect";
            tsmBoxSelect.Size = new System.Drawing.Size(80, 21);
            tsmBoxSelect.Text = "框选配电箱";
            tsmBoxSelect.Click += BoxSelect_Click;
            // 
            // tsmCreate
            // 
            tsmCreate.Name = "tsmCreate";
            tsmCreate.Size = new System.Drawing.Size(80, 21);
            tsmCreate.Text = "生成系统图";
            tsmCreate.Click += Create_Click;
            // 
            // dgv_Main
            // 
            dgv_Main.AllowUserToAddRows = false;
            dgv_Main.AllowUserToDeleteRows = false;
            dgv_Main.AllowUserToResizeColumns = false;
            dgv_Main.AllowUserToResizeRows = false;
            dgv_Main.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgv_Main.BackgroundColor = SystemColors.Control;
            dgv_Main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_Main.Columns.AddRange(new DataGridViewColumn[] { colSysName, colDiagramStyle, colPolar, colSetCurrent, colBreaker, colWireModel, colLine, colLineType, colConduitType, colPipe, colLayMode, colLoopName, colCalcCurrent, colCalcCapacity });
            dgv_Main.EditMode = DataGridViewEditMode.EditOnEnter;
            dgv_Main.GridColor = System.Drawing.Color.Silver;
            dgv_Main.ImageList = null;
            dgv_Main.Location = new System.Drawing.Point(6, 28);
            dgv_Main.Name = "dgv_Main";
            dgv_Main.RowHeadersVisible = false;
            dgv_Main.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_Main.Size = new System.Drawing.Size(982, 485);
            dgv_Main.TabIndex = 1;
            dgv_Main.CellClick += dgv_Main_CellClick;
            dgv_Main.CellValueChanged += DiagramConfigTable_CellValueChanged;
            dgv_Main.DataError += dgv_Main_DataError;
            dgv_Main.EditingControlShowing += dgv_Main_EditingControlShowing;
            dgv_Main.Scroll += dgv_Main_Scroll;
            dgv_Main.SelectionChanged += SelectionChanged;
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth8Bit;
            imageList1.ImageSize = new System.Drawing.Size(16, 16);
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.HeaderText = "名称";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.HeaderText = "断路器";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.HeaderText = "截面积";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.HeaderText = "管径";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewTextBoxColumn5.HeaderText = "回路编号";
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewTextBoxColumn6.HeaderText = "计算容量";
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // txt_Name
            // 
            txt_Name.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txt_Name.Enabled = false;
            txt_Name.Location = new System.Drawing.Point(6, 519);
            txt_Name.Name = "txt_Name";
            txt_Name.Size = new System.Drawing.Size(100, 21);
            txt_Name.TabIndex = 2;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(113, 524);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(59, 12);
            label1.TabIndex = 3;
            label1.Text = "回路数量:";
            // 
            // nud_LoopCount
            // 
            nud_LoopCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            nud_LoopCount.Location = new System.Drawing.Point(174, 520);
            nud_LoopCount.Name = "nud_LoopCount";
            nud_LoopCount.Size = new System.Drawing.Size(64, 21);
            nud_LoopCount.TabIndex = 4;
            nud_LoopCount.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(244, 524);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 12);
            label2.TabIndex = 5;
            label2.Text = "极数(P):";
            // 
            // cobPolar
            // 
            cobPolar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cobPolar.DropDownStyle = ComboBoxStyle.DropDownList;
            cobPolar.FormattingEnabled = true;
            cobPolar.Location = new System.Drawing.Point(292, 520);
            cobPolar.Name = "cobPolar";
            cobPolar.Size = new System.Drawing.Size(121, 20);
            cobPolar.TabIndex = 6;
            // 
            // cobSetcurrent
            // 
            cobSetcurrent.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cobSetcurrent.FormattingEnabled = true;
            cobSetcurrent.Location = new System.Drawing.Point(503, 520);
            cobSetcurrent.Name = "cobSetcurrent";
            cobSetcurrent.Size = new System.Drawing.Size(121, 20);
            cobSetcurrent.TabIndex = 8;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(419, 524);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(83, 12);
            label3.TabIndex = 7;
            label3.Text = "整定电流(A):";
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(630, 524);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(59, 12);
            label4.TabIndex = 9;
            label4.Text = "回路编号:";
            // 
            // txt_LoopName
            // 
            txt_LoopName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txt_LoopName.Location = new System.Drawing.Point(693, 519);
            txt_LoopName.Name = "txt_LoopName";
            txt_LoopName.Size = new System.Drawing.Size(100, 21);
            txt_LoopName.TabIndex = 10;
            // 
            // colSysName
            // 
            colSysName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colSysName.DefaultNodeImage = null;
            colSysName.FillWeight = 10F;
            colSysName.HeaderText = "名称";
            colSysName.MinimumWidth = 30;
            colSysName.Name = "colSysName";
            colSysName.Resizable = DataGridViewTriState.True;
            colSysName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colDiagramStyle
            // 
            colDiagramStyle.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colDiagramStyle.FillWeight = 10F;
            colDiagramStyle.FlatStyle = FlatStyle.Popup;
            colDiagramStyle.HeaderText = "系统图样式";
            colDiagramStyle.MinimumWidth = 15;
            colDiagramStyle.Name = DataCell.DiagramStyleColumn;
            colDiagramStyle.Resizable = DataGridViewTriState.True;
            // 
            // colPolar
            // 
            colPolar.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colPolar.FillWeight = 7F;
            colPolar.FlatStyle = FlatStyle.Popup;
            colPolar.HeaderText = "极数";
            colPolar.Name = DataCell.DiagramPolarColumn;
            colPolar.Resizable = DataGridViewTriState.True;
            // 
            // colSetCurrent
            // 
            colSetCurrent.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colSetCurrent.FillWeight = 5F;
            colSetCurrent.FlatStyle = FlatStyle.Popup;
            colSetCurrent.HeaderText = "整定电流";
            colSetCurrent.Name = DataCell.DiagramSetCurrentColumn;
            colSetCurrent.Resizable = DataGridViewTriState.True;
            // 
            // colBreaker
            // 
            colBreaker.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colBreaker.FillWeight = 10F;
            colBreaker.HeaderText = "断路器";
            colBreaker.Name = DataCell.DiagramBreakerColumn;
            colBreaker.Resizable = DataGridViewTriState.True;
            colBreaker.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colWireModel
            // 
            colWireModel.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colWireModel.DropDownWidth = 2;
            colWireModel.FillWeight = 10F;
            colWireModel.FlatStyle = FlatStyle.Popup;
            colWireModel.HeaderText = "线缆型号";
            colWireModel.Name = DataCell.DiagramWireModelColumn;
            colWireModel.Resizable = DataGridViewTriState.True;
            // 
            // colLine
            // 
            colLine.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colLine.FillWeight = 6F;
            colLine.FlatStyle = FlatStyle.Popup;
            colLine.HeaderText = "根数";
            colLine.Name = DataCell.DiagramLineColumn;
            colLine.Resizable = DataGridViewTriState.True;
            // 
            // colLineType
            // 
            colLineType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colLineType.FillWeight = 6F;
            colLineType.FlatStyle = FlatStyle.Popup;
            colLineType.HeaderText = "截面积";
            colLineType.Name = DataCell.DiagramLineTypeColumn;
            colLineType.Resizable = DataGridViewTriState.True;
            // 
            // colConduitType
            // 
            colConduitType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colConduitType.FillWeight = 6F;
            colConduitType.FlatStyle = FlatStyle.Popup;
            colConduitType.HeaderText = "配管类型";
            colConduitType.Name = DataCell.DiagramConduitTypeColumn;
            colConduitType.Resizable = DataGridViewTriState.True;
            // 
            // colPipe
            // 
            colPipe.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colPipe.FillWeight = 6F;
            colPipe.FlatStyle = FlatStyle.Popup;
            colPipe.HeaderText = "管径";
            colPipe.Name = DataCell.DiagramPipeColumn;
            colPipe.Resizable = DataGridViewTriState.True;
            // 
            // colLayMode
            // 
            colLayMode.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colLayMode.FillWeight = 6F;
            colLayMode.HeaderText = "敷设方式";
            colLayMode.Name = DataCell.DiagramLayModeColumn;
            colLayMode.ReadOnly = true;
            colLayMode.Resizable = DataGridViewTriState.True;
            colLayMode.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colLoopName
            // 
            colLoopName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colLoopName.FillWeight = 6F;
            colLoopName.HeaderText = "回路编号";
            colLoopName.Name = DataCell.DiagramLoopNameColumn;
            colLoopName.Resizable = DataGridViewTriState.True;
            colLoopName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colCalcCurrent
            // 
            colCalcCurrent.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Format = "0.00";
            colCalcCurrent.DefaultCellStyle = dataGridViewCellStyle1;
            colCalcCurrent.FillWeight = 6F;
            colCalcCurrent.HeaderText = "计算电流";
            colCalcCurrent.Name = DataCell.DiagramElectricalCalcCurrent;
            colCalcCurrent.ReadOnly = true;
            colCalcCurrent.Resizable = DataGridViewTriState.True;
            colCalcCurrent.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colCalcCapacity
            // 
            colCalcCapacity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Format = "0.00";
            colCalcCapacity.DefaultCellStyle = dataGridViewCellStyle2;
            colCalcCapacity.FillWeight = 6F;
            colCalcCapacity.HeaderText = "计算容量";
            colCalcCapacity.Name = DataCell.DiagramCalcCapacity;
            colCalcCapacity.ReadOnly = true;
            colCalcCapacity.Resizable = DataGridViewTriState.True;
            colCalcCapacity.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AutoSystemCreateForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(994, 547);
            Controls.Add(dgv_Main);
            Controls.Add(txt_LoopName);
            Controls.Add(label4);
            Controls.Add(cobSetcurrent);
            Controls.Add(label3);
            Controls.Add(cobPolar);
            Controls.Add(label2);
            Controls.Add(nud_LoopCount);
            Controls.Add(label1);
            Controls.Add(txt_Name);
            Controls.Add(menuStrip1);
            FormBorderStyle = FormBorderStyle.Sizable;
            MainMenuStrip = menuStrip1;
            MinimumSize = new System.Drawing.Size(947, 200);
            Name = "AutoSystemCreateForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "自动生成系统图";
            FormClosed += Form_FormClosed;
            Load += Frm_Load;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgv_Main).EndInit();
            ((System.ComponentModel.ISupportInitialize)nud_LoopCount).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

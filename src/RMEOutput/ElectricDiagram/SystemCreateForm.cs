/*
 * Edits a distribution box and its outgoing circuits in a modal Windows Forms dialog, and can then
 * draw the box's system diagram into a Revit drafting view. The constructor restores a saved plan
 * or starts an empty box, and the grid is bound straight to that box's loop list, so grid edits,
 * the floating combo boxes and the component pickers all write into the same objects. Each
 * component picker is a PictureBoxGroup that names properties, which reflection reads and writes
 * on the box or on the current loop. ExitCode and DialogResult tell the caller which button closed
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.LIB.HYControls;
using WelviVio.Revit.Electric.Common;

using RMEOutput.ElectricAutoSystemDiagram;

using Point = System.Drawing.Point;
using TextBox = System.Windows.Forms.TextBox;
using Control = System.Windows.Forms.Control;

namespace RMEOutput.ElectricDiagram
{
    public class SystemCreateForm : HYBaseForm
    {
        /// <summary>
        /// Reset to 0 on Load, set to 1 by the pick-from-drawing button and to 2 by the output
        /// button; both buttons close with DialogResult.OK, so this value is what tells them apart.
        /// </summary>
        private int _exitCode;
        public int ExitCode
        {
            get { return _exitCode; }
            set { _exitCode = value; }
        }
        /// <summary>
        /// Created once from the document in the constructor; it supplies plans, tags, the current
        /// calculation, jig size and drawing data.
        /// </summary>
        public readonly ElectricDiagramService service;
        /// <summary>
        /// The box being edited; the grid's DataSource is this object's Loops list itself, and
        /// SingleSelect, the plan manager and the constructor replace it wholesale.
        /// </summary>
        private ElectricSystemDiagramSwitchBoxInfo _switchBox;

        private readonly Autodesk.Revit.DB.Document _doc;

        /// <summary>
        /// Filled by initBmpList from the family library; DefualtCell is the last entry and stands
        /// for "no component" wherever a cell is compared with it.
        /// </summary>
        private List<CellInfo> CellNames;
        private CellInfo DefualtCell;

        /// <summary>
        /// Holds five picker groups: the first two are Tagable and store their picture and tag on
        /// the box, and the other three store them on the current loop.
        /// </summary>
        private readonly List<PictureBoxGroup> selectGroup = new List<PictureBoxGroup>();
        /// <summary>
        /// Type objects used with GetProperty to read and write box and loop properties by the
        /// names held in each PictureBoxGroup.
        /// </summary>
        private readonly Type SwitchBoxType;
        private readonly Type LoopType;
        #region 配电回路 设置

        /// <summary>
        /// False while SwitchBoxInfoChanged fills the panel, so the Leave and polar handlers don't
        /// read a half-written panel back into the box.
        /// </summary>
        private bool _loadSwitchBoxFinish;

        /// <summary>
        /// Nine floating editors that are shown over the grid cell being edited; their order is
        /// fixed by initUserComboxControl, and SetPhaseSequence relies on index 1 being the
        /// phase-sequence combo.
        /// </summary>
        private readonly List<WelviVioComboBox> WelviVioComboBoxList = new List<WelviVioComboBox>();

        //向上传递的数据
        private readonly Dictionary<string, string[]> DicComboBoxDataSource = new Dictionary<string, string[]>();

        //向下提供的数据
        private readonly Dictionary<string, List<string>> DicComboBoxUserData = new Dictionary<string, List<string>> { };

        /// <summary>
        /// Tag choices keyed by component name (PictureBoxGroup.CurrentText), read once from the
        /// service and updated in place when the tag dialog saves.
        /// </summary>
        private readonly Dictionary<string, List<string>> TagAds;        //!< 保存标记参数
        #endregion 回路 设置

        /// <summary>
        /// A single picker form is reused for every picture click; only its ClickCallback is
        /// replaced, and it is disposed with this form.
        /// </summary>
        private BmpListForm bmpform = null;

        /// <summary>
        /// Owns the image list and every ToolTip that ShowToolTip creates, so Dispose releases them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnManagePlan;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox picZKLB;
        private System.Windows.Forms.PictureBox picFJY;
        private System.Windows.Forms.PictureBox picBKQ1;
        private System.Windows.Forms.PictureBox picBKQ2;
        private System.Windows.Forms.PictureBox picBKQ3;
        private System.Windows.Forms.Label lblInPolar;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEditLoopInfo;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox picOutLine3;
        private System.Windows.Forms.PictureBox picOutLine4;
        private System.Windows.Forms.PictureBox picInLine1;
        private System.Windows.Forms.PictureBox picInLine2;
        private System.Windows.Forms.PictureBox picInLine3;
        private WelviVioComboBox cboInstallType;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.TextBox txtSwitchBoxName;
        private System.Windows.Forms.Label lblInstallType;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblSwitchBoxName;
        private HYGroupBoxBlackSide gbxOutLoop;
        private HYGroupBoxBlackSide gbxAddSwitchInfo;
        private HYGroupBoxBlackSide gbxSwitchBox;
        private HYTextBox txt_PowerFactor;
        private HYTextBox txt_Power;
        private System.Windows.Forms.Label lblPowerFactor;
        private System.Windows.Forms.Label lblPower;
        private WelviVioComboBox cboInstallHeight;
        private System.Windows.Forms.Label lblInstallHeight;
        private System.Windows.Forms.TextBox txt_CalcCurrent;
        private System.Windows.Forms.Label lblCalcCurrent;
        private System.Windows.Forms.Label lblNeedRatio;
        private System.Windows.Forms.Button btnSavePlan;
        private System.Windows.Forms.Label lblPowerUnit;
        private HYTextBox txt_NeedRatio;
        private System.Windows.Forms.Label lblPolar;
        private System.Windows.Forms.Label lblCurrentUnit;
        private System.Windows.Forms.ComboBox cbxPolar;
        private System.Windows.Forms.Button btnSelZKLB;
        private System.Windows.Forms.TextBox txtZKLBName;
        private System.Windows.Forms.Label lblFJY;
        private System.Windows.Forms.Button btnSelFJY;
        private System.Windows.Forms.TextBox txtFJYName;
        private System.Windows.Forms.PictureBox picOutLine1;
        private System.Windows.Forms.PictureBox picOutLine2;
        /// <summary>
        /// Column order comes from the designer's AddRange: 0 loop name, 1 phase sequence, 2 polar,
        /// 3 to 5 breaker names, 6 wire type, 7 protector, 8 lay mode, 9 use; several methods read
        /// cells by these numeric indexes, so reordering columns breaks them.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colLoopName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPhaseSequence;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPolar;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOutBreakerName1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOutBreakerName2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOutBreakerName3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWireType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProtector;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLayMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsing;

        public SystemCreateForm(Autodesk.Revit.DB.Document doc)
        {
            SwitchBoxType = typeof(ElectricSystemDiagramSwitchBoxInfo);
            LoopType = typeof(ElectricSystemDiagramLoopInfo);

            WelviVioComboBoxList = new List<WelviVioComboBox>();
            DicComboBoxDataSource = new Dictionary<string, string[]>();
            DicComboBoxUserData = new Dictionary<string, List<string>>();

            // Must run before anything that touches controls, because every control field is null
            // until it is created here.
            InitializeComponent();

            // Only the designer columns are shown, each bound to a loop property through its
            // DataPropertyName.
            dataGridView.AutoGenerateColumns = false;

            this._doc = doc;
            service = new ElectricDiagramService(_doc);
            // Tag lists are fetched once per form; later changes come only through TagText_Click.
            TagAds = service.GetAllTags();

            selectGroup = new List<PictureBoxGroup>();
            // Create stores the group in the Tag of the picture, text box and button, so the click
            // handlers can recover the group from sender.Tag.
            selectGroup.Add(PictureBoxGroup.Create(picZKLB, txtZKLBName, btnSelZKLB, LStyleManager.kZKLB, LStyleManager.kZKLBTag, true));
            selectGroup.Add(PictureBoxGroup.Create(picFJY, txtFJYName, btnSelFJY, LStyleManager.kFJY, LStyleManager.kFJYTag, true));
            selectGroup.Add(PictureBoxGroup.Create(picBKQ1, LStyleManager.kBreaker1, LStyleManager.kPropOutBreakerName1));
            selectGroup.Add(PictureBoxGroup.Create(picBKQ2, LStyleManager.kBreaker2, LStyleManager.kPropOutBreakerName2));
            selectGroup.Add(PictureBoxGroup.Create(picBKQ3, LStyleManager.kBreaker3, LStyleManager.kPropOutBreakerName3));

            // The plan named LSystemForm is the one btnOutput saves, so the form reopens with the
            // last output box; when there is none, a new empty box is used.
            ElectricSystemDiagramPlanInfo plan = service.GetPlan(LStyleManager.LSystemForm);
            if (null == plan)
            {
                _switchBox = new ElectricSystemDiagramSwitchBoxInfo();
            }
            else
            {
                _switchBox = plan.SwitchBoxInfo;
            }

            // InitPage has to come first: it fills CellNames and DefualtCell and installs the
            // combos that the two refresh calls below use.
            InitPage();
            SwitchBoxInfoChanged(_switchBox);
            // Binds the grid to the loaded loops and selects a first row when there is no current
            // row.
            LoopInfoChanged(false);
        }

        private void SystemCreateForm_Load(object sender, EventArgs e)
        {
            // Every showing starts as "closed without a choice" until a button sets another code.
            ExitCode = 0;
        }

        private void InitPage()
        {
            // Order matters here: the combo list must exist before initInstallTypeComboBox
            // installs and fills it, and initBmpList must fill CellNames before RefreshFormPro and
            // the picker form use it.
            initSwitchBoxTitle();
            initUserComboxData();
            initUserComboxControl();
            initInstallTypeComboBox();
            initBmpList();
            RefreshFormPro();

            // Any earlier picker is disposed before a new one is built from the freshly loaded
            // CellNames.
            bmpform?.Dispose();
            bmpform = new BmpListForm(CellNames);
        }

        /// <summary>
        /// 设计配电回路的单图标
        /// </summary>
        private void initSwitchBoxTitle()
        {
            btnAdd.Image = WelviVio.Electric.Resources.GetImage(LStyleManager.kAddImage);
            btnEditLoopInfo.Image = WelviVio.Electric.Resources.GetImage(LStyleManager.kEditImage);
            btnDelete.Image = WelviVio.Electric.Resources.GetImage(LStyleManager.kDeleteImage);
            // The tooltip waits 500 ms before showing, stays up 3000 ms and reshows after 50 ms,
            // and it shows even when the form is inactive.
            ToolTip tooltip = new ToolTip
            {
                InitialDelay = 500,
                AutoPopDelay = 3000,
                ReshowDelay = 50,
                ShowAlways = true
            };
            tooltip.SetToolTip(btnAdd, LStyleManager.LAdd);
            tooltip.SetToolTip(btnEditLoopInfo, LStyleManager.LEdit);
            tooltip.SetToolTip(btnDelete, LStyleManager.LDelete);
        }

        /// <summary>
        /// 初始化回路表下拉框
        /// </summary>
        private void initUserComboxData()
        {
            // Default item lists keyed by combo name; initComponentSelect uses them only when a
            // combo has no saved items.
            DicComboBoxDataSource.Clear();
            DicComboBoxDataSource.Add(LStyleManager.kPolar, AutoSystemComboxDataSource.PolarList);
            DicComboBoxDataSource.Add(LStyleManager.kPhaseSequence, AutoSystemComboxDataSource.PhaseSequence1);
            DicComboBoxDataSource.Add(LStyleManager.kOutBreakerType1, AutoSystemComboxDataSource.BreakerType1);
            DicComboBoxDataSource.Add(LStyleManager.kOutBreakerType2, AutoSystemComboxDataSource.BreakerType2);
            // The third breaker list is a separate array copy of BreakerType2, not the same array
            // object as the second.
            DicComboBoxDataSource.Add(LStyleManager.kOutBreakerType3, (string[])AutoSystemComboxDataSource.BreakerType2.Clone());
            DicComboBoxDataSource.Add(LStyleManager.kWireType, AutoSystemComboxDataSource.WireTypes);
            DicComboBoxDataSource.Add(LStyleManager.kProtector, AutoSystemComboxDataSource.Protectors);
            DicComboBoxDataSource.Add(LStyleManager.kLayMode, AutoSystemComboxDataSource.LayModeList);
            DicComboBoxDataSource.Add(LStyleManager.kUsing, AutoSystemComboxDataSource.Usings);

            // Empty lists keyed by loop property name; they carry combo items into EditLoopForm
            // and back, matched to each combo by substring, so every combo name must contain one
            // of these keys.
            DicComboBoxUserData.Clear();
            DicComboBoxUserData.Add(LStyleManager.kPropPolar, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropPhaseSequence, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropOutBreakerName1, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropOutBreakerName2, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropOutBreakerName3, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropWireType, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropProtector, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropLayMode, new List<string>());
            DicComboBoxUserData.Add(LStyleManager.kPropUsing, new List<string>());
        }

        /// <summary>
        /// 用户选择组件下拉框
        /// </summary>
        private void initUserComboxControl()
        {
            // Names equal the column keys; RefreshForm pairs a combo with a column by comparing
            // the names with their prefixes removed.
            WelviVioComboBox comboxDir = new WelviVioComboBox { Name = LStyleManager.kPolar };
            WelviVioComboBox comboxPhase = new WelviVioComboBox { Name = LStyleManager.kPhaseSequence };
            WelviVioComboBox comboxType1 = new WelviVioComboBox { Name = LStyleManager.kOutBreakerType1 };
            WelviVioComboBox comboxType2 = new WelviVioComboBox { Name = LStyleManager.kOutBreakerType2 };
            WelviVioComboBox comboxType3 = new WelviVioComboBox { Name = LStyleManager.kOutBreakerType3 };
            WelviVioComboBox comboxWireType = new WelviVioComboBox { Name = LStyleManager.kWireType };
            WelviVioComboBox comboxProtector = new WelviVioComboBox { Name = LStyleManager.kProtector };
            WelviVioComboBox comboxLayMode = new WelviVioComboBox { Name = LStyleManager.kLayMode };
            WelviVioComboBox comboxUsing = new WelviVioComboBox { Name = LStyleManager.kUsing };
            WelviVioComboBoxList.Clear();
            WelviVioComboBoxList.Add(comboxDir);//0
            WelviVioComboBoxList.Add(comboxPhase);
            WelviVioComboBoxList.Add(comboxType1);
            WelviVioComboBoxList.Add(comboxType2);
            WelviVioComboBoxList.Add(comboxType3);
            WelviVioComboBoxList.Add(comboxWireType);
            WelviVioComboBoxList.Add(comboxProtector);
            WelviVioComboBoxList.Add(comboxLayMode);
            WelviVioComboBoxList.Add(comboxUsing);//8
        }

        /// <summary>
        /// 从图纸选择配电箱，并且自动填入配电箱参数
        /// </summary>
        public void SingleSelect(FamilyInstance fi)
        {
            // Replaces the whole box with the one the service builds from the picked family
            // instance, then refreshes the panel and rebinds the grid.
            _switchBox = service.GetElectricalSystemSingle(fi);
            SwitchBoxInfoChanged(_switchBox);
            LoopInfoChanged(false);
        }

        /// <summary>
        /// 输出到界面
        /// </summary>
        private void LoopInfoChanged(bool refreshalloop = false, int rowIndex = 0)
        {
            //增加loop,删除loop,loop改变
            //刷新
            dataGridView.DataSource = null;
            // With no loops the grid stays empty and the picture groups are not refreshed here.
            if (_switchBox.Loops.Count == 0)
            {
                return;
            }
            dataGridView.DataSource = _switchBox.Loops;

            //选中指定的行,没有当前行时也重新选中
            if (refreshalloop || null == GetCurrentRowByActionPro())
            {
                if (rowIndex < 0)
                {
                    rowIndex = 0;
                }
                else if (rowIndex >= _switchBox.Loops.Count)
                {
                    rowIndex = _switchBox.Loops.Count - 1;
                }
                dataGridView.ClearSelection();
                dataGridView.Rows[rowIndex].Selected = true;
                // Setting CurrentCell also moves CurrentRow, which GetCurrentRowByActionPro reads
                // first.
                dataGridView.CurrentCell = dataGridView.Rows[rowIndex].Cells[0];
            }
            //刷新图元对应的一些记录值
            RefreshFormPro();
        }

        /// <summary>
        /// 设置配电箱信息
        /// </summary>
        private void SwitchBoxInfoChanged(ElectricSystemDiagramSwitchBoxInfo box)
        {
            // The guard is raised while the text is written, since setting cbxPolar.Text raises
            // its SelectedIndexChanged.
            _loadSwitchBoxFinish = false;

            txtSwitchBoxName.Text = box.SwitchBoxName;
            txtSize.Text = box.Size;
            cbxPolar.Text = box.Polar;
            cboInstallType.Text = box.InstallType;
            // Numbers are shown in kNumberFormat; the same format is used for install-height items
            // by the rule set in initInstallTypeComboBox.
            cboInstallHeight.Text = box.InstallHeight.ToString(LStyleManager.kNumberFormat);
            txt_Power.Text = box.Power.ToString(LStyleManager.kNumberFormat);
            txt_PowerFactor.Text = box.PowerFactor.ToString(LStyleManager.kNumberFormat);
            txt_NeedRatio.Text = box.NeedRatio.ToString(LStyleManager.kNumberFormat);
            txt_CalcCurrent.Text = box.CalcCurrent.ToString(LStyleManager.kNumberFormat);

            txtZKLBName.Text = box.InBreakerName1;
            txtFJYName.Text = box.InBreakerName2;

            _loadSwitchBoxFinish = true;
        }

        /// <summary>
        /// 接改配电箱的面板参数
        /// </summary>
        /// <param name="box"></param>
        private void SwitchBoxInfoToPanel(ElectricSystemDiagramSwitchBoxInfo box)
        {
            box.SwitchBoxName = txtSwitchBoxName.Text;
            box.Size = txtSize.Text;
            box.Polar = cbxPolar.Text;
            box.InstallType = cboInstallType.Text;
            box.InstallHeight = cboInstallHeight.Text.ToDouble(0);
            box.Power = txt_Power.Text.ToDouble(0);
            box.PowerFactor = txt_PowerFactor.Text.ToDouble(0);
            box.NeedRatio = txt_NeedRatio.Text.ToDouble(0);
            box.CalcCurrent = txt_CalcCurrent.Text.ToDouble(0);

            box.InBreakerName1 = txtZKLBName.Text;
            box.InBreakerName2 = txtFJYName.Text;
        }

        /// <summary>
        /// 初始化用户自定义的下拉框
        /// </summary>
        private void initComponentSelect()
        {
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                hyCombo.Items.Clear();
                // Polar and phase sequence only take values from the list (DropDownList); all
                // other combos also accept typed text.
                if ((hyCombo.Name == LStyleManager.kPolar) || (hyCombo.Name == LStyleManager.kPhaseSequence))
                {
                    hyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                else
                {
                    hyCombo.DropDownStyle = ComboBoxStyle.DropDown;
                }
                // Items saved earlier take priority; only an empty combo gets defaults, from the
                // first data-source entry whose key appears in the combo name.
                hyCombo.LoadXMLSaveItems();   //加载所有之前记录的item信息
                if (hyCombo.Items.Count <= 0)
                {
                    // DataSource is cleared before Items is changed, because WinForms does not
                    // allow Items to be modified while a DataSource is set.
                    hyCombo.DataSource = null;
                    hyCombo.Items.Clear();
                    hyCombo.Items.AddRange(DicComboBoxDataSource.FirstOrDefault(i => hyCombo.Name.Contains(i.Key)).Value);
                }
            }
        }

        private void initInstallTypeComboBox()
        {
            //安装方式:柜装;明装;暗装;壁装;立柱式
            cboInstallType.Items.Clear();
            // Install type accepts typed text; saved items come first and the built-in list is
            // used only when none were saved.
            cboInstallType.DropDownStyle = ComboBoxStyle.DropDown;
            cboInstallType.LoadXMLSaveItems();   //加载所有之前记录的item信息
            if (cboInstallType.Items.Count == 0)
            {
                for (int i = 0; i < AutoSystemComboxDataSource.InstallType.Length; i++)
                {
                    cboInstallType.Items.Add(AutoSystemComboxDataSource.InstallType[i]);
                }
            }
            cboInstallHeight.Items.Clear();
            cboInstallHeight.DropDownStyle = ComboBoxStyle.DropDown;
            cboInstallHeight.SetNewRecheckRules(e => e.ToDouble(0).ToString(LStyleManager.kNumberFormat));
            cboInstallHeight.LoadXMLSaveItems();   //加载所有之前记录的item信息
            if (cboInstallHeight.Items.Count == 0)
            {
                for (int i = 0; i < AutoSystemComboxDataSource.InstallHeight.Length; i++)
                {
                    cboInstallHeight.Items.Add(AutoSystemComboxDataSource.InstallHeight[i]);
                }
            }

            // The grid combos are placed in the grid first and filled afterwards, so this has to
            // run after initUserComboxControl.
            InstallGridViewComboBox();
            initComponentSelect();
        }

        /// <summary>
        /// 将下拉框放入表格中,默认隐藏
        /// </summary>
        private void InstallGridViewComboBox()
        {
            // As children of the grid, the combos are positioned in grid coordinates, the same
            // space as the cell rectangles RefreshForm uses.
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                dataGridView.Controls.Add(hyCombo);
                hyCombo.Visible = false;
            }
        }

        /// <summary>
        /// 删除选中的回路
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Nothing selected shows a hint; selecting every row is refused, so this button never
            // empties the list.
            if (dataGridView.SelectedRows.Count <= 0)
            {
                HYMessageBox.Show(LStyleManager.LTipDelete);
                return;
            }
            if (dataGridView.SelectedRows.Count == dataGridView.Rows.Count)
            {
                HYMessageBox.Show(LStyleManager.LTipDeleteAll);
                return;
            }

            bool deleteLast = false;
            // Indexes are removed from highest to lowest so earlier removals don't shift later
            // ones: with rows 1 and 3 of 5 selected, 3 goes first and then 1, whereas ascending
            // order would remove the row that started at index 4.
            List<int> indexes = dataGridView.SelectedRows.Cast<DataGridViewRow>().OrderByDescending(i => i.Index).Select(i => i.Index).ToList();
            foreach (int index in indexes)
            {
                // The grid is not rebound until after the loop, so Rows.Count still holds the
                // count from before the removals and this compares against the original last row.
                if (index == dataGridView.Rows.Count - 1)
                {
                    deleteLast = true;
                }
                _switchBox.Loops.RemoveAt(index);
            }
            // The list raises no change events, so the grid's binding is told it got shorter.
            ((CurrencyManager)BindingContext[_switchBox.Loops]).Refresh();

            if (deleteLast)
            {
                // When the old last row went, the selection moves to the new last row; otherwise
                // it stays put unless no row is current.
                LoopInfoChanged(deleteLast, _switchBox.Loops.Count - 1);
                return;
            }
            LoopInfoChanged(false);
        }

        //设置新增记录行
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new circuit is built from the current row's loop, or from built-in defaults when
            // no row is selected.
            ElectricSystemDiagramLoopInfo defaultLoopInfo = getDefaultLoopInfo();

            // Null means rows are selected but no loop could be resolved for the current row.
            if (defaultLoopInfo == null)
            {
                HYMessageBox.Show(LStyleManager.LGetConfigFail);
                return;
            }

            if (_switchBox.Loops == null)
            {
                List<ElectricSystemDiagramLoopInfo> loops = new List<ElectricSystemDiagramLoopInfo>();
                _switchBox.Loops = loops;
            }

            if (_switchBox.Loops.Count > 0)
            {
                // The new index is one above the highest existing index, not the count: indexes 1,
                // 2 and 5 give 6, and the name is formatted from that index.
                defaultLoopInfo.LoopIndex = _switchBox.Loops.Max(i => i.LoopIndex) + 1;
                defaultLoopInfo.LoopName = string.Format(LStyleManager.kFormatLoopName, defaultLoopInfo.LoopIndex);
            }
            _switchBox.Loops.Add(defaultLoopInfo);

            // The new row is selected automatically only when no row was current, for example when
            // the list was empty and the grid unbound.
            LoopInfoChanged();
        }

        /// <summary>
        /// 获取默认的回路信息
        /// </summary>
        /// <returns></returns>
        private ElectricSystemDiagramLoopInfo getDefaultLoopInfo()
        {
            // With nothing selected, the first circuit gets index 1, the default name, the default
            // polar and the default lighting use; its phase is empty when the box's polar is the
            // default polar and otherwise the first single-phase entry.
            if (dataGridView.SelectedRows.Count == 0)
            {
                return new ElectricSystemDiagramLoopInfo
                {
                    LoopIndex = 1,
                    LoopName = LStyleManager.kDefaultLoopName,
                    Polar = LStyleManager.kDefaultPolar,
                    PhaseSequence = _switchBox.Polar == LStyleManager.kDefaultPolar ? string.Empty : AutoSystemComboxDataSource.PhaseSequence1[0],
                    Using = LStyleManager.kDefaultLight,
                };
            }
            // The template is Clone() of the loop under the current row.
            return GetCurrentRow().Clone();
        }

        //从图纸选择配电箱
        private void btnOk_Click(object sender, EventArgs e)
        {
            ExitCode = 1;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void SystemCreateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Combo items are saved on every close, whatever button or result closed the form.
            saveUserData();
        }

        /// <summary>
        /// 保存参数
        /// 保存信息到记录到save项中
        /// </summary>
        private void saveUserData()
        {
            // Each combo writes its current item list to its saved record, and
            // initInstallTypeComboBox and initComponentSelect reload them.
            cboInstallType.SaveItemsIntoXML();
            cboInstallHeight.SaveItemsIntoXML();
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                hyCombo.SaveItemsIntoXML();
            }
        }

        //选择元件图片
        private void pictureBox_Click(object sender, EventArgs e)
        {
            // The picker opens only while a row is current, even for the box-level groups.
            DataGridViewRow currentRow = GetCurrentRowByActionPro();
            if (null == currentRow)
            {
                return;
            }
            PictureBoxGroup cellControl = (sender as Control)?.Tag as PictureBoxGroup;
            if (null == cellControl)
            {
                return;
            }

            // The bottom-right corner of the picture is converted to screen coordinates so the
            // picker pops up beside the picture.
            Point currPos = new Point(cellControl.Picture.Right, cellControl.Picture.Bottom);
            currPos = cellControl.Picture.Parent.PointToScreen(currPos);

            bmpform.Location = new Point(currPos.X, currPos.Y);
            // The picker opens with the current component highlighted; an unknown name gives index
            // -1.
            int index = CellNames.FindIndex(i => i.Name == cellControl.CurrentText);
            bmpform.SetSelectIndex(index);
            // The callback is replaced on every click and captures this group and the row that was
            // current when the picker opened.
            bmpform.ClickCallback = (value) =>
            {
                WelviVioComboBoxList.ForEach(i => i.Visible = false);
                CellInfo cellInfo = CellNames[value];
                // Choosing the last family (DefualtCell) means "no component" and disables the tag
                // controls.
                bool enable = (cellInfo != DefualtCell);
                cellControl.SetCellInfo(cellInfo);
                cellControl.SetEnable(enable);
                // A box-level group writes through reflection to the box: a newly enabled empty
                // tag gets the kChangeTagText placeholder, disabling clears it, the picture
                // property takes the family name, and the loop logic below is skipped.
                if (cellControl.Tagable)
                {
                    if (enable)
                    {
                        if (String.IsNullOrEmpty(SwitchBoxType.GetProperty(cellControl.TagName).GetValue(_switchBox)?.ToString()))
                        {
                            cellControl.TagTextBox.Text = LStyleManager.kChangeTagText;
                            SwitchBoxType.GetProperty(cellControl.TagName).SetValue(_switchBox, LStyleManager.kChangeTagText);
                        }
                    }
                    else
                    {
                        cellControl.TagTextBox.Text = string.Empty;
                        SwitchBoxType.GetProperty(cellControl.TagName).SetValue(_switchBox, string.Empty);
                    }
                    SwitchBoxType.GetProperty(cellControl.ImageKey).SetValue(_switchBox, cellInfo.Name);

                    return;
                }

                // Loop groups work on the grid column named kColumnPrefix plus the tag property
                // name, which is locked when no component is chosen.
                currentRow.Cells[string.Concat(LStyleManager.kColumnPrefix, cellControl.TagName)].ReadOnly = !enable; //不可写

                if (enable)
                {
                    ElectricSystemDiagramLoopInfo choose = GetCurrentRow();
                    if (null != choose)
                    {
                        // A placeholder is written only into an empty tag: breaker 1 gets
                        // kChangeTagText1 and breakers 2 and 3 get kChangeTagText2; existing names
                        // are kept.
                        if (String.IsNullOrEmpty(LoopType.GetProperty(cellControl.TagName).GetValue(choose)?.ToString()))
                        {
                            string newValue;
                            if (cellControl.TagName == LStyleManager.kPropOutBreakerName1)
                            {
                                newValue = LStyleManager.kChangeTagText1;
                            }
                            else
                            {
                                newValue = LStyleManager.kChangeTagText2;
                            }

                            //设置标记
                            DataGridViewExtension.SetValue(currentRow.Cells[string.Concat(LStyleManager.kColumnPrefix, cellControl.TagName)], newValue);
                            // The loop is written directly as well as through the cell, so the
                            // loop matches the cell whatever the cell-change handler does.
                            BindingFunc(cellControl.TagName, newValue);
                        }
                    }
                }
                else
                {
                    //设置标记
                    DataGridViewExtension.SetValue(currentRow.Cells[string.Concat(LStyleManager.kColumnPrefix, cellControl.TagName)], string.Empty);
                    BindingFunc(cellControl.TagName, string.Empty);
                }
                //设置图片
                BindingFunc(cellControl.ImageKey, cellInfo.Name);
            };
            // Non-modal: the callback does the work when the user picks, and nothing waits for it
            // here.
            bmpform.Show();
        }

        private void TagText_Click(object sender, EventArgs e)
        {
            if (null == GetCurrentRowByActionPro())
            {
                return;
            }
            PictureBoxGroup cellControl = (sender as Control)?.Tag as PictureBoxGroup;
            if (null == cellControl)
            {
                return;
            }
            // TagAds must hold an entry for the current component name, since the indexer is used
            // without a check.
            using (SwitchTagForm tagDlg = new SwitchTagForm(TagAds[cellControl.CurrentText]))
            {
                tagDlg.SetTagText = (value) =>
                {
                    cellControl.TagTextBox.Text = value;
                    // With `?.`, a tag name that is not a box property leaves the box unchanged
                    // and only the text box is updated.
                    SwitchBoxType.GetProperty(cellControl.TagName)?.SetValue(_switchBox, value);
                };
                tagDlg.SaveTags = (value) =>
                {
                    service.SaveTags(cellControl.CurrentText, value);
                    // The cached list is replaced so that reopening the dialog shows the saved
                    // tags without reloading them from the service.
                    TagAds[cellControl.CurrentText] = value;
                };
                tagDlg.ShowDialog();
            }
        }
        /// ToolTip用于在使用mouseover的时候弹出言语提示
        private void ShowToolTip(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // A new ToolTip is created on each hover and shown for 1000 ms, that is one second;
            // the form's components release it with the form.
            ToolTip toolTip1 = new ToolTip(components);
            toolTip1.Show(txt.Text, txt, txt.Size.Width, txt.Size.Height, 1000);//1000ms==1s
        }

        /// <summary>
        /// 获取当前行,这种方式选中行后,失去焦点任然能获取选中行
        /// </summary>
        /// <returns></returns>
        private DataGridViewRow GetCurrentRowByActionPro()
        {
            // CurrentRow is preferred; the last selected row is the fallback when the grid has
            // lost its current cell, and the result is null when nothing is selected.
            var currRow = dataGridView.CurrentRow;
            if (null == currRow)
            {
                var selRows = dataGridView.SelectedRows;
                if (null == selRows)
                {
                    return null;
                }
                var rows = selRows.OfType<DataGridViewRow>();
                if (null == rows)
                {
                    return null;
                }

                currRow = rows.LastOrDefault();
            }
            return currRow;
        }
        /// <summary>
        /// 利用行索引获取底层的集合数据
        /// </summary>
        /// <returns></returns>
        private ElectricSystemDiagramLoopInfo GetCurrentRow()
        {
            var currRow = GetCurrentRowByActionPro();
            if (null == currRow)
            {
                return null;
            }
            // The grid's rows come from the bound list in order, so a row index is also the loop's
            // index in the list.
            var index = dataGridView.Rows.IndexOf(currRow);

            // Null comes back when the grid is unbound (no loops) or the index falls outside the
            // list.
            List<ElectricSystemDiagramLoopInfo> theList = (dataGridView.DataSource as List<ElectricSystemDiagramLoopInfo>);
            if ((null == theList || theList.Count == 0) || (index < 0 || theList.Count <= index))
            {
                return null;
            }
            return theList.ElementAt(index);
        }

        /// <summary>
        /// 初始化 图片列表
        /// </summary>
        private void initBmpList()
        {
            // Without a document, CellNames and DefualtCell stay null.
            if (this._doc == null)
            {
                return;
            }
            try
            {
                // Families are loaded from the library group named "箱柜族"; each entry gives a name,
                // a 2D preview path and a family.
                List<DbFamilyObject> items = new FamilyLibDataAssist(this._doc, "箱柜族").LoadFamilyDatas(null);

                CellNames = new List<CellInfo>();
                foreach (var item in items)
                {
                    string cellName = item.Name;
                    // Each preview image is loaded from its file path; a missing or unreadable file
                    // gives a blank image, so the family stays in the list.
                    Image cellImage;
                    try
                    {
                        cellImage = Image.FromFile(item.Image2D);
                    }
                    catch
                    {
                        cellImage = new Bitmap(44, 36);
                    }
                    string cellfamily = item.Family;

                    var cellInfo = new CellInfo(cellName, cellImage, cellfamily);
                    CellNames.Add(cellInfo);
                }
                // The last family becomes the "no component" cell; with an empty library this is
                // null.
                DefualtCell = CellNames.LastOrDefault();
            }
            catch
            {
                // A failure while loading leaves CellNames as far as it got, or null, and only
                // shows a message.
                HYMessageBox.Show("从族库中获取族失败.");
            }
        }

        /// <summary>
        /// 刷新界面配电箱的相关信息
        /// </summary>
        private void RefreshFormPro()
        {
            RefreshForm();
        }

        /// <summary>
        /// 配电箱参数修改后重新计算电流
        /// </summary>
        private void txtSwitchBox_Leave(object sender, EventArgs e)
        {
            // Ignored while the panel is being filled, so the handler doesn't read back values
            // that are half written.
            if (_switchBox == null || !_loadSwitchBoxFinish)
            {
                return;
            }
            SwitchBoxInfoToPanel(_switchBox);
            // The current is recomputed by the service from polar, power, power factor and demand
            // ratio, and the panel is rewritten to show it and the reformatted numbers.
            _switchBox.CalcCurrent = service.GetCalculateCurrent(_switchBox.Polar, _switchBox.Power, _switchBox.PowerFactor, _switchBox.NeedRatio);

            SwitchBoxInfoChanged(_switchBox);
        }

        /// <summary>
        /// 改变配电回路的记录行
        /// </summary>
        private void btnEditLoopInfo_Click(object sender, EventArgs e)
        {
            //提示
            if (dataGridView.SelectedRows.Count == 0)
            {
                HYMessageBox.Show(LStyleManager.LTipEdit);
                return;
            }

            // Gathers the values that all selected rows share; fields where they differ come back
            // empty.
            ElectricSystemDiagramLoopInfo collectPara = getCheckedLoopPara();

            // The combos' items are copied into the shared lists that the edit form reads and may
            // change.
            updateComboBoxDataBase();

            using (EditLoopForm editForm = new EditLoopForm())
            {
                editForm.LoopInfo = collectPara;
                editForm.DicComboBoxUserData = DicComboBoxUserData;
                editForm.SwitchBox = _switchBox;
                // Cancelling leaves the loops and combos as they were.
                if (DialogResult.OK != editForm.ShowDialog())
                {
                    return;
                }
                // Values are applied to every selected row, the grid is rebound, and the lists
                // edited in the dialog are pushed back into the combos.
                saveToDataGridView(editForm.LoopInfo);
                LoopInfoChanged();
                updateComboBoxItem();
            }
        }

        /// <summary>
        /// 更新数据库中的下拉框记录
        /// </summary>
        private void updateComboBoxDataBase()
        {
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                // The first key contained in the combo's name selects the list, so each combo name
                // must contain one key.
                KeyValuePair<string, List<string>> list = DicComboBoxUserData.FirstOrDefault(i => hyCombo.Name.Contains(i.Key));
                list.Value.Clear();
                // The list is refilled in place rather than replaced, so the same dictionary
                // handed to EditLoopForm sees the new items; each item must be a string.
                list.Value.AddRange(hyCombo.Items.Cast<string>().ToArray());
            }
        }

        private void updateComboBoxItem()
        {
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                KeyValuePair<string, List<string>> list = DicComboBoxUserData.FirstOrDefault(i => hyCombo.Name.Contains(i.Key));
                // DataSource is cleared first so Items can be changed, then the items are replaced
                // from the edited list.
                hyCombo.DataSource = null;
                hyCombo.Items.Clear();
                hyCombo.Items.AddRange(list.Value.ToArray());
            }
        }

        /// <summary>
        /// 将界面的数据应用到选中的项中
        /// </summary>
        /// <param name="collectPara"></param>
        private void saveToDataGridView(ElectricSystemDiagramLoopInfo collectPara)
        {
            // row.Index is used directly as the loop index, matching how the grid was bound; an
            // empty field in collectPara means the rows differed or were blank and leaves that
            // field unchanged.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                ElectricSystemDiagramLoopInfo choosePara = _switchBox.Loops[row.Index];
                //设置极数
                if (!string.IsNullOrWhiteSpace(collectPara.Polar))
                {
                    // A polar change resets the phase to the first three-phase entry for
                    // kThreePolar, or to the first single-phase entry otherwise.
                    if (choosePara.Polar != collectPara.Polar)
                    {
                        //设置相位
                        choosePara.PhaseSequence = (collectPara.Polar == LStyleManager.kThreePolar)
                            ? AutoSystemComboxDataSource.PhaseSequence3[0]
                            : AutoSystemComboxDataSource.PhaseSequence1[0];
                    }
                    choosePara.Polar = collectPara.Polar;
                }
                //设置开关名称
                if (!string.IsNullOrWhiteSpace(collectPara.OutBreakerName1) && !service.IsBreakerEmpty(choosePara.OutBreakerType1))
                {
                    //设置开关名称
                    choosePara.OutBreakerName1 = collectPara.OutBreakerName1;
                }
                //设置开关名称
                if (!string.IsNullOrWhiteSpace(collectPara.OutBreakerName2) && !service.IsBreakerEmpty(choosePara.OutBreakerType2))
                {
                    //设置开关名称
                    choosePara.OutBreakerName2 = collectPara.OutBreakerName2;
                }
                //设置开关名称
                if (!string.IsNullOrWhiteSpace(collectPara.OutBreakerName3) && !service.IsBreakerEmpty(choosePara.OutBreakerType3))
                {
                    //设置开关名称
                    choosePara.OutBreakerName3 = collectPara.OutBreakerName3;
                }
                //线型
                if (!string.IsNullOrWhiteSpace(collectPara.WireType))
                {
                    //设置线型
                    choosePara.WireType = collectPara.WireType;
                }
                //保护类型
                if (!string.IsNullOrWhiteSpace(collectPara.Protector))
                {
                    choosePara.Protector = collectPara.Protector;
                }

                //设置敷设方式
                if (!string.IsNullOrWhiteSpace(collectPara.LayMode))
                {
                    //设置敷设方式
                    choosePara.LayMode = collectPara.LayMode;
                }

                //设置用电
                if (!string.IsNullOrWhiteSpace(collectPara.Using))
                {
                    //设置用电
                    choosePara.Using = collectPara.Using;
                    // Use is applied last, so a lighting use clears wire type, protector and lay
                    // mode even if this same edit just set them.
                    if (LStyleManager.kLight == collectPara.Using)
                    {
                        choosePara.WireType = string.Empty;
                        choosePara.Protector = string.Empty;
                        choosePara.LayMode = string.Empty;
                    }
                }
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Refreshes the pickers for the clicked row and shows the combo that belongs to the
            // clicked cell.
            RefreshFormPro();
        }

        /// 刷新记录的信息到配电箱中。隐藏文本框
        private void RefreshForm()
        {
            // With no current loop, loop pickers fall back to the "no component" cell and are
            // disabled, while box pickers still show the box's values.
            ElectricSystemDiagramLoopInfo data = GetCurrentRow();
            if (null == data)
            {
                selectGroup.ForEach(group =>
                {
                    if (!group.Tagable)
                    {
                        group.Reset(DefualtCell);
                        return;
                    }
                    RefreshTagGroup(group);
                });
            }
            else
            {
                DataGridViewRow currentRow = GetCurrentRowByActionPro();
                if (null == currentRow)
                {
                    return;
                }
                selectGroup.ForEach(group =>
                {
                    if (group.Tagable)
                    {
                        RefreshTagGroup(group);
                        return;
                    }
                    // The loop property named by ImageKey holds a family name; an unknown or empty
                    // name shows as the "no component" cell.
                    string imageName = LoopType.GetProperty(group.ImageKey).GetValue(data)?.ToString();
                    CellInfo cellInfo = FindCell(imageName);
                    bool enable = cellInfo != DefualtCell;
                    group.SetCellInfo(cellInfo);
                    DataGridViewCell tagCell = currentRow.Cells[string.Concat(LStyleManager.kColumnPrefix, group.TagName)];
                    // The tag column is locked when there is no component, and then both the tag
                    // cell and the loop's picture property are cleared.
                    tagCell.ReadOnly = !enable;
                    if (!enable)
                    {
                        DataGridViewExtension.SetValue(tagCell, string.Empty);
                        BindingFunc(group.ImageKey, string.Empty);
                    }
                });
            }

            if (dataGridView.CurrentCell == null)
            {
                return;
            }
            // Every combo is hidden first, so at most one is ever visible.
            HideComboBoxes();
            var controlName = dataGridView.CurrentCell.OwningColumn;

            // The loop name column is edited as plain text and never gets a combo.
            if (LStyleManager.kLoopName == controlName.Name)
            {
                return;
            }

            foreach (WelviVioComboBox hycombo in WelviVioComboBoxList)
            {
                // A combo pairs with the column whose name equals the combo's name once
                // kColumnPrefix and kComboPrefix are removed.
                if (controlName.Name.Replace(LStyleManager.kColumnPrefix, "") != hycombo.Name.Replace(LStyleManager.kComboPrefix, ""))
                {
                    continue;
                }
                // A breaker-name column locked because no breaker is chosen gets no combo.
                if (controlName.Name.Contains(LStyleManager.kBreakerName) && controlName.ReadOnly)
                {
                    return;
                }
                // Wire type, protector and lay mode (columns 6 to 8) are locked when column 9
                // holds the lighting use.
                if ((6 == controlName.Index) || (7 == controlName.Index) || (8 == controlName.Index))
                {
                    dataGridView.CurrentCell.ReadOnly = (DataGridViewExtension.GetText(dataGridView.CurrentCell.OwningRow.Cells[9]) == LStyleManager.kLight);
                }

                // Polar and phase are locked on every row while the box itself uses the default
                // polar.
                if ((controlName.Name.Contains(LStyleManager.kPropPolar)) || (controlName.Name.Contains(LStyleManager.kPropPhaseSequence)))
                {
                    dataGridView.CurrentCell.ReadOnly = _switchBox.Polar == LStyleManager.kDefaultPolar;
                }

                if (dataGridView.CurrentCell.ReadOnly)
                {
                    return;
                }

                // The phase list is rebuilt from the row's polar in column 2 before it is shown.
                if (controlName.Name.Contains(LStyleManager.kPropPhaseSequence))
                {
                    //刷新选择框
                    string newPolar = DataGridViewExtension.GetText(dataGridView.CurrentCell.OwningRow.Cells[2]);
                    SetPhaseSequence(newPolar);
                }

                //处理事件
                hycombo.SelectedIndexChanged -= hycombo_SelectedIndexChanged;

                string cellText = DataGridViewExtension.GetText(dataGridView.CurrentCell);

                Rectangle rect = DataGridViewExtension.GetDisplayRectangle(dataGridView.CurrentCell);
                // The offsets differ by style: a pick-only list moves 2 px left and 1 down, an
                // editable one 1 px left and 2 down, over the cell's display rectangle.
                if (hycombo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    hycombo.Location = new Point(rect.Location.X - 2, rect.Location.Y + 1);
                }
                else
                {
                    hycombo.Location = new Point(rect.Location.X - 1, rect.Location.Y + 2);
                }
                hycombo.Width = rect.Width;
                hycombo.Height = rect.Height;

                // The cell's current text is added when missing, so the combo can preselect it
                // even in DropDownList style.
                if (!hycombo.Items.Contains(cellText))
                {
                    hycombo.Items.Add(cellText);
                }
                hycombo.SelectedItem = cellText;
                hycombo.Visible = true;
                hycombo.SelectedIndexChanged += hycombo_SelectedIndexChanged;
                // The first matching combo wins, and the search stops.
                break;
            }
        }

        /// <summary>
        /// 按配电箱的记录刷新进线元件
        /// </summary>
        private void RefreshTagGroup(PictureBoxGroup group)
        {
            // Box-level pickers read their picture and tag from the box by property name; an
            // unknown picture name shows as "no component" and disables the tag controls.
            string imageName = SwitchBoxType.GetProperty(group.ImageKey).GetValue(_switchBox)?.ToString();
            string tagText = SwitchBoxType.GetProperty(group.TagName).GetValue(_switchBox)?.ToString();
            CellInfo cellInfo = FindCell(imageName);
            bool enable = cellInfo != DefualtCell;
            group.SetCellInfo(cellInfo);
            group.SetEnable(enable);
            group.TagTextBox.Text = tagText;
        }

        private CellInfo FindCell(string name)
        {
            // Unknown names, null included, give DefualtCell; for example, a family removed from
            // the library shows as "no component".
            int index = CellNames.FindIndex(i => i.Name == name);
            return index == -1 ? DefualtCell : CellNames[index];
        }

        private void SetPhaseSequence(string cellText)
        {
            // Index 1 is the phase-sequence combo; kThreePolar gets the three-phase list and any
            // other polar gets the single-phase list.
            WelviVioComboBoxList[1].Items.Clear();
            if (LStyleManager.kThreePolar == cellText)
            {
                WelviVioComboBoxList[1].Items.AddRange(AutoSystemComboxDataSource.PhaseSequence3);
            }
            else
            {
                WelviVioComboBoxList[1].Items.AddRange(AutoSystemComboxDataSource.PhaseSequence1);
            }
        }

        /// <summary>
        /// 选中开关值改变回调
        /// </summary>
        private void hycombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            string curText = (sender as WelviVioComboBox).Text;
            // The chosen text goes into the current cell, and from there into the loop through the
            // grid's binding and CellValueChanged.
            DataGridViewExtension.SetValue(dataGridView.CurrentCell, curText);

            int rowIndex = dataGridView.CurrentCell.OwningRow.Index;
            // A lighting use in column 9 locks the three cable columns, whichever column was
            // edited; otherwise they are unlocked and empty ones get their defaults.
            bool lighting = DataGridViewExtension.GetText(dataGridView.Rows[rowIndex].Cells[9]) == LStyleManager.kLight;

            InstallGridViewText(dataGridView.Rows[rowIndex].Cells[6], lighting, LStyleManager.kDefaultWireType);
            InstallGridViewText(dataGridView.Rows[rowIndex].Cells[7], lighting, LStyleManager.kDefaultProtect);
            InstallGridViewText(dataGridView.Rows[rowIndex].Cells[8], lighting, LStyleManager.kDefaultLayMode);

            // The phase-sequence fix-up below applies only when the polar column was edited.
            if (dataGridView.CurrentCell.OwningColumn.Name != LStyleManager.kColumnPolar)
            {
                return;
            }
            // Switching to three-pole sets the phase to the first three-phase entry; switching
            // away resets only a phase that still holds that entry, to the first single-phase
            // entry, and any other phase is kept.
            if (LStyleManager.kThreePolar == curText)
            {
                dataGridView.CurrentCell.OwningRow.Cells[LStyleManager.kColumnPhaseSequence].Value = AutoSystemComboxDataSource.PhaseSequence3[0];
            }
            else //单极
            {
                string tempValue = DataGridViewExtension.GetText(dataGridView.CurrentCell.OwningRow.Cells[LStyleManager.kColumnPhaseSequence]);
                if (AutoSystemComboxDataSource.PhaseSequence3[0] == tempValue)
                {
                    dataGridView.CurrentCell.OwningRow.Cells[LStyleManager.kColumnPhaseSequence].Value = AutoSystemComboxDataSource.PhaseSequence1[0];
                }
            }
        }

        private void InstallGridViewText(DataGridViewCell cell, bool readOnly, string value)
        {
            // A locked cell is emptied; an unlocked empty cell gets the given default; an unlocked
            // cell with text keeps it.
            cell.ReadOnly = readOnly;
            if (readOnly)
            {
                DataGridViewExtension.SetValue(cell, string.Empty);
            }
            else if (string.IsNullOrEmpty(DataGridViewExtension.GetText(cell)))
            {
                DataGridViewExtension.SetValue(cell, value);
            }
        }

        /// <summary>
        /// 将值写入当前回路的对应属性
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="cellText"></param>
        private void BindingFunc(string controlName, string cellText)
        {
            // The property is looked up on the current loop; an empty name, a missing loop or an
            // unknown property (`?.`) writes nothing, and the property must accept a string.
            if (string.IsNullOrEmpty(controlName))
            {
                return;
            }
            ElectricSystemDiagramLoopInfo loopPro = GetCurrentRow();
            if (loopPro == null)
            {
                return;
            }
            LoopType.GetProperty(controlName)?.SetValue(loopPro, cellText);
        }

        /// <summary>
        /// 创建配电系统图
        /// </summary>
        /// <returns></returns>
        public bool CreateSystemDiagram(UIDocument uiDoc)
        {

            XYZ pickPos = null;

            // Scale 100 is used for a newly created view; picking an existing view takes that
            // view's scale instead.
            int ScaleVlaue = 100;
            try
            {
                var tool = new DrawSystemDiagram(uiDoc, service.SetSystemDiagramFamilyInstanceParameters, service.SetSystemDiagramDetailLineParameters);

                //获取所有drafting视图
                var allDrafting = RevitFilter.GetElementsOfType(uiDoc.Document, typeof(ViewDrafting)).OfCategory(BuiltInCategory.OST_Views).OfType<ViewDrafting>().ToList();
                var namesList = allDrafting.Select(i => i.Name).ToList();
                using (var form = new FormView(namesList))
                {
                    // OK with an existing name activates that view; OK with a new name creates it,
                    // where state 2 means a duplicate name and 1 a failure, and any other state
                    // continues. Abort continues in the current active view, and any other result
                    // stops.
                    DialogResult result = form.ShowDialog();
                    if (DialogResult.OK == result)
                    {
                        var draft = allDrafting.FirstOrDefault(i => i.Name == form.ViewName);
                        if (null != draft)
                        {
                            ScaleVlaue = draft.Scale;
                            uiDoc.ActiveView = draft;
                        }
                        else
                        {
                            //创建Drafting 视图
                            int state = tool.GetOrCreatDraftingView(form.ViewName, ScaleVlaue);
                            if (2 == state) // 重名
                            {
                                HYMessageBox.Show(LStyleManager.LTipRepeat);
                                return false;
                            }

                            if (1 == state) //失败
                            {
                                return false;
                            }
                        }
                    }
                    else if (DialogResult.Abort != result)
                    {
                        return false;
                    }
                }

                XYZ transformVector;
                // The jig is sized from the box's diagram extent, with Y passed before X.
                XYZ jigSize = service.GetJigSize(_switchBox);
                using (var jig = new SystemDiagramJig(uiDoc, 0, jigSize.Y, jigSize.X))
                {
                    pickPos = jig.PickStartPoint(LStyleManager.LStartLayoutSystemDiagram);
                    // The transform vector is read while the jig is still alive, before it is
                    // disposed.
                    transformVector = jig.TransformVector;
                }
                // No picked point means nothing is drawn.
                if (null == pickPos)
                {
                    return false;
                }

                List<CurveData> listLine = new List<CurveData>();
                List<LegendData> listLegend = new List<LegendData>();
                List<TextNoteData> listTextNote = new List<TextNoteData>();

                // The service fills the line, legend and text lists from the box, placed at the
                // picked point.
                service.GetDrawDatas(_switchBox, pickPos, ref listLine, ref listLegend, ref listTextNote);

                // All drawing happens in one transaction, at the active view's scale.
                using (Transaction tr = new Transaction(uiDoc.Document, LStyleManager.LDrawSystemDiagram))
                {
                    tr.Start();
                    tool.SetCurveList(listLine);
                    tool.SetLegendData(listLegend);
                    tool.SetTextNote(listTextNote);

                    tool.Execute(transformVector, uiDoc.Document.ActiveView.Scale, true, false, 0);

                    tr.Commit();
                }
                // After drawing succeeds the form's result becomes Cancel.
                this.DialogResult = DialogResult.Cancel; // 退出主窗体 
            }
            catch (OperationCanceledException)
            {
                // A System.OperationCanceledException counts as success, with no message.
                return true;
            }
            catch (Exception ex)
            {
                // Any other exception is logged with its message, a warning is shown, and false is
                // returned.
                HYDebugView.WriteDebugInfo(ex.Message, "新建图纸");
                HYMessageBox.Show(LStyleManager.LWaring);
                return false;
            }

            return true;
        }

        private void btnOutput_Click(object sender, EventArgs e)
        {
            // The code is set before validation, so it stays 2 even when the checks below keep the
            // form open.
            ExitCode = 2;
            // Panel values are copied into the box before the checks and before the box is saved.
            SwitchBoxInfoToPanel(_switchBox);
            if (_switchBox == null || _switchBox.Loops == null || _switchBox.Loops.Count == 0)
            {
                HYMessageBox.Show(LStyleManager.LMessage4);
                return;
            }

            // Both incoming and outgoing components must give at least one column; each side that
            // gives zero adds an error, and the errors are joined into one message.
            int inComponents = service.GetInLoopComponent(_switchBox);
            int lieCount = service.CountColumns(inComponents);

            int outComponents = service.GetOutLoopComponent(_switchBox);
            int lieCount2 = service.CountColumns(outComponents);

            List<string> _errorString = new List<string>();


            if (lieCount == 0)
            {
                _errorString.Add(LStyleManager.kErrorInComponent);
            }
            if (lieCount2 == 0)
            {
                _errorString.Add(LStyleManager.kErrorOutComponent);
            }

            if (0 != _errorString.Count)
            {
                HYMessageBox.Show(LStyleManager.LMessage5 + StringTools.Join(_errorString, LStyleManager.kRandSymbol) + LStyleManager.LMessage6);
                return;
            }

            ElectricSystemDiagramPlanInfo plan = new ElectricSystemDiagramPlanInfo
            {
                PlanName = LStyleManager.LSystemForm,
                SwitchBoxInfo = _switchBox,
            };
            // Saved under the LSystemForm name, the name the constructor loads next time, with 0
            // as the second argument, where the save-plan button passes -1.
            service.SavePlan(plan, 0);
            this.DialogResult = DialogResult.OK; // 退出主窗体 
        }

        /// <summary>
        /// 获取当前DataGrid activeCell的行的itmes
        /// </summary>
        /// <returns></returns>
        private ElectricSystemDiagramLoopInfo getCheckedLoopPara()
        {
            ElectricSystemDiagramLoopInfo collectPara = new ElectricSystemDiagramLoopInfo();
            // With nothing selected, an all-empty loop is returned.
            if (dataGridView.SelectedRows.Count == 0)
            {
                return collectPara;
            }

            for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
            {
                DataGridViewRow lastSelectedrow = dataGridView.SelectedRows[i];
                // The first selected row seeds each field, and any later row that differs blanks
                // it: rows with polar A, A, B end with an empty polar, which saveToDataGridView
                // treats as "leave unchanged". The loop name in column 0 is not gathered.
                if (i == 0)
                {
                    collectPara.PhaseSequence = DataGridViewExtension.GetText(lastSelectedrow.Cells[1]);
                    collectPara.Polar = DataGridViewExtension.GetText(lastSelectedrow.Cells[2]);
                    collectPara.OutBreakerName1 = DataGridViewExtension.GetText(lastSelectedrow.Cells[3]);
                    collectPara.OutBreakerName2 = DataGridViewExtension.GetText(lastSelectedrow.Cells[4]);
                    collectPara.OutBreakerName3 = DataGridViewExtension.GetText(lastSelectedrow.Cells[5]);
                    collectPara.WireType = DataGridViewExtension.GetText(lastSelectedrow.Cells[6]);
                    collectPara.Protector = DataGridViewExtension.GetText(lastSelectedrow.Cells[7]);
                    collectPara.LayMode = DataGridViewExtension.GetText(lastSelectedrow.Cells[8]);
                    collectPara.Using = DataGridViewExtension.GetText(lastSelectedrow.Cells[9]);
                    continue;
                }

                //判断数据是否合法
                if (collectPara.PhaseSequence != DataGridViewExtension.GetText(lastSelectedrow.Cells[1]))
                {
                    collectPara.PhaseSequence = string.Empty;
                }
                if (collectPara.Polar != DataGridViewExtension.GetText(lastSelectedrow.Cells[2]))
                {
                    collectPara.Polar = string.Empty;
                }
                if (collectPara.OutBreakerName1 != DataGridViewExtension.GetText(lastSelectedrow.Cells[3]))
                {
                    collectPara.OutBreakerName1 = string.Empty;
                }
                if (collectPara.OutBreakerName2 != DataGridViewExtension.GetText(lastSelectedrow.Cells[4]))
                {
                    collectPara.OutBreakerName2 = string.Empty;
                }
                if (collectPara.OutBreakerName3 != DataGridViewExtension.GetText(lastSelectedrow.Cells[5]))
                {
                    collectPara.OutBreakerName3 = string.Empty;
                }
                if (collectPara.WireType != DataGridViewExtension.GetText(lastSelectedrow.Cells[6]))
                {
                    collectPara.WireType = string.Empty;
                }
                if (collectPara.Protector != DataGridViewExtension.GetText(lastSelectedrow.Cells[7]))
                {
                    collectPara.Protector = string.Empty;
                }
                if (collectPara.LayMode != DataGridViewExtension.GetText(lastSelectedrow.Cells[8]))
                {
                    collectPara.LayMode = string.Empty;
                }
                if (collectPara.Using != DataGridViewExtension.GetText(lastSelectedrow.Cells[9]))
                {
                    collectPara.Using = string.Empty;
                }
            }

            return collectPara;
        }

        //检查系数是否合法
        private void onFactorChanged(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            // Values from 0 to 1 are left as typed; 1.5 is rewritten as "1" and -0.2 as "0".
            double fTemp = txt.Text.ToDouble(0.0);
            if (0 <= fTemp && fTemp <= 1)
            {
                return;
            }
            if (fTemp > 1)
            {
                fTemp = 1.00;
            }
            else if (fTemp < 0)
            {
                fTemp = 0.00;
            }
            // Rewriting the text raises TextChanged again, but the value is then in range and
            // returns at once.
            txt.Text = fTemp.ToString();
            // The caret goes back to the end, since setting Text moves it to the start.
            txt.Select(txt.TextLength, 0);
        }

        private void dataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            // The combos sit at fixed grid coordinates, so they are hidden rather than left over
            // the wrong cell when the grid scrolls.
            HideComboBoxes();
        }

        private void managePlanBtn_Click(object sender, EventArgs e)
        {
            using (ManagePlanForm plan = new ManagePlanForm(service))
            {
                if (plan.ShowDialog() == DialogResult.OK)
                {
                    // The chosen plan's box object becomes the edited box, so later edits go into
                    // that same object.
                    _switchBox = plan.SelectedPlan.SwitchBoxInfo;

                    SwitchBoxInfoChanged(_switchBox);
                    LoopInfoChanged(false);
                }
            }
        }

        private void btnSavePlan_Click(object sender, EventArgs e)
        {
            // Panel values are copied into the box before it is saved.
            SwitchBoxInfoToPanel(_switchBox);
            // Existing plan names are passed to the naming dialog.
            using (AddPlanForm addPlan = new AddPlanForm(service.GetPlans().Select(i => i.PlanName).ToList()))
            {
                if (addPlan.ShowDialog() == DialogResult.OK)
                {
                    ElectricSystemDiagramPlanInfo plan = new ElectricSystemDiagramPlanInfo
                    {
                        PlanName = addPlan.PlanName,
                        SwitchBoxInfo = _switchBox,
                    };
                    service.SavePlan(plan, -1);
                }
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (null == dataGridView.CurrentCell)
            {
                return;
            }
            // Works on the current cell rather than the cell in the event arguments.
            string controlName = dataGridView.CurrentCell.OwningColumn.Name;
            int index = dataGridView.CurrentCell.OwningRow.Index;

            // The loop property chosen is the first whose name appears in the column name, so a
            // column name containing several property names matches whichever GetProperties
            // returns first.
            System.Reflection.PropertyInfo property = _switchBox.Loops[index].GetType().GetProperties().FirstOrDefault(i => controlName.Contains(i.Name));
            if (null == property)
            {
                return;
            }
            // The raw cell value is assigned, so the property must accept that value's type.
            property.SetValue(_switchBox.Loops[index], dataGridView.CurrentCell.Value);
        }

        private void dataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            HideComboBoxes();
        }

        //隐藏下拉框
        private void SystemCreateForm_Click(object sender, EventArgs e)
        {
            HideComboBoxes();
        }

        private void HideComboBoxes()
        {
            foreach (WelviVioComboBox hyCombo in WelviVioComboBoxList)
            {
                hyCombo.Visible = false;
            }
        }

        private void cbxPolar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while the panel is loading or when the polar has not really changed.
            if (_switchBox == null || !_loadSwitchBoxFinish || _switchBox.Polar == cbxPolar.Text)
            {
                return;
            }
            // The box is refreshed from the panel and its current recomputed before the loops are
            // changed.
            SwitchBoxInfoToPanel(_switchBox);
            _switchBox.CalcCurrent = service.GetCalculateCurrent(_switchBox.Polar, _switchBox.Power, _switchBox.PowerFactor, _switchBox.NeedRatio);

            // The default polar puts every loop on the default polar with an empty phase.
            if (_switchBox.Polar == LStyleManager.kDefaultPolar)
            {
                foreach (var item in _switchBox.Loops)
                {
                    item.Polar = LStyleManager.kDefaultPolar;
                    item.PhaseSequence = string.Empty;
                }
            }
            else if (_switchBox.Polar == LStyleManager.kThreePolar)
            {
                // For three-pole, every loop is set to the default polar and its phase cycles
                // through the first three single-phase entries: loops 0, 1, 2 and 3 get entries 0,
                // 1, 2 and 0. PhaseSequence1 must hold at least three entries.
                int colIndex = 0;
                foreach (var item in _switchBox.Loops)
                {
                    item.Polar = LStyleManager.kDefaultPolar;
                    if (item.Polar == LStyleManager.kDefaultPolar)
                    {
                        item.PhaseSequence = AutoSystemComboxDataSource.PhaseSequence1[colIndex++ % 3];
                    }
                    else if (item.Polar == LStyleManager.kThreePolar)
                    {
                        item.PhaseSequence = AutoSystemComboxDataSource.PhaseSequence3[0];
                    }
                }
            }
            // The panel is rewritten, the combos are hidden and the grid is rebound to show the
            // changed loops.
            SwitchBoxInfoChanged(_switchBox);
            HideComboBoxes();
            LoopInfoChanged(false);
        }

        private void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Column widths change the cell rectangles, so any visible combo would no longer fit
            // its cell.
            HideComboBoxes();
        }

        protected override void Dispose(bool disposing)
        {
            // components releases the tooltips and image list; the picker form is not owned by it
            // and is disposed separately.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                bmpform?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: the pictures go to pictureBox_Click, the tag
        /// buttons to TagText_Click, the two factor boxes to onFactorChanged and all three number
        /// boxes to txtSwitchBox_Leave on Leave; each grid column binds to a loop property by
        /// DataPropertyName, and btnCancel closes with Cancel as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnManagePlan = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.btnOutput = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.picZKLB = new System.Windows.Forms.PictureBox();
            this.picFJY = new System.Windows.Forms.PictureBox();
            this.picBKQ1 = new System.Windows.Forms.PictureBox();
            this.picBKQ2 = new System.Windows.Forms.PictureBox();
            this.picBKQ3 = new System.Windows.Forms.PictureBox();
            this.lblInPolar = new System.Windows.Forms.Label();
            this.gbxOutLoop = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.picOutLine1 = new System.Windows.Forms.PictureBox();
            this.picOutLine2 = new System.Windows.Forms.PictureBox();
            this.picOutLine3 = new System.Windows.Forms.PictureBox();
            this.picOutLine4 = new System.Windows.Forms.PictureBox();
            this.gbxAddSwitchInfo = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.picInLine1 = new System.Windows.Forms.PictureBox();
            this.btnSelFJY = new System.Windows.Forms.Button();
            this.txtFJYName = new System.Windows.Forms.TextBox();
            this.lblFJY = new System.Windows.Forms.Label();
            this.btnSelZKLB = new System.Windows.Forms.Button();
            this.txtZKLBName = new System.Windows.Forms.TextBox();
            this.picInLine2 = new System.Windows.Forms.PictureBox();
            this.picInLine3 = new System.Windows.Forms.PictureBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEditLoopInfo = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.gbxSwitchBox = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.lblCurrentUnit = new System.Windows.Forms.Label();
            this.cbxPolar = new System.Windows.Forms.ComboBox();
            this.lblPolar = new System.Windows.Forms.Label();
            this.lblPowerUnit = new System.Windows.Forms.Label();
            this.txt_CalcCurrent = new System.Windows.Forms.TextBox();
            this.txt_NeedRatio = new WelviVio.Controls.HYTextBox();
            this.lblCalcCurrent = new System.Windows.Forms.Label();
            this.lblNeedRatio = new System.Windows.Forms.Label();
            this.txt_PowerFactor = new WelviVio.Controls.HYTextBox();
            this.txt_Power = new WelviVio.Controls.HYTextBox();
            this.lblPowerFactor = new System.Windows.Forms.Label();
            this.lblPower = new System.Windows.Forms.Label();
            this.cboInstallHeight = new WelviVio.LIB.HYControls.WelviVioComboBox();
            this.lblInstallHeight = new System.Windows.Forms.Label();
            this.cboInstallType = new WelviVio.LIB.HYControls.WelviVioComboBox();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.txtSwitchBoxName = new System.Windows.Forms.TextBox();
            this.lblInstallType = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblSwitchBoxName = new System.Windows.Forms.Label();
            this.btnSavePlan = new System.Windows.Forms.Button();
            this.colLoopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPhaseSequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPolar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOutBreakerName1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOutBreakerName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOutBreakerName3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWireType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProtector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLayMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUsing = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZKLB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFJY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ3)).BeginInit();
            this.gbxOutLoop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine4)).BeginInit();
            this.gbxAddSwitchInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine3)).BeginInit();
            this.gbxSwitchBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnManagePlan
            // 
            this.btnManagePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnManagePlan.Location = new System.Drawing.Point(513, 569);
            this.btnManagePlan.Name = "btnManagePlan";
            this.btnManagePlan.Size = new System.Drawing.Size(88, 26);
            this.btnManagePlan.TabIndex = 34;
            this.btnManagePlan.Text = LStyleManager.LManagePlan;
            this.btnManagePlan.UseVisualStyleBackColor = true;
            this.btnManagePlan.Click += new System.EventHandler(this.managePlanBtn_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeight = 20;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLoopName,
            this.colPhaseSequence,
            this.colPolar,
            this.colOutBreakerName1,
            this.colOutBreakerName2,
            this.colOutBreakerName3,
            this.colWireType,
            this.colProtector,
            this.colLayMode,
            this.colUsing});
            this.dataGridView.Location = new System.Drawing.Point(11, 208);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(762, 355);
            this.dataGridView.TabIndex = 30;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellLeave);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnWidthChanged);
            this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Scroll);
            // 
            // btnOutput
            // 
            this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutput.Location = new System.Drawing.Point(607, 569);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(89, 26);
            this.btnOutput.TabIndex = 36;
            this.btnOutput.Text = LStyleManager.LOutput;
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(702, 569);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 26);
            this.btnCancel.TabIndex = 37;
            this.btnCancel.Text = LStyleManager.LCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // picZKLB
            // 
            this.picZKLB.Location = new System.Drawing.Point(60, 18);
            this.picZKLB.Name = "picZKLB";
            this.picZKLB.Size = new System.Drawing.Size(70, 48);
            this.picZKLB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picZKLB.TabIndex = 6;
            this.picZKLB.TabStop = false;
            this.picZKLB.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // picFJY
            // 
            this.picFJY.Location = new System.Drawing.Point(183, 18);
            this.picFJY.Name = "picFJY";
            this.picFJY.Size = new System.Drawing.Size(70, 48);
            this.picFJY.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picFJY.TabIndex = 7;
            this.picFJY.TabStop = false;
            this.picFJY.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // picBKQ1
            // 
            this.picBKQ1.Location = new System.Drawing.Point(34, 18);
            this.picBKQ1.Name = "picBKQ1";
            this.picBKQ1.Size = new System.Drawing.Size(70, 48);
            this.picBKQ1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBKQ1.TabIndex = 8;
            this.picBKQ1.TabStop = false;
            this.picBKQ1.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // picBKQ2
            // 
            this.picBKQ2.Location = new System.Drawing.Point(192, 18);
            this.picBKQ2.Name = "picBKQ2";
            this.picBKQ2.Size = new System.Drawing.Size(70, 48);
            this.picBKQ2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBKQ2.TabIndex = 9;
            this.picBKQ2.TabStop = false;
            this.picBKQ2.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // picBKQ3
            // 
            this.picBKQ3.Location = new System.Drawing.Point(349, 18);
            this.picBKQ3.Name = "picBKQ3";
            this.picBKQ3.Size = new System.Drawing.Size(70, 48);
            this.picBKQ3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBKQ3.TabIndex = 10;
            this.picBKQ3.TabStop = false;
            this.picBKQ3.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // lblInPolar
            // 
            this.lblInPolar.AutoSize = true;
            this.lblInPolar.Location = new System.Drawing.Point(25, 21);
            this.lblInPolar.Name = "lblInPolar";
            this.lblInPolar.Size = new System.Drawing.Size(29, 12);
            this.lblInPolar.TabIndex = 11;
            this.lblInPolar.Text = LStyleManager.kThreePolar;
            // 
            // gbxOutLoop
            // 
            this.gbxOutLoop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxOutLoop.Controls.Add(this.picOutLine1);
            this.gbxOutLoop.Controls.Add(this.picOutLine2);
            this.gbxOutLoop.Controls.Add(this.picOutLine3);
            this.gbxOutLoop.Controls.Add(this.picOutLine4);
            this.gbxOutLoop.Controls.Add(this.picBKQ1);
            this.gbxOutLoop.Controls.Add(this.picBKQ2);
            this.gbxOutLoop.Controls.Add(this.picBKQ3);
            this.gbxOutLoop.Location = new System.Drawing.Point(319, 101);
            this.gbxOutLoop.Name = "gbxOutLoop";
            this.gbxOutLoop.Size = new System.Drawing.Size(454, 101);
            this.gbxOutLoop.TabIndex = 19;
            this.gbxOutLoop.TabStop = false;
            this.gbxOutLoop.Text = LStyleManager.LOutLoop;
            // 
            // picOutLine1
            // 
            this.picOutLine1.BackColor = System.Drawing.Color.Black;
            this.picOutLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picOutLine1.Location = new System.Drawing.Point(0, 41);
            this.picOutLine1.Name = "picOutLine1";
            this.picOutLine1.Size = new System.Drawing.Size(35, 3);
            this.picOutLine1.TabIndex = 39;
            this.picOutLine1.TabStop = false;
            // 
            // picOutLine2
            // 
            this.picOutLine2.BackColor = System.Drawing.Color.Black;
            this.picOutLine2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picOutLine2.Location = new System.Drawing.Point(261, 41);
            this.picOutLine2.Name = "picOutLine2";
            this.picOutLine2.Size = new System.Drawing.Size(88, 3);
            this.picOutLine2.TabIndex = 25;
            this.picOutLine2.TabStop = false;
            // 
            // picOutLine3
            // 
            this.picOutLine3.BackColor = System.Drawing.Color.Black;
            this.picOutLine3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picOutLine3.Location = new System.Drawing.Point(419, 41);
            this.picOutLine3.Name = "picOutLine3";
            this.picOutLine3.Size = new System.Drawing.Size(35, 3);
            this.picOutLine3.TabIndex = 26;
            this.picOutLine3.TabStop = false;
            // 
            // picOutLine4
            // 
            this.picOutLine4.BackColor = System.Drawing.Color.Black;
            this.picOutLine4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picOutLine4.Location = new System.Drawing.Point(103, 41);
            this.picOutLine4.Name = "picOutLine4";
            this.picOutLine4.Size = new System.Drawing.Size(90, 3);
            this.picOutLine4.TabIndex = 25;
            this.picOutLine4.TabStop = false;
            // 
            // gbxAddSwitchInfo
            // 
            this.gbxAddSwitchInfo.Controls.Add(this.picInLine1);
            this.gbxAddSwitchInfo.Controls.Add(this.btnSelFJY);
            this.gbxAddSwitchInfo.Controls.Add(this.txtFJYName);
            this.gbxAddSwitchInfo.Controls.Add(this.lblFJY);
            this.gbxAddSwitchInfo.Controls.Add(this.btnSelZKLB);
            this.gbxAddSwitchInfo.Controls.Add(this.txtZKLBName);
            this.gbxAddSwitchInfo.Controls.Add(this.picInLine2);
            this.gbxAddSwitchInfo.Controls.Add(this.picInLine3);
            this.gbxAddSwitchInfo.Controls.Add(this.picZKLB);
            this.gbxAddSwitchInfo.Controls.Add(this.picFJY);
            this.gbxAddSwitchInfo.Controls.Add(this.lblInPolar);
            this.gbxAddSwitchInfo.Location = new System.Drawing.Point(11, 101);
            this.gbxAddSwitchInfo.Name = "gbxAddSwitchInfo";
            this.gbxAddSwitchInfo.Size = new System.Drawing.Size(300, 101);
            this.gbxAddSwitchInfo.TabIndex = 9;
            this.gbxAddSwitchInfo.TabStop = false;
            this.gbxAddSwitchInfo.Text = LStyleManager.LInLoop;
            // 
            // picInLine1
            // 
            this.picInLine1.BackColor = System.Drawing.Color.Black;
            this.picInLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picInLine1.Location = new System.Drawing.Point(252, 41);
            this.picInLine1.Name = "picInLine1";
            this.picInLine1.Size = new System.Drawing.Size(48, 3);
            this.picInLine1.TabIndex = 24;
            this.picInLine1.TabStop = false;
            // 
            // btnSelFJY
            // 
            this.btnSelFJY.Location = new System.Drawing.Point(245, 73);
            this.btnSelFJY.Name = "btnSelFJY";
            this.btnSelFJY.Size = new System.Drawing.Size(25, 21);
            this.btnSelFJY.TabIndex = 35;
            this.btnSelFJY.Text = LStyleManager.LSelectTag;
            this.btnSelFJY.UseVisualStyleBackColor = true;
            this.btnSelFJY.Click += new System.EventHandler(this.TagText_Click);
            // 
            // txtFJYName
            // 
            this.txtFJYName.Location = new System.Drawing.Point(175, 73);
            this.txtFJYName.Name = "txtFJYName";
            this.txtFJYName.Size = new System.Drawing.Size(70, 21);
            this.txtFJYName.TabIndex = 34;
            this.txtFJYName.MouseEnter += new System.EventHandler(this.ShowToolTip);
            // 
            // lblFJY
            // 
            this.lblFJY.AutoSize = true;
            this.lblFJY.Location = new System.Drawing.Point(25, 77);
            this.lblFJY.Name = "lblFJY";
            this.lblFJY.Size = new System.Drawing.Size(29, 12);
            this.lblFJY.TabIndex = 33;
            this.lblFJY.Text = LStyleManager.LLabelTag;
            // 
            // btnSelZKLB
            // 
            this.btnSelZKLB.Location = new System.Drawing.Point(125, 72);
            this.btnSelZKLB.Name = "btnSelZKLB";
            this.btnSelZKLB.Size = new System.Drawing.Size(25, 21);
            this.btnSelZKLB.TabIndex = 32;
            this.btnSelZKLB.Text = LStyleManager.LSelectTag;
            this.btnSelZKLB.UseVisualStyleBackColor = true;
            this.btnSelZKLB.Click += new System.EventHandler(this.TagText_Click);
            // 
            // txtZKLBName
            // 
            this.txtZKLBName.Location = new System.Drawing.Point(55, 72);
            this.txtZKLBName.Name = "txtZKLBName";
            this.txtZKLBName.Size = new System.Drawing.Size(70, 21);
            this.txtZKLBName.TabIndex = 31;
            this.txtZKLBName.MouseEnter += new System.EventHandler(this.ShowToolTip);
            // 
            // picInLine2
            // 
            this.picInLine2.BackColor = System.Drawing.Color.Black;
            this.picInLine2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picInLine2.Location = new System.Drawing.Point(129, 41);
            this.picInLine2.Name = "picInLine2";
            this.picInLine2.Size = new System.Drawing.Size(55, 3);
            this.picInLine2.TabIndex = 30;
            this.picInLine2.TabStop = false;
            // 
            // picInLine3
            // 
            this.picInLine3.BackColor = System.Drawing.Color.Black;
            this.picInLine3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picInLine3.Location = new System.Drawing.Point(0, 41);
            this.picInLine3.Name = "picInLine3";
            this.picInLine3.Size = new System.Drawing.Size(61, 3);
            this.picInLine3.TabIndex = 29;
            this.picInLine3.TabStop = false;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(11, 569);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(26, 26);
            this.btnAdd.TabIndex = 31;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEditLoopInfo
            // 
            this.btnEditLoopInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEditLoopInfo.Location = new System.Drawing.Point(40, 569);
            this.btnEditLoopInfo.Name = "btnEditLoopInfo";
            this.btnEditLoopInfo.Size = new System.Drawing.Size(26, 26);
            this.btnEditLoopInfo.TabIndex = 32;
            this.btnEditLoopInfo.UseVisualStyleBackColor = true;
            this.btnEditLoopInfo.Click += new System.EventHandler(this.btnEditLoopInfo_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(69, 569);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(26, 26);
            this.btnDelete.TabIndex = 33;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(8, 20);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 22);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = LStyleManager.LSelectSwitchBox;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxSwitchBox
            // 
            this.gbxSwitchBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxSwitchBox.Controls.Add(this.lblCurrentUnit);
            this.gbxSwitchBox.Controls.Add(this.cbxPolar);
            this.gbxSwitchBox.Controls.Add(this.lblPolar);
            this.gbxSwitchBox.Controls.Add(this.lblPowerUnit);
            this.gbxSwitchBox.Controls.Add(this.txt_CalcCurrent);
            this.gbxSwitchBox.Controls.Add(this.txt_NeedRatio);
            this.gbxSwitchBox.Controls.Add(this.lblCalcCurrent);
            this.gbxSwitchBox.Controls.Add(this.lblNeedRatio);
            this.gbxSwitchBox.Controls.Add(this.txt_PowerFactor);
            this.gbxSwitchBox.Controls.Add(this.txt_Power);
            this.gbxSwitchBox.Controls.Add(this.lblPowerFactor);
            this.gbxSwitchBox.Controls.Add(this.lblPower);
            this.gbxSwitchBox.Controls.Add(this.cboInstallHeight);
            this.gbxSwitchBox.Controls.Add(this.lblInstallHeight);
            this.gbxSwitchBox.Controls.Add(this.cboInstallType);
            this.gbxSwitchBox.Controls.Add(this.txtSize);
            this.gbxSwitchBox.Controls.Add(this.txtSwitchBoxName);
            this.gbxSwitchBox.Controls.Add(this.lblInstallType);
            this.gbxSwitchBox.Controls.Add(this.lblSize);
            this.gbxSwitchBox.Controls.Add(this.lblSwitchBoxName);
            this.gbxSwitchBox.Controls.Add(this.btnOk);
            this.gbxSwitchBox.Location = new System.Drawing.Point(12, 7);
            this.gbxSwitchBox.Name = "gbxSwitchBox";
            this.gbxSwitchBox.Size = new System.Drawing.Size(761, 88);
            this.gbxSwitchBox.TabIndex = 1;
            this.gbxSwitchBox.TabStop = false;
            this.gbxSwitchBox.Text = LStyleManager.LSwitchBoxInfo;
            // 
            // lblCurrentUnit
            // 
            this.lblCurrentUnit.AutoSize = true;
            this.lblCurrentUnit.Location = new System.Drawing.Point(741, 59);
            this.lblCurrentUnit.Name = "lblCurrentUnit";
            this.lblCurrentUnit.Size = new System.Drawing.Size(11, 12);
            this.lblCurrentUnit.TabIndex = 22;
            this.lblCurrentUnit.Text = LStyleManager.LUnitCurrent;
            // 
            // cbxPolar
            // 
            this.cbxPolar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPolar.FormattingEnabled = true;
            this.cbxPolar.Items.AddRange(new object[] {
            LStyleManager.kDefaultPolar,
            LStyleManager.kThreePolar});
            this.cbxPolar.Location = new System.Drawing.Point(57, 55);
            this.cbxPolar.Name = "cbxPolar";
            this.cbxPolar.Size = new System.Drawing.Size(50, 20);
            this.cbxPolar.TabIndex = 21;
            this.cbxPolar.SelectedIndexChanged += new System.EventHandler(this.cbxPolar_SelectedIndexChanged);
            // 
            // lblPolar
            // 
            this.lblPolar.AutoSize = true;
            this.lblPolar.Location = new System.Drawing.Point(6, 58);
            this.lblPolar.Name = "lblPolar";
            this.lblPolar.Size = new System.Drawing.Size(59, 12);
            this.lblPolar.TabIndex = 20;
            this.lblPolar.Text = LStyleManager.LLabelPolar;
            // 
            // lblPowerUnit
            // 
            this.lblPowerUnit.AutoSize = true;
            this.lblPowerUnit.Location = new System.Drawing.Point(566, 25);
            this.lblPowerUnit.Name = "lblPowerUnit";
            this.lblPowerUnit.Size = new System.Drawing.Size(17, 12);
            this.lblPowerUnit.TabIndex = 19;
            this.lblPowerUnit.Text = LStyleManager.LUnitPower;
            // 
            // txt_CalcCurrent
            // 
            this.txt_CalcCurrent.Location = new System.Drawing.Point(656, 54);
            this.txt_CalcCurrent.Name = "txt_CalcCurrent";
            this.txt_CalcCurrent.ReadOnly = true;
            this.txt_CalcCurrent.Size = new System.Drawing.Size(85, 21);
            this.txt_CalcCurrent.TabIndex = 18;
            // 
            // txt_NeedRatio
            // 
            this.txt_NeedRatio.DecimalPlaces = 2;
            this.txt_NeedRatio.Efficacious = 2;
            this.txt_NeedRatio.ForeColor = System.Drawing.Color.Black;
            this.txt_NeedRatio.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_NeedRatio.IsEmpty = false;
            this.txt_NeedRatio.IsInputMinus = false;
            this.txt_NeedRatio.IsInputPlus = false;
            this.txt_NeedRatio.IsInt = WelviVio.Controls.NumberType.Double;
            this.txt_NeedRatio.IsNumber = WelviVio.Controls.InputSelection.Yes;
            this.txt_NeedRatio.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txt_NeedRatio.IsRecord = true;
            this.txt_NeedRatio.IsRemoveZero = true;
            this.txt_NeedRatio.Location = new System.Drawing.Point(656, 22);
            this.txt_NeedRatio.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txt_NeedRatio.Name = "txt_NeedRatio";
            this.txt_NeedRatio.Prefix = "";
            this.txt_NeedRatio.Size = new System.Drawing.Size(85, 21);
            this.txt_NeedRatio.TabIndex = 16;
            this.txt_NeedRatio.Text = LStyleManager.kDefaultFactor;
            this.txt_NeedRatio.TextChanged += new System.EventHandler(this.onFactorChanged);
            this.txt_NeedRatio.Leave += new System.EventHandler(this.txtSwitchBox_Leave);
            // 
            // lblCalcCurrent
            // 
            this.lblCalcCurrent.AutoSize = true;
            this.lblCalcCurrent.Location = new System.Drawing.Point(597, 58);
            this.lblCalcCurrent.Name = "lblCalcCurrent";
            this.lblCalcCurrent.Size = new System.Drawing.Size(65, 12);
            this.lblCalcCurrent.TabIndex = 17;
            this.lblCalcCurrent.Text = LStyleManager.LLabelCalcCurrent;
            // 
            // lblNeedRatio
            // 
            this.lblNeedRatio.AutoSize = true;
            this.lblNeedRatio.Location = new System.Drawing.Point(597, 25);
            this.lblNeedRatio.Name = "lblNeedRatio";
            this.lblNeedRatio.Size = new System.Drawing.Size(65, 12);
            this.lblNeedRatio.TabIndex = 15;
            this.lblNeedRatio.Text = LStyleManager.LLabelNeedRatio;
            // 
            // txt_PowerFactor
            // 
            this.txt_PowerFactor.DecimalPlaces = 2;
            this.txt_PowerFactor.Efficacious = 2;
            this.txt_PowerFactor.ForeColor = System.Drawing.Color.Black;
            this.txt_PowerFactor.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_PowerFactor.IsEmpty = false;
            this.txt_PowerFactor.IsInputMinus = false;
            this.txt_PowerFactor.IsInputPlus = false;
            this.txt_PowerFactor.IsInt = WelviVio.Controls.NumberType.Double;
            this.txt_PowerFactor.IsNumber = WelviVio.Controls.InputSelection.Yes;
            this.txt_PowerFactor.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txt_PowerFactor.IsRecord = true;
            this.txt_PowerFactor.IsRemoveZero = true;
            this.txt_PowerFactor.Location = new System.Drawing.Point(480, 54);
            this.txt_PowerFactor.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txt_PowerFactor.Name = "txt_PowerFactor";
            this.txt_PowerFactor.Prefix = "";
            this.txt_PowerFactor.Size = new System.Drawing.Size(85, 21);
            this.txt_PowerFactor.TabIndex = 14;
            this.txt_PowerFactor.Text = LStyleManager.kDefaultFactor;
            this.txt_PowerFactor.TextChanged += new System.EventHandler(this.onFactorChanged);
            this.txt_PowerFactor.Leave += new System.EventHandler(this.txtSwitchBox_Leave);
            // 
            // txt_Power
            // 
            this.txt_Power.DecimalPlaces = 2;
            this.txt_Power.Efficacious = 2;
            this.txt_Power.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_Power.IsEmpty = false;
            this.txt_Power.IsInputMinus = false;
            this.txt_Power.IsInputPlus = false;
            this.txt_Power.IsInt = WelviVio.Controls.NumberType.Double;
            this.txt_Power.IsNumber = WelviVio.Controls.InputSelection.Yes;
            this.txt_Power.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txt_Power.IsRecord = true;
            this.txt_Power.IsRemoveZero = true;
            this.txt_Power.Location = new System.Drawing.Point(480, 22);
            this.txt_Power.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txt_Power.Name = "txt_Power";
            this.txt_Power.Prefix = "";
            this.txt_Power.Size = new System.Drawing.Size(85, 21);
            this.txt_Power.TabIndex = 12;
            this.txt_Power.Text = LStyleManager.kDefaultPower;
            this.txt_Power.Leave += new System.EventHandler(this.txtSwitchBox_Leave);
            // 
            // lblPowerFactor
            // 
            this.lblPowerFactor.AutoSize = true;
            this.lblPowerFactor.Location = new System.Drawing.Point(423, 58);
            this.lblPowerFactor.Name = "lblPowerFactor";
            this.lblPowerFactor.Size = new System.Drawing.Size(65, 12);
            this.lblPowerFactor.TabIndex = 13;
            this.lblPowerFactor.Text = LStyleManager.LLabelPowerFactor;
            // 
            // lblPower
            // 
            this.lblPower.AutoSize = true;
            this.lblPower.Location = new System.Drawing.Point(423, 25);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(65, 12);
            this.lblPower.TabIndex = 11;
            this.lblPower.Text = LStyleManager.LLabelPower;
            // 
            // cboInstallHeight
            // 
            this.cboInstallHeight.BeRecord = true;
            this.cboInstallHeight.FormattingEnabled = true;
            this.cboInstallHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cboInstallHeight.IsInt = WelviVio.LIB.HYControls.WelviVioComboBox.NumberType.Double;
            this.cboInstallHeight.IsNumber = WelviVio.LIB.HYControls.WelviVioComboBox.InputSelection.Yes;
            this.cboInstallHeight.IsOnlyPositive = true;
            this.cboInstallHeight.Location = new System.Drawing.Point(317, 54);
            this.cboInstallHeight.Name = "cboInstallHeight";
            this.cboInstallHeight.Size = new System.Drawing.Size(85, 20);
            this.cboInstallHeight.TabIndex = 10;
            this.cboInstallHeight.Text = LStyleManager.kDefaultInstallHeight;
            // 
            // lblInstallHeight
            // 
            this.lblInstallHeight.AutoSize = true;
            this.lblInstallHeight.Location = new System.Drawing.Point(260, 58);
            this.lblInstallHeight.Name = "lblInstallHeight";
            this.lblInstallHeight.Size = new System.Drawing.Size(65, 12);
            this.lblInstallHeight.TabIndex = 9;
            this.lblInstallHeight.Text = LStyleManager.LLabelInstallHeight;
            // 
            // cboInstallType
            // 
            this.cboInstallType.BeRecord = true;
            this.cboInstallType.FormattingEnabled = true;
            this.cboInstallType.IsInt = WelviVio.LIB.HYControls.WelviVioComboBox.NumberType.Double;
            this.cboInstallType.IsNumber = WelviVio.LIB.HYControls.WelviVioComboBox.InputSelection.No;
            this.cboInstallType.IsOnlyPositive = false;
            this.cboInstallType.Location = new System.Drawing.Point(317, 22);
            this.cboInstallType.Name = "cboInstallType";
            this.cboInstallType.Size = new System.Drawing.Size(85, 20);
            this.cboInstallType.TabIndex = 7;
            this.cboInstallType.Text = LStyleManager.kDefaultInstallType;
            // 
            // txtSize
            // 
            this.txtSize.Location = new System.Drawing.Point(154, 55);
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new System.Drawing.Size(85, 21);
            this.txtSize.TabIndex = 5;
            this.txtSize.Text = LStyleManager.kDefaultSize;
            // 
            // txtSwitchBoxName
            // 
            this.txtSwitchBoxName.Location = new System.Drawing.Point(154, 22);
            this.txtSwitchBoxName.Name = "txtSwitchBoxName";
            this.txtSwitchBoxName.Size = new System.Drawing.Size(85, 21);
            this.txtSwitchBoxName.TabIndex = 3;
            // 
            // lblInstallType
            // 
            this.lblInstallType.AutoSize = true;
            this.lblInstallType.Location = new System.Drawing.Point(260, 25);
            this.lblInstallType.Name = "lblInstallType";
            this.lblInstallType.Size = new System.Drawing.Size(65, 12);
            this.lblInstallType.TabIndex = 6;
            this.lblInstallType.Text = LStyleManager.LLabelInstallType;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(121, 59);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(41, 12);
            this.lblSize.TabIndex = 4;
            this.lblSize.Text = LStyleManager.LLabelSize;
            // 
            // lblSwitchBoxName
            // 
            this.lblSwitchBoxName.AutoSize = true;
            this.lblSwitchBoxName.Location = new System.Drawing.Point(121, 25);
            this.lblSwitchBoxName.Name = "lblSwitchBoxName";
            this.lblSwitchBoxName.Size = new System.Drawing.Size(41, 12);
            this.lblSwitchBoxName.TabIndex = 2;
            this.lblSwitchBoxName.Text = LStyleManager.LLabelSwitchBoxName;
            // 
            // btnSavePlan
            // 
            this.btnSavePlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavePlan.Location = new System.Drawing.Point(419, 569);
            this.btnSavePlan.Name = "btnSavePlan";
            this.btnSavePlan.Size = new System.Drawing.Size(88, 26);
            this.btnSavePlan.TabIndex = 38;
            this.btnSavePlan.Text = LStyleManager.LSavePlan;
            this.btnSavePlan.UseVisualStyleBackColor = true;
            this.btnSavePlan.Click += new System.EventHandler(this.btnSavePlan_Click);
            // 
            // colLoopName
            // 
            this.colLoopName.DataPropertyName = LStyleManager.kPropLoopName;
            this.colLoopName.HeaderText = LStyleManager.LHeaderLoopName;
            this.colLoopName.Name = LStyleManager.kLoopName;
            this.colLoopName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLoopName.Width = 60;
            // 
            // colPhaseSequence
            // 
            this.colPhaseSequence.DataPropertyName = LStyleManager.kPropPhaseSequence;
            this.colPhaseSequence.HeaderText = LStyleManager.LHeaderPhaseSequence;
            this.colPhaseSequence.Name = LStyleManager.kColumnPhaseSequence;
            this.colPhaseSequence.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPhaseSequence.Width = 60;
            // 
            // colPolar
            // 
            this.colPolar.DataPropertyName = LStyleManager.kPropPolar;
            this.colPolar.HeaderText = LStyleManager.LHeaderPolar;
            this.colPolar.Name = LStyleManager.kColumnPolar;
            this.colPolar.Width = 60;
            // 
            // colOutBreakerName1
            // 
            this.colOutBreakerName1.DataPropertyName = LStyleManager.kPropOutBreakerName1;
            this.colOutBreakerName1.HeaderText = LStyleManager.LHeaderOutBreaker1;
            this.colOutBreakerName1.Name = LStyleManager.kColumnOutBreakerName1;
            this.colOutBreakerName1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOutBreakerName2
            // 
            this.colOutBreakerName2.DataPropertyName = LStyleManager.kPropOutBreakerName2;
            this.colOutBreakerName2.HeaderText = LStyleManager.LHeaderOutBreaker2;
            this.colOutBreakerName2.Name = LStyleManager.kColumnOutBreakerName2;
            this.colOutBreakerName2.Width = 90;
            // 
            // colOutBreakerName3
            // 
            this.colOutBreakerName3.DataPropertyName = LStyleManager.kPropOutBreakerName3;
            this.colOutBreakerName3.HeaderText = LStyleManager.LHeaderOutBreaker3;
            this.colOutBreakerName3.Name = LStyleManager.kColumnOutBreakerName3;
            this.colOutBreakerName3.Width = 90;
            // 
            // colWireType
            // 
            this.colWireType.DataPropertyName = LStyleManager.kPropWireType;
            this.colWireType.HeaderText = LStyleManager.LHeaderWireType;
            this.colWireType.Name = LStyleManager.kColumnWireType;
            this.colWireType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colWireType.Width = 110;
            // 
            // colProtector
            // 
            this.colProtector.DataPropertyName = LStyleManager.kPropProtector;
            this.colProtector.HeaderText = LStyleManager.LHeaderProtector;
            this.colProtector.Name = LStyleManager.kColumnProtector;
            this.colProtector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colProtector.Width = 60;
            // 
            // colLayMode
            // 
            this.colLayMode.DataPropertyName = LStyleManager.kPropLayMode;
            this.colLayMode.HeaderText = LStyleManager.LHeaderLayMode;
            this.colLayMode.Name = LStyleManager.kColumnLayMode;
            this.colLayMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLayMode.Width = 60;
            // 
            // colUsing
            // 
            this.colUsing.DataPropertyName = LStyleManager.kPropUsing;
            this.colUsing.HeaderText = LStyleManager.LHeaderUsing;
            this.colUsing.Name = LStyleManager.kColumnUsing;
            this.colUsing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colUsing.Width = 70;
            // 
            // SystemCreateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(785, 602);
            this.Controls.Add(this.btnSavePlan);
            this.Controls.Add(this.gbxSwitchBox);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEditLoopInfo);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.gbxAddSwitchInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.gbxOutLoop);
            this.Controls.Add(this.btnManagePlan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SystemCreateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LStyleManager.LSystemCreateTitle;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemCreateForm_FormClosed);
            this.Load += new System.EventHandler(this.SystemCreateForm_Load);
            this.Click += new System.EventHandler(this.SystemCreateForm_Click);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZKLB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFJY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBKQ3)).EndInit();
            this.gbxOutLoop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutLine4)).EndInit();
            this.gbxAddSwitchInfo.ResumeLayout(false);
            this.gbxAddSwitchInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInLine3)).EndInit();
            this.gbxSwitchBox.ResumeLayout(false);
            this.gbxSwitchBox.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 元件图片与标记输入框的组合
        /// </summary>
        private sealed class PictureBoxGroup
        {
            public PictureBox Picture { get; set; }
            public TextBox TagTextBox { get; set; }
            public Button SelectButton { get; set; }
            /// 图片对应的属性名
            public string ImageKey { get; set; }
            /// 标记对应的属性名
            public string TagName { get; set; }
            /// 标记记录在配电箱中
            public bool Tagable { get; set; }

            /// <summary>
            /// The picture's Text, which SetCellInfo sets, holds the chosen family name; it is null
            /// when there is no picture.
            /// </summary>
            public string CurrentText
            {
                get { return Picture?.Text; }
            }

            public PictureBoxGroup(PictureBox picture, TextBox tagTextBox, Button selectButton)
            {
                Picture = picture;
                TagTextBox = tagTextBox;
                SelectButton = selectButton;
            }

            /// <summary>
            /// Shows the family's preview and records its name; the cell must not be null.
            /// </summary>
            public void SetCellInfo(CellInfo cellInfo)
            {
                Picture.Image = cellInfo.Image;
                Picture.Text = cellInfo.Name;
            }

            /// <summary>
            /// Loop-level groups have no text box or button, so each is checked before being
            /// enabled.
            /// </summary>
            public void SetEnable(bool enable)
            {
                if (TagTextBox != null)
                {
                    TagTextBox.Enabled = enable;
                }
                if (SelectButton != null)
                {
                    SelectButton.Enabled = enable;
                }
            }

            /// <summary>
            /// Shows the given cell and disables the tag controls.
            /// </summary>
            public void Reset(CellInfo cellInfo)
            {
                SetCellInfo(cellInfo);
                SetEnable(false);
            }

            /// <summary>
            /// Short form for loop-level groups, with no tag text box or button and not Tagable.
            /// </summary>
            public static PictureBoxGroup Create(PictureBox picture, string imageKey, string tagName)
            {
                return Create(picture, null, null, imageKey, tagName, false);
            }

            public static PictureBoxGroup Create(PictureBox picture, TextBox tagTextBox, Button selectButton, string imageKey, string tagName, bool tagable)
            {
                PictureBoxGroup group = new PictureBoxGroup(picture, tagTextBox, selectButton)
                {
                    ImageKey = imageKey,
                    TagName = tagName,
                    Tagable = tagable,
                };
                // Every non-null control points back to the group through its Tag, which is how
                // the shared click handlers find it.
                picture.Tag = group;
                if (tagTextBox != null)
                {
                    tagTextBox.Tag = group;
                }
                if (selectButton != null)
                {
                    selectButton.Tag = group;
                }
                return group;
            }
        }
    }
}

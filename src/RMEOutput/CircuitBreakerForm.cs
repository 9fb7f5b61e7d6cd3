/*
 * A WinForms dialog for editing breaker-type tables that are grouped into numbered schemes.
 * lst_Type holds one row list per scheme, in the same order as the items in comboBox_Case, and the
 * grid shows the selected scheme. m_bFlag is true while code rebuilds the combo box, so that
 * selection changes made by code don't reload the grid. Grid edits are copied back into lst_Type.
 * Schemes are loaded from and written to XML through XmlDataHelper, and the form's size is saved
 * and restored through XMLUserSetting.
 */
using Assist;
using WelviVio.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace RMEOutput
{
    public class CircuitBreakerForm : WelviVio.Controls.HYBaseForm
    {
        /// <summary>
        /// Set from the constructor title. Reading, adding and editing schemes only happen when it
        /// equals the string at key 278, and export substitutes it into the output path.
        /// </summary>
        private string m_strCaseName;

        /// <summary>
        /// While true, getTypeGrid clears and refills the combo items, and
        /// comboBox_Case_SelectedIndexChanged skips reloading the grid. Callers set it to true
        /// before a rebuild and back to false afterwards.
        /// </summary>
        private bool m_bFlag;

        private string m_strName;

        /// <summary>
        /// Index i holds the rows of the combo item at index i. Every method that reads it by
        /// SelectedIndex relies on that alignment.
        /// </summary>
        private List<List<BreakerTypeSet>> lst_Type;

        private ExternalCommandData m_commandData = null;

        /// <summary>
        /// Set by btn_Save_ex_Click to the first combo item carrying the 2334 text. It stays 0 or
        /// keeps its last value when no item matches.
        /// </summary>
        private int nSelectIndex;

        private IContainer components;

        private Label label1;

        private Assist.HYComboBox comboBox_Case;

        private Button btn_SetDefault;

        private Button btn_New;

        private DataGridView dataGridView1;

        private Button btn_Load;

        private Button btn_Save;

        private Button btn_OutPut;

        private Button btn_Save_ex;

        private FolderBrowserDialog folderBrowserDialog1;

        public int NSelectIndex
        {
            get
            {
                return nSelectIndex;
            }
            set
            {
                nSelectIndex = value;
            }
        }

        public CircuitBreakerForm()
        {
            m_strCaseName = "";
            m_bFlag = true;
            lst_Type = new List<List<BreakerTypeSet>>();
            InitializeComponent();
        }

        /// <summary>
        /// Loads schemes with a null path, then builds the combo and grid with m_bFlag true, so
        /// selecting nIndex does not trigger a second reload. It then sets m_bFlag to false so
        /// later user selections reload the grid. The parameter shadows the field, which is only
        /// assigned when the argument is non-null.
        /// </summary>
        public CircuitBreakerForm(string title, int nIndex, ExternalCommandData m_commandData = null)
            : this()
        {
            base.Text = title;
            btn_SetDefault.Enabled = false;
            m_strCaseName = title;
            m_bFlag = true;
            isXmlSourceRead(null);
            getTypeGrid(nIndex);
            m_bFlag = false;
            // Replaces the designer's AutoSize header mode and makes the columns fill the grid
            // width.
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (m_commandData != null)
            {
                this.m_commandData = m_commandData;
            }
        }

        /// <summary>
        /// Rebuilds every item text so that only the selected scheme carries the 2262 suffix and
        /// the suffix is stripped from all others. For example, with items "A" and "B"+suffix and
        /// index 0 selected, the result is "A"+suffix and "B".
        /// </summary>
        private void btn_SetDefault_Click(object sender, EventArgs e)
        {
            int selectedIndex = comboBox_Case.SelectedIndex;
            m_bFlag = true;
            int count = lst_Type.Count;
            List<string> list = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string item = "";
                if (i == selectedIndex)
                {
                    item = comboBox_Case.Text + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2262);
                }
                else
                {
                    item = comboBox_Case.Items[i].ToString();
                    if (item.Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2262)))
                    {
                        item = item.Replace(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2262), "");
                    }
                }
                list.Add(item);
            }
            // m_bFlag is true here so that refilling the list does not reload the grid. It is
            // reset before the selection is restored, so restoring the selection reloads the grid
            // from lst_Type.
            comboBox_Case.Items.Clear();
            foreach (string item2 in list)
            {
                comboBox_Case.Items.Add(item2);
            }
            m_bFlag = false;
            comboBox_Case.SelectedIndex = selectedIndex;
            btn_SetDefault.Enabled = false;
        }

        /// <summary>
        /// Proposes the name prefix + GetNewString(count + 1); with 3 schemes the number 4 is
        /// mapped. On OK, the current grid rows are appended to lst_Type before the new item is
        /// added and selected.
        /// </summary>
        private void btn_New_Click(object sender, EventArgs e)
        {
            int caseNumber = comboBox_Case.Items.Count + 1;
            FormNewCase formNewCase = new FormNewCase(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2278) + GetNewString(caseNumber.ToString()), comboBox_Case);
            if (formNewCase.ShowDialog() == DialogResult.OK)
            {
                m_strName = formNewCase.strName;
                // Must run before the Add and select below, because the selection change reads
                // lst_Type at the new index. GetBreakerType stamps CaseStr with
                // comboBox_Case.Text, which at this point is still the previously selected scheme.
                Defaut();
                comboBox_Case.Items.Add(m_strName);
                comboBox_Case.SelectedIndex = comboBox_Case.Items.Count - 1;
            }
            formNewCase.Dispose();
        }

        private void Defaut()
        {
            if (m_strCaseName.Equals(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278)))
            {
                GetBreakerType(isAdd: true);
            }
        }

        /// <summary>
        /// Copies each grid row's six cells, in column order 0 to 5, as strings. Any exception,
        /// such as a cell whose Value is null, yields an empty list and appends nothing. With isAdd
        /// true, the list is appended as a new scheme.
        /// </summary>
        public List<BreakerTypeSet> GetBreakerType(bool isAdd = true)
        {
            try
            {
                List<BreakerTypeSet> list = new List<BreakerTypeSet>();
                for (int i = 0; i < this.dataGridView1.RowCount; i++)
                {
                    BreakerTypeSet breakerTypeSet = new BreakerTypeSet();
                    breakerTypeSet.CaseStr = comboBox_Case.Text;
                    breakerTypeSet.strCurrent = this.dataGridView1[0, i].Value.ToString();
                    breakerTypeSet.str1P = this.dataGridView1[1, i].Value.ToString();
                    breakerTypeSet.str2PLeak = this.dataGridView1[2, i].Value.ToString();
                    breakerTypeSet.str2P = this.dataGridView1[3, i].Value.ToString();
                    breakerTypeSet.str4P = this.dataGridView1[4, i].Value.ToString();
                    breakerTypeSet.strTutamen = this.dataGridView1[5, i].Value.ToString();
                    list.Add(breakerTypeSet);
                }
                if (isAdd)
                {
                    lst_Type.Add(list);
                }
                return list;
            }
            catch
            {
                return new List<BreakerTypeSet>();
            }
        }

        /// <summary>
        /// Maps characters one by one: a character found at position k in the 2286 string becomes
        /// the character at position k in the 2310 string, and all other characters pass through
        /// unchanged.
        /// </summary>
        private string GetNewString(string str)
        {
            string fromChars = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2286);
            string toChars = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2310);
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                int index = fromChars.IndexOf(chars[i]);
                if (index != -1)
                {
                    chars[i] = toChars[index];
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// Enables the set-default button only when the selected item lacks the 2334 text. The grid
        /// is reloaded only outside a code-driven rebuild.
        /// </summary>
        private void comboBox_Case_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = comboBox_Case.SelectedIndex;
            if (!comboBox_Case.Items[selectedIndex].ToString().Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2334)))
            {
                btn_SetDefault.Enabled = true;
            }
            else
            {
                btn_SetDefault.Enabled = false;
            }
            if (!m_bFlag)
            {
                // Unbinds the previous scheme's table before getTypeGrid binds a fresh one.
                dataGridView1.DataSource = null;
                getTypeGrid(selectedIndex);
            }
        }

        /// <summary>
        /// Builds a six-column string table whose column order matches the indices GetBreakerType
        /// reads. In rebuild mode it also renumbers every combo item and selects nIndex. It then
        /// fills the table from lst_Type[nIndex] and binds it to the grid.
        /// </summary>
        private void getTypeGrid(int nIndex)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2346), typeof(string));
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2358), typeof(string));
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2366), typeof(string));
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2380), typeof(string));
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2388), typeof(string));
            dataTable.Columns.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2396), typeof(string));
            if (m_bFlag && comboBox_Case.Items.Count > 0)
            {
                comboBox_Case.Items.Clear();
            }
            int count = lst_Type.Count;
            // Pulls an index one past the end back to the last scheme before it is marked and
            // selected. An index further out of range still throws.
            if (nIndex >= count)
            {
                nIndex--;
            }
            if (m_bFlag)
            {
                for (int i = 0; i < count; i++)
                {
                    string item = "";
                    // With count 3 and nIndex 1, the items are prefix+map(1), prefix+map(2)+suffix
                    // and prefix+map(3), so the names are renumbered from position and not kept.
                    item = ((i != nIndex) ? (KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2278) + GetNewString((i + 1).ToString())) : (KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2278) + GetNewString((i + 1).ToString()) + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2262)));
                    comboBox_Case.Items.Add(item);
                }
                // With no schemes, nIndex has already dropped from 0 to -1, so the method returns
                // here before indexing lst_Type, and the grid stays unbound.
                if (count == 0)
                {
                    return;
                }
                // This raises SelectedIndexChanged, but m_bFlag is still true, so the rows are
                // filled only once, below.
                comboBox_Case.SelectedIndex = nIndex;
            }
            foreach (BreakerTypeSet item2 in lst_Type[nIndex])
            {
                dataTable.Rows.Add(item2.strCurrent, item2.str1P, item2.str2PLeak, item2.str2P, item2.str4P, item2.strTutamen);
            }
            dataGridView1.DataSource = dataTable;
        }

        /// <summary>
        /// Appends the chosen file's schemes to lst_Type, then renumbers all items and selects
        /// scheme 0, even when nothing was read. For example, with 2 items before and 3 schemes
        /// read, 5 items follow and 3 is reported.
        /// </summary>
        private void btn_Load_Click(object sender, EventArgs e)
        {
            int countBefore = comboBox_Case.Items.Count;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2418);
            openFileDialog.Filter = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2428);
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = openFileDialog.FileNames[0];
                m_bFlag = true;
                bool read = isXmlSourceRead(path);
                getTypeGrid(0);
                m_bFlag = false;
                if (!read)
                {
                    WelviVio.Controls.HYMessageBox.Show(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2472));
                    return;
                }
                int countAfter = comboBox_Case.Items.Count;
                WelviVio.Controls.HYMessageBox.Show(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2498) + (countAfter - countBefore) + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2510));
            }
        }

        /// <summary>
        /// Returns false only when the title matches and the helper added no schemes. For any other
        /// title nothing is read and the result is true.
        /// </summary>
        private bool isXmlSourceRead(string path = null)
        {
            if (m_strCaseName.Equals(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278)))
            {
                int count = lst_Type.Count;
                lst_Type.AddRange(XmlDataHelper.GetBreakerTypeSetInfo(path));
                if (count == lst_Type.Count)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Forms the export path from the chosen folder plus the 2522 text, replaces the 2566 text
        /// with the 2574 text and the 2580 text with m_strCaseName, deletes any existing file
        /// there, and writes all schemes with the flag false.
        /// </summary>
        private void btn_OutPut_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowserDialog1.SelectedPath;
                path += KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2522);
                if (path.Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2566)))
                {
                    path = path.Replace(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2566), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2574));
                }
                if (path.Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2580)))
                {
                    path = path.Replace(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2580), m_strCaseName);
                }
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                XmlDataHelper.WriteXml(path, lst_Type, false);
                WelviVio.Controls.HYMessageBox.Show(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2614) + path);
            }
        }

        /// <summary>
        /// If the working file is missing, it is first copied from the template under the
        /// application root; File.Copy throws if that template is absent. All schemes are then
        /// written with the flag true, and the default index is recorded.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(WelviVio.LIB.Product.WorkingLocation, KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2642));
            if (!File.Exists(path))
            {
                string fileName = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2642);
                string sourceFileName = Assist.AssistFunc.GetAppRootPath() + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2682) + fileName;
                string destFileName = WelviVio.LIB.Product.WorkingLocation + fileName;
                File.Copy(sourceFileName, destFileName);
            }
            XmlDataHelper.WriteXml(path, lst_Type, true);
            setComboBoxDefaut();
            WelviVio.Controls.HYMessageBox.Show(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2728));
        }

        /// <summary>
        /// Takes the first item containing the 2334 text as the default, or 0 when none does. It
        /// stores that index only when the title contains the string at key 278; the other methods
        /// compare with Equals.
        /// </summary>
        private void setComboBoxDefaut()
        {
            int defaultIndex = 0;
            for (int i = 0; i < comboBox_Case.Items.Count; i++)
            {
                if (comboBox_Case.Items[i].ToString().Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2334)))
                {
                    defaultIndex = i;
                    break;
                }
            }
            if (m_strCaseName.Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278)))
            {
                XmlDataHelper.UpdateUserData(defaultIndex, 0, true, m_strCaseName);
            }
        }

        /// <summary>
        /// Performs the same save as btn_Save_Click without the message. It then exposes the
        /// default item's index through NSelectIndex and closes with DialogResult.OK.
        /// </summary>
        private void btn_Save_ex_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(WelviVio.LIB.Product.WorkingLocation, KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2642));
            if (!File.Exists(path))
            {
                string fileName = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2642);
                string sourceFileName = Assist.AssistFunc.GetAppRootPath() + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2682) + fileName;
                string destFileName = WelviVio.LIB.Product.WorkingLocation + fileName;
                File.Copy(sourceFileName, destFileName);
            }
            XmlDataHelper.WriteXml(path, lst_Type, true);
            setComboBoxDefaut();
            for (int i = 0; i < comboBox_Case.Items.Count; i++)
            {
                if (comboBox_Case.Items[i].ToString().Contains(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2334)))
                {
                    NSelectIndex = i;
                    break;
                }
            }
            base.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Re-reads the whole grid and replaces the selected scheme's entry in lst_Type. A failed
        /// read, or a grid with no rows, gives an empty list, and the stored scheme is then kept
        /// unchanged.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int selectedIndex = comboBox_Case.SelectedIndex;
            if (m_strCaseName.Equals(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278)))
            {
                List<BreakerTypeSet> breakerType = GetBreakerType(isAdd: false);
                if (breakerType != null && breakerType.Count != 0)
                {
                    lst_Type[selectedIndex] = breakerType;
                }
            }
        }

        /// <summary>
        /// Restores the width and height saved under the prefix plus the class name.
        /// Convert.ToInt32 throws if a stored value is not numeric.
        /// </summary>
        private void Dialog_Load(object sender, EventArgs e)
        {
            WelviVio.Controls.XMLUserSetting xMLUserSetting = new WelviVio.Controls.XMLUserSetting();
            Dictionary<string, string> formSizeSetting = XmlDataHelper.GetFormSizeSetting(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(326) + this.GetType().Name);
            int width = Convert.ToInt32(xMLUserSetting.GetValueFromDic(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(354), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2748), formSizeSetting));
            int height = Convert.ToInt32(xMLUserSetting.GetValueFromDic(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(378), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2758), formSizeSetting));
            base.Width = width;
            base.Height = height;
        }

        /// <summary>
        /// Writes the size under the same key and dictionary keys that Dialog_Load reads back.
        /// </summary>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            WelviVio.Controls.XMLUserSetting xMLUserSetting = new WelviVio.Controls.XMLUserSetting();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(354), this.Width.ToString());
            dictionary.Add(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(378), this.Height.ToString());
            xMLUserSetting.WriteFormLocationSetting(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(326) + this.GetType().Name, dictionary);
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
        /// AllowUserToAddRows is false, so RowCount counts only data rows, and GetBreakerType never
        /// reads the blank new-row placeholder. Every button and grid handler used by the form is
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            comboBox_Case = new Assist.HYComboBox();
            btn_SetDefault = new Button();
            btn_New = new Button();
            dataGridView1 = new DataGridView();
            btn_Load = new Button();
            btn_Save = new Button();
            btn_OutPut = new Button();
            btn_Save_ex = new Button();
            folderBrowserDialog1 = new FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(13, 13);
            label1.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(1832);
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 0;
            label1.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2768);
            this.comboBox_Case.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Case.FormattingEnabled = true;
            this.comboBox_Case.Location = new System.Drawing.Point(74, 10);
            this.comboBox_Case.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2782);
            this.comboBox_Case.Size = new System.Drawing.Size(141, 20);
            this.comboBox_Case.TabIndex = 15;
            this.comboBox_Case.SelectedIndexChanged += new EventHandler(comboBox_Case_SelectedIndexChanged);
            this.btn_SetDefault.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_SetDefault.Location = new System.Drawing.Point(547, 7);
            this.btn_SetDefault.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2798);
            this.btn_SetDefault.Size = new System.Drawing.Size(100, 23);
            this.btn_SetDefault.TabIndex = 16;
            this.btn_SetDefault.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2822);
            this.btn_SetDefault.UseVisualStyleBackColor = true;
            btn_SetDefault.Click += btn_SetDefault_Click;
            this.btn_New.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_New.Location = new System.Drawing.Point(669, 7);
            this.btn_New.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2838);
            this.btn_New.Size = new System.Drawing.Size(75, 23);
            this.btn_New.TabIndex = 17;
            this.btn_New.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2860);
            this.btn_New.UseVisualStyleBackColor = true;
            btn_New.Click += btn_New_Click;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(4, 36);
            this.dataGridView1.MinimumSize = new System.Drawing.Size(442, 223);
            this.dataGridView1.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2872);
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(743, 223);
            this.dataGridView1.TabIndex = 18;
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(dataGridView1_CellEndEdit);
            this.btn_Load.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Load.Location = new System.Drawing.Point(525, 267);
            this.btn_Load.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2902);
            this.btn_Load.Size = new System.Drawing.Size(50, 23);
            this.btn_Load.TabIndex = 19;
            this.btn_Load.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2916);
            this.btn_Load.UseVisualStyleBackColor = true;
            btn_Load.Click += btn_Load_Click;
            this.btn_OutPut.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_OutPut.Location = new System.Drawing.Point(581, 267);
            this.btn_OutPut.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2924);
            this.btn_OutPut.Size = new System.Drawing.Size(52, 23);
            this.btn_OutPut.TabIndex = 20;
            this.btn_OutPut.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2940);
            this.btn_OutPut.UseVisualStyleBackColor = true;
            btn_OutPut.Click += btn_OutPut_Click;
            this.btn_Save.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Save.Location = new System.Drawing.Point(638, 267);
            this.btn_Save.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2948);
            this.btn_Save.Size = new System.Drawing.Size(52, 23);
            this.btn_Save.TabIndex = 21;
            this.btn_Save.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2970);
            this.btn_Save.UseVisualStyleBackColor = true;
            btn_Save.Click += btn_Save_Click;
            this.btn_Save_ex.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Save_ex.Location = new System.Drawing.Point(695, 267);
            this.btn_Save_ex.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2978);
            this.btn_Save_ex.Size = new System.Drawing.Size(52, 23);
            this.btn_Save_ex.TabIndex = 22;
            this.btn_Save_ex.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(2992);
            this.btn_Save_ex.UseVisualStyleBackColor = true;
            btn_Save_ex.Click += btn_Save_ex_Click;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 302);
            this.Controls.Add(btn_Save_ex);
            this.Controls.Add(btn_Save);
            this.Controls.Add(btn_OutPut);
            this.Controls.Add(btn_Load);
            this.Controls.Add(dataGridView1);
            this.Controls.Add(btn_New);
            this.Controls.Add(btn_SetDefault);
            this.Controls.Add(comboBox_Case);
            this.Controls.Add(label1);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(760, 340);
            this.Name = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(3000);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278);
            this.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
            this.Load += new EventHandler(Dialog_Load);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

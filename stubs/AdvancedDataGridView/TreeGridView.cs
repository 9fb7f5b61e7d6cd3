// Small replacement for the third-party TreeGridView control (not served by NuGet):
// only the members the forms use. Every node is shown as a row, indented by its level.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridView : DataGridView
    {
        public TreeGridView()
        {
            Nodes = new TreeGridNodeCollection(this, null);
        }

        public TreeGridNodeCollection Nodes { get; private set; }

        public ImageList ImageList { get; set; }

        public TreeGridNode CurrentNode => CurrentRow as TreeGridNode;

        public TreeGridNode GetNodeForRow(DataGridViewRow row) => row as TreeGridNode;

        public TreeGridNode GetNodeForRow(int index) => Rows[index] as TreeGridNode;
    }

    public class TreeGridNode : DataGridViewRow
    {
        public TreeGridNode()
        {
        }

        internal TreeGridNode(TreeGridView grid, TreeGridNode parent)
        {
            Parent = parent;
            Level = parent == null ? 0 : parent.Level + 1;
            Nodes = new TreeGridNodeCollection(grid, this);
            Cells.CollectionChanged += Cells_CollectionChanged;
        }

        /// <summary>
        /// Mono 的 Cells[i] = cell 是插入而不是替换：行的单元格多于列时，去掉被挤到后面的原单元格
        /// </summary>
        private void Cells_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add && DataGridView != null && Cells.Count > DataGridView.ColumnCount)
            {
                Cells.RemoveAt(Cells.IndexOf((DataGridViewCell)e.Element) + 1);
            }
        }

        public TreeGridNodeCollection Nodes { get; private set; }

        public TreeGridNode Parent { get; private set; }

        public int Level { get; private set; }

        public bool Expand()
        {
            // This always returns true and does nothing, since every node is already a row. In the
            // library, Expand shows a collapsed node's children.
            return true;
        }

        internal TreeGridNode LastDescendant => Nodes.Count == 0 ? this : Nodes[Nodes.Count - 1].LastDescendant;
    }

    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridView m_grid;
        private readonly TreeGridNode m_owner;
        private readonly List<TreeGridNode> m_nodes = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode owner)
        {
            m_grid = grid;
            m_owner = owner;
        }

        public int Count => m_nodes.Count;

        public TreeGridNode this[int index] => m_nodes[index];

        public TreeGridNode Add(string text)
        {
            var node = new TreeGridNode(m_grid, m_owner);
            node.CreateCells(m_grid);
            // 子节点插在父节点最后一个后代之后
            int index = m_owner == null ? m_grid.Rows.Count : m_owner.LastDescendant.Index + 1;
            // 先填名称再插入：插入的行可能立即成为当前单元格并进入编辑
            node.Cells[0].Value = text;
            // Indents 16 pixels per level. The library also draws expand glyphs and tree lines,
            // which this stub does not.
            node.Cells[0].Style.Padding = new Padding(node.Level * 16, 0, 0, 0);
            m_nodes.Add(node);
            m_grid.Rows.Insert(index, node);
            return node;
        }

        public void Clear()
        {
            m_nodes.Clear();
            if (m_owner == null)
            {
                m_grid.Rows.Clear();
            }
        }

        public IEnumerator<TreeGridNode> GetEnumerator() => m_nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_nodes.GetEnumerator();
    }

    public class TreeGridCell : DataGridViewTextBoxCell
    {
        public TreeGridNode OwningNode => OwningRow as TreeGridNode;
    }

    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public TreeGridColumn()
        {
            CellTemplate = new TreeGridCell();
        }

        public Image DefaultNodeImage { get; set; }
    }
}

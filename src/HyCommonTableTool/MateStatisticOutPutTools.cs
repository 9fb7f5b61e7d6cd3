/*
 * Shows a statistics table in a modal window, with a title label above a read-only grid. The
 * grid's columns come from the table's headers, and its rows come from each row's cell texts. The
 * form is disposed when the dialog closes.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace HyCommonTableTool
{
    /// <summary>
    /// 统计表输出
    /// </summary>
    public static class MateStatisticOutPutTools
    {
        /// <summary>
        /// 在窗口中显示统计表
        /// </summary>
        public static void ShowStatisticsTableIntoFormUI(ExternalCommandData commandData, MateStatisticsTableData table)
        {
            using (Form form = new Form())
            {
                form.Name = "MateStatisticsTableForm";
                form.Text = table.TableName;
                form.ClientSize = new Size(800, 500);
                form.StartPosition = FormStartPosition.CenterScreen;
                Font font = new Font(table.FontName, 9F);
                Label title = new Label { Name = "LblTableName", Text = table.TableName, Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(table.FontName, 12F) };
                DataGridView grid = new DataGridView
                {
                    Name = "GridTable", Dock = DockStyle.Fill, Font = font, ReadOnly = true, AllowUserToAddRows = false,
                    RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
                };
                foreach (string header in table.Headers)
                {
                    grid.Columns.Add(header, header);
                }
                foreach (TableRowInfo row in table.Rows)
                {
                    // Cells fill the columns left to right by position, so each row's cell order
                    // must follow the header order.
                    grid.Rows.Add(row.Cells.Select(c => (object)c.Info).ToArray());
                }
                // The grid is added before the title. Docking lays out the later-added control
                // first, so the top-docked title takes its strip and the fill grid takes the
                // remaining area.
                form.Controls.Add(grid);
                form.Controls.Add(title);
                form.ShowDialog();
            }
        }
    }
}

/*
 * Plain holders for a statistics table: the table has a font name, a title, header texts and rows.
 * Each row is a list of cells, and each cell holds one text. A cell built from a legend takes the
 * Name of the legend's family instance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace HyCommonTableTool
{
    /// <summary>
    /// 统计表：字体、表名、表头和行
    /// </summary>
    public class MateStatisticsTableData
    {
        public string FontName { get; }

        public string TableName { get; }

        public List<string> Headers { get; }

        public List<TableRowInfo> Rows { get; }

        /// <summary>
        /// The lists are kept by reference and not copied, so later changes by the caller show in
        /// the table.
        /// </summary>
        public MateStatisticsTableData(string fontName, string tableName, List<string> headers, List<TableRowInfo> rows)
        {
            FontName = fontName;
            TableName = tableName;
            Headers = headers;
            Rows = rows;
        }
    }

    public class TableRowInfo
    {
        public List<TableCellInfo> Cells { get; }

        public TableRowInfo(List<TableCellInfo> cells)
        {
            Cells = cells;
        }
    }

    public class TableCellInfo
    {
        /// <summary>
        /// Defaults to empty so that the parameterless constructor does not leave Info null.
        /// </summary>
        public string Info { get; set; } = string.Empty;

        public TableCellInfo()
        {
        }

        public TableCellInfo(string info)
        {
            Info = info;
        }

        public TableCellInfo(GridLegendInfo legend)
        {
            // The name is read once here, so a later rename of the instance is not reflected in
            // the cell.
            Info = legend.Instance.Name;
        }
    }

    /// <summary>
    /// 图例：取构件实例的族类型
    /// </summary>
    public class GridLegendInfo
    {
        public FamilyInstance Instance { get; }

        public GridLegendInfo(FamilyInstance instance)
        {
            Instance = instance;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 表格单元格的取值/赋值
    /// </summary>
    public static class DataGridViewExtension
    {
        public static void SetValue(this DataGridViewCell cell, object value)
        {
            cell.Value = value;
        }

        /// <summary>
        /// 按小数位数舍入后赋值
        /// </summary>
        public static void SetValue(this DataGridViewCell cell, double value, int digits)
        {
            // Math.Round rounds midpoints to even, so 0.125 with 2 digits gives 0.12. Digits must
            // be from 0 to 15.
            cell.Value = Math.Round(value, digits);
        }

        /// <summary>
        /// 单元格文字,空值为""
        /// </summary>
        public static string GetText(this DataGridViewCell cell)
        {
            // A null cell and a null value both give an empty string.
            return cell?.Value?.ToString() ?? string.Empty;
        }

        public static Rectangle GetDisplayRectangle(this DataGridViewCell cell)
        {
            // With cutOverflow false, the whole cell rectangle is returned even when the cell is
            // partly scrolled out.
            return cell.DataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
        }
    }
}

/*
 * Data model for exporting a material statistics table from a Revit model. TableSetting holds the
 * table title, font and ordered header columns. The two enums encode radio-button choices for
 * discipline and grouping. Each ExportRowData carries display strings for one table row, plus the
 * source FamilyInstance and the numeric values behind it. Its read-only Remark is built from
 * Installation, Area and SumCount each time it is read.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Diagnostics;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 表格设置
    /// </summary>
    public class TableSetting
    {
        public string TableName { get; set; }
        public string FontName { get; set; }

        /// <summary>
        /// 表头
        /// </summary>
        public List<ExportColumn> Cols { get; set; }

        /// <summary>
        /// The defaults give a ventilation-system title, a SimHei font name and an empty column
        /// list, so callers can add columns straight away without a null check.
        /// </summary>
        public TableSetting()
        {
            TableName = "通风系统主材统计表";
            FontName = "simhei";
            Cols = new List<ExportColumn>();
        }
    }

    /// <summary>
    /// 专业类型（与专业单选按钮的Tag对应）
    /// </summary>
    public enum SpecialtyType
    {
        HVAC = 0,
        Plumbing = 1,
        Electric = 2
    }

    /// <summary>
    /// 统计方式（与统计方式单选按钮的Tag对应）
    /// </summary>
    public enum StatisticsType
    {
        /// <summary>
        /// ByProject is 0, and ByModel below takes the same value, so the two names compare equal
        /// and cannot be separate case labels in one switch.
        /// </summary>
        ByProject = 0,
        ByFloor = 1,
        ByArea = 2,
        ByFireArea = 3,
        /// <summary>
        /// 整个模型，即按项目统计
        /// </summary>
        ByModel = ByProject
    }

    [DebuggerDisplay("名称={Name},字段名称={FieldName}")]
    public class ExportColumn
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
    }

    [DebuggerDisplay("序号={RowNumber},名称={Name},系统类型={SystemType},规格={Size},单位={Unit},数量={Quantity},壁厚={Thickness},备注={Remark},图例={Instance}")]
    public class ExportRowData
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string RowNumber { get; set; }

        /// <summary>
        /// 图元实例
        /// </summary>
        public FamilyInstance Instance { get; set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public string SystemType { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string Size { get; set; }

        /// <summary>
        /// 壁厚
        /// </summary>
        public string Thickness { get; set; }

        /// <summary>
        /// 单位 m/个/片/组
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string Quantity { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get
            {
                // Remark picks the first source that applies: a non-empty Installation, then a
                // nonzero Area, then a nonzero SumCount, and otherwise an empty string. For
                // example, with Installation null, Area 2.5 and SumCount 4, it returns "法兰面积2.5㎡",
                // and the count is ignored.
                if (!string.IsNullOrEmpty(this.Installation))
                {
                    return this.Installation;
                }
                else if (this.Area != 0)
                {
                    // Area is interpolated with default double formatting for the current culture
                    // and no rounding, so 1.333333 prints in full.
                    return $"法兰面积{this.Area}㎡";
                }
                else if (this.SumCount != 0)
                {
                    return $"法兰数量{SumCount}个";
                }
                else
                    return string.Empty;

            }
        }

        /// <summary>
        /// 面积
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// 风管备注
        /// </summary>
        public string Installation { get; set; }

        /// <summary>
        /// 法兰数量
        /// </summary>
        public int SumCount { set; get; }

        public BuiltInCategory Category { get; set; }

        public BuiltInCategory OriginalCategory { get; set; }

        public string FamilyName { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public double Length { get; set; }

        public int Source { get; set; }

    }
}

/*
 * Holds the column names of the automatic system diagram grid as constants. Each is "col" followed
 * by a field name, the same pattern LStyleManager uses to build its kColumn names. For example,
 * DiagramPolarColumn equals LStyleManager.kColumnPolar and DiagramLoopNameColumn equals kLoopName.
 */
namespace RMEOutput.ElectricAutoSystemDiagram
{
    /// <summary>
    /// 自动系统图表格的列名
    /// </summary>
    public static class DataCell
    {
        public const string DiagramStyleColumn = "colDiagramStyle";
        public const string DiagramPolarColumn = "colPolar";
        public const string DiagramSetCurrentColumn = "colSetCurrent";
        public const string DiagramBreakerColumn = "colBreaker";
        public const string DiagramWireModelColumn = "colWireModel";
        public const string DiagramLineColumn = "colLine";
        public const string DiagramLineTypeColumn = "colLineType";
        public const string DiagramConduitTypeColumn = "colConduitType";
        public const string DiagramPipeColumn = "colPipe";
        public const string DiagramLayModeColumn = "colLayMode";
        public const string DiagramLoopNameColumn = "colLoopName";
        public const string DiagramElectricalCalcCurrent = "colCalcCurrent";
        public const string DiagramCalcCapacity = "colCalcCapacity";
    }
}

using Autodesk.Revit.DB;

namespace RMEOutput
{
    /// <summary>
    /// 文字注释数据
    /// </summary>
    public class TextNoteData
    {
        /// <summary>
        /// 字体(文字类型名)
        /// </summary>
        public string TextTypeName { set; get; } = "仿宋";

        /// <summary>
        /// 字高(毫米)
        /// </summary>
        public double TextHeight { set; get; } = 3;

        /// <summary>
        /// 宽度系数
        /// </summary>
        public double TextWidthScale { set; get; } = 0.7;

        /// <summary>
        /// 背景:0透明,1不透明
        /// </summary>
        public int BackgroudTransparency { set; get; }

        /// <summary>
        /// 水平对齐:"居中"/"左对齐"/"右对齐"
        /// </summary>
        public string HorizontalAlign { set; get; } = "左对齐";

        /// <summary>
        /// 垂直对齐:"顶部"/"居中"/其他(底部)
        /// </summary>
        public string VerticalAlign { set; get; } = "";

        /// <summary>
        /// 角度(弧度)
        /// </summary>
        public double Angle { set; get; }

        /// <summary>
        /// 放置点
        /// </summary>
        public XYZ LayPoint { set; get; }

        /// <summary>
        /// 文字内容
        /// </summary>
        public string TextValue { set; get; }
    }

    /// <summary>
    /// 曲线形状
    /// </summary>
    public enum CurveType
    {
        Line,
        Arc
    }

    /// <summary>
    /// 线段样式
    /// </summary>
    public enum CurveStyle
    {
        Solid,
        Dotted
    }
}

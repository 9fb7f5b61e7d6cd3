/*
 * Holds one segment as a straight line or a three-point arc, plus its solid or dashed style. The
 * constructor that is called decides the shape, and every property stays settable afterwards.
 */
using Autodesk.Revit.DB;

namespace RMEOutput
{
    /// <summary>
    /// 线段数据
    /// </summary>
    public class CurveData
    {


        /// <summary>
        /// Two points always give a Line. OnArcPoint is left null, so code reading it should check
        /// CurveType first.
        /// </summary>
        public CurveData(XYZ startP, XYZ endP,  CurveStyle curveStyle = CurveStyle.Solid) 
        {
            //默认线性类型
            this.CurveType = CurveType.Line;
            this.CurveStyle = curveStyle;
            this.StartPoint = startP;
            this.EndPoint = endP;
        }

        /// <summary>
        /// The third point picks which arc between the start and end points is meant.
        /// </summary>
        public CurveData(XYZ startP, XYZ endP, XYZ onArcP, CurveStyle curveStyle = CurveStyle.Solid) 
        {
            this.CurveType = CurveType.Arc;
            this.CurveStyle = curveStyle;
            this.StartPoint = startP;
            this.EndPoint = endP;
            this.OnArcPoint = onArcP;
        }

        /// <summary>
        /// 曲线形状
        /// </summary>
        public CurveType CurveType { set; get; }

        /// <summary>
        /// 起点
        /// </summary>
        public XYZ StartPoint { set; get; }

        /// <summary>
        /// 终点
        /// </summary>
        public XYZ EndPoint { set; get; }

        /// <summary>
        /// 弧线中的不在起止点上的某一点
        /// </summary>
        public XYZ OnArcPoint { set; get; }

        /// <summary>
        /// 线段样式（实线or虚线）
        /// </summary>
        public CurveStyle CurveStyle { set; get; }
    }
}

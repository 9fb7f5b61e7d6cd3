/*
 * Collects a polygon by repeated point picks in the active view until the user cancels, then
 * closes it into a loop of bound lines. Both result lists are replaced on every call, and they
 * stay empty when fewer than three points were picked.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;

namespace TempPublic.DrawSelectZone
{
    /// <summary>
    /// 在视图中绘制闭合区域：逐点拾取，取消时结束，首尾相连成边框线
    /// </summary>
    public class GetSelectZoneManager
    {
        private readonly UIDocument _uiDoc;

        public string SelectZoneFormText { get; set; } = string.Empty;

        /// <summary>
        /// 区域顶点；少于三点时为空
        /// </summary>
        public List<XYZ> ZoneVertexPtList { get; private set; } = new List<XYZ>();

        /// <summary>
        /// 区域边框线
        /// </summary>
        public List<Curve> ZoneFrameCurveList { get; private set; } = new List<Curve>();

        public GetSelectZoneManager(UIDocument uiDoc, HYWindowHandle wndRevit)
        {
            _uiDoc = uiDoc;
        }

        public void GetSelectZone()
        {
            List<XYZ> points = new List<XYZ>();
            try
            {
                // The loop has no exit except the cancel exception, which ends picking and keeps
                // the points gathered so far.
                while (true)
                {
                    points.Add(_uiDoc.Selection.PickPoint(SelectZoneFormText + "：请拾取第" + (points.Count + 1) + "点（取消结束）"));
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            // The results are reset before the count check, so a short pick never leaves the
            // previous zone in place.
            ZoneVertexPtList = new List<XYZ>();
            ZoneFrameCurveList = new List<Curve>();
            if (points.Count < 3)
            {
                return;
            }
            ZoneVertexPtList = points;
            for (int i = 0; i < points.Count; i++)
            {
                // The modulo wraps the last point back to the first, so n points give n edges: A,
                // B, C gives AB, BC, CA.
                ZoneFrameCurveList.Add(Line.CreateBound(points[i], points[(i + 1) % points.Count]));
            }
        }
    }
}

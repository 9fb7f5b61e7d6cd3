using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 线段（平面计算）
    /// </summary>
    public class HYLine
    {
        public XYZ StartPoint { get; }

        public XYZ EndPoint { get; }

        public HYLine(XYZ startPoint, XYZ endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        /// <summary>
        /// 与另一线段在平面上的交点（Z取本线段起点），不相交返回null
        /// </summary>
        public XYZ IntersectionPoint(Line line)
        {
            XYZ p = StartPoint, q = line.GetEndPoint(0);
            double rx = EndPoint.X - p.X, ry = EndPoint.Y - p.Y;
            double sx = line.GetEndPoint(1).X - q.X, sy = line.GetEndPoint(1).Y - q.Y;
            double cross = rx * sy - ry * sx;
            // Parallel or collinear segments give null, including overlapping ones.
            if (System.Math.Abs(cross) < 1e-12)
            {
                return null;
            }
            // t and u are positions along each segment. For example, (0,0)-(2,0) against
            // (1,-1)-(1,1) gives t = u = 0.5 and the point (1,0).
            double t = ((q.X - p.X) * sy - (q.Y - p.Y) * sx) / cross;
            double u = ((q.X - p.X) * ry - (q.Y - p.Y) * rx) / cross;
            if (t < 0 || t > 1 || u < 0 || u > 1)
            {
                return null;
            }
            return new XYZ(p.X + t * rx, p.Y + t * ry, p.Z);
        }
    }
}

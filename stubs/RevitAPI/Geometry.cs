// Stand-in for the CAD host's API (Autodesk.Revit.DB geometry): only the members the plug-in calls.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public XYZ Add(XYZ o) => new XYZ(X + o.X, Y + o.Y, Z + o.Z);
        public XYZ Subtract(XYZ o) => new XYZ(X - o.X, Y - o.Y, Z - o.Z);
        public XYZ Multiply(double d) => new XYZ(X * d, Y * d, Z * d);
        public XYZ Divide(double d) => new XYZ(X / d, Y / d, Z / d);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public XYZ Normalize() { double l = GetLength(); return l == 0 ? this : Divide(l); }
        public double DistanceTo(XYZ o) => Subtract(o).GetLength();
        public bool IsAlmostEqualTo(XYZ o) => DistanceTo(o) < 1e-9;
        public bool IsAlmostEqualTo(XYZ o, double tolerance) => DistanceTo(o) < tolerance;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double d) => a.Multiply(d);
        public static XYZ operator *(double d, XYZ a) => a.Multiply(d);
        public static XYZ operator /(XYZ a, double d) => a.Divide(d);
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public partial class Transform
    {
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;
        /// <summary>
        /// The axis argument is ignored: the host rotates about the given axis through the origin,
        /// but this stub always rotates about Z.
        /// </summary>
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            // rotation about the Z axis through the origin (the only axis the code rotates about)
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Transform { BasisX = new XYZ(c, s, 0), BasisY = new XYZ(-s, c, 0) };
        }
        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
        public Transform Inverse
        {
            get
            {
                // orthonormal bases: the inverse rotation is the transpose
                var t = new Transform
                {
                    BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X),
                    BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y),
                    BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z)
                };
                t.Origin = -t.OfVector(Origin);
                return t;
            }
        }
    }

    public abstract partial class GeometryObject { }

    public abstract partial class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract double Length { get; }
        public abstract Curve CreateTransformed(Transform transform);
        public abstract XYZ Evaluate(double parameter, bool normalized);
    }

    public partial class Line : Curve
    {
        readonly XYZ p0, p1;
        Line(XYZ a, XYZ b) { p0 = a; p1 = b; }
        public static Line CreateBound(XYZ a, XYZ b)
        {
            // The cutoff is 1e-9 feet here; the host already rejects lines shorter than its
            // short-curve tolerance, which is far larger, so short lines the host refuses are
            // built here.
            if (a.DistanceTo(b) < 1e-9) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Curve length is too small.");
            return new Line(a, b);
        }
        /// <summary>
        /// Gives a bound line of length equal to the direction's length, ending at origin +
        /// direction; in the host an unbound line has no end points, so asking for one fails there.
        /// </summary>
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction);
        public XYZ Origin => p0;
        public override XYZ GetEndPoint(int index) => index == 0 ? p0 : p1;
        public override double Length => p0.DistanceTo(p1);
        public override Curve CreateTransformed(Transform t) => new Line(t.OfPoint(p0), t.OfPoint(p1));
        public override XYZ Evaluate(double p, bool normalized) => p0 + (p1 - p0) * (normalized ? p : p / Length);
    }

    public partial class Arc : Curve
    {
        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        XYZ start, end, mid;
        Arc() { }
        /// <summary>Arc through two end points and a point on the arc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            // Finds the circle through the three points in the XY plane only, and puts the centre
            // at end0's height; the host fits the arc in whatever plane the three points span.
            double ax = end0.X, ay = end0.Y, bx = end1.X, by = end1.Y, cx = pointOnArc.X, cy = pointOnArc.Y;
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (Math.Abs(d) < 1e-12) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("The points are collinear.");
            double ux = ((ax * ax + ay * ay) * (by - cy) + (bx * bx + by * by) * (cy - ay) + (cx * cx + cy * cy) * (ay - by)) / d;
            double uy = ((ax * ax + ay * ay) * (cx - bx) + (bx * bx + by * by) * (ax - cx) + (cx * cx + cy * cy) * (bx - ax)) / d;
            var c = new XYZ(ux, uy, end0.Z);
            return new Arc { Center = c, Radius = c.DistanceTo(end0), start = end0, end = end1, mid = pointOnArc };
        }
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        double Sweep()
        {
            double a0 = Math.Atan2(start.Y - Center.Y, start.X - Center.X), a1 = Math.Atan2(end.Y - Center.Y, end.X - Center.X);
            double am = Math.Atan2(mid.Y - Center.Y, mid.X - Center.X);
            double norm(double a) { while (a < 0) a += 2 * Math.PI; while (a >= 2 * Math.PI) a -= 2 * Math.PI; return a; }
            double s = norm(a1 - a0);
            return norm(am - a0) <= s ? s : s - 2 * Math.PI;
        }
        public override double Length => Math.Abs(Sweep()) * Radius;
        public override Curve CreateTransformed(Transform t) => Create(t.OfPoint(start), t.OfPoint(end), t.OfPoint(mid));
        public override XYZ Evaluate(double p, bool normalized)
        {
            double a0 = Math.Atan2(start.Y - Center.Y, start.X - Center.X);
            double a = a0 + Sweep() * (normalized ? p : p / Length);
            return new XYZ(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a), start.Z);
        }
    }

    public partial class Plane
    {
        public XYZ Normal { get; private set; }
        public XYZ Origin { get; private set; }
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane { Normal = normal.Normalize(), Origin = origin };
    }

    public partial class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
    }

    public partial class Outline
    {
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
        public Outline(XYZ min, XYZ max) { MinimumPoint = min; MaximumPoint = max; }
        public bool Intersects(Outline o, double tolerance) =>
            MinimumPoint.X <= o.MaximumPoint.X + tolerance && o.MinimumPoint.X <= MaximumPoint.X + tolerance &&
            MinimumPoint.Y <= o.MaximumPoint.Y + tolerance && o.MinimumPoint.Y <= MaximumPoint.Y + tolerance &&
            MinimumPoint.Z <= o.MaximumPoint.Z + tolerance && o.MinimumPoint.Z <= MaximumPoint.Z + tolerance;
    }

    public abstract partial class Location { }

    public partial class LocationPoint : Location
    {
        public XYZ Point { get; set; }
        public double Rotation { get; set; }
    }

    public partial class LocationCurve : Location
    {
        public Curve Curve { get; set; }
    }
}

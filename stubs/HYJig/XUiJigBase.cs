// Stand-in for the maker's jig (the preview that follows the cursor in the host's view window): the host stand-in
// has no view window and no renderer, so nothing is drawn; the pick itself is the host's PickPoint.
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Point = System.Drawing.Point;

namespace HYJig
{
    public enum EResetPoint
    {
        Center
    }

    /// <summary>
    /// 拾取点时跟随光标的预览图形的基类。宿主没有视图窗口,客户坐标按1像素=1英尺(Y向下)换算。
    /// </summary>
    public class XUiJigBase : IDisposable
    {
        protected Point m_ptCur;

        public UIDocument UiDoc { get; }

        public Pen JigPen { get; } = new Pen(System.Drawing.Color.Red);

        public XUiJigBase(UIDocument uiDoc)
        {
            UiDoc = uiDoc;
        }

        public virtual void Draw(PaintEventArgs paintEventArgs)
        {
        }

        public XYZ Client2Revit(Point pt)
        {
            return new XYZ(pt.X, -pt.Y, 0);
        }

        public Point Revit2Client(XYZ pt)
        {
            return new Point((int)Math.Round(pt.X), (int)Math.Round(-pt.Y));
        }

        public void Dispose()
        {
            JigPen.Dispose();
        }
    }

    public class XGraphics
    {
        public Graphics Graphics { get; }
        public Pen Pen { get; }

        public XGraphics(Graphics graphics, Pen pen)
        {
            Graphics = graphics;
            Pen = pen;
        }
    }

    public class XLine2D
    {
        private readonly Point _start;
        private readonly Point _end;

        public XLine2D(Point start, Point end)
        {
            _start = start;
            _end = end;
        }

        public void Draw(XGraphics g)
        {
            g.Graphics.DrawLine(g.Pen, _start, _end);
        }
    }
}

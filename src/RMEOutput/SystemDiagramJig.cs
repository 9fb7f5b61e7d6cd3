using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using HYJig;
using KGh1BaPHExljaKZDpNQ;

namespace RMEOutput;

/// <summary>
/// Draws a rectangle following the cursor while the user picks the diagram's start point.
/// </summary>
public class SystemDiagramJig : XUiJigBase
{
	private EResetPoint m_resetPoint;

	private XYZ m_transformVector;

	private XYZ m_startPoint;

	private double m_heightDown;

	private double m_heightUp;

	private double m_width;

	public EResetPoint ResetPoint
	{
		get
		{
			return m_resetPoint;
		}
		set
		{
			m_resetPoint = value;
		}
	}

	public XYZ TransformVector => m_transformVector;

	public SystemDiagramJig(UIDocument uiDoc, double heightDown, double heightUp, double width)
		: base(uiDoc)
	{
		ResetPoint = EResetPoint.Center;
		// Sizes are scaled from a 1:100 baseline, so at view scale 50 every size is halved.
		double num = base.UiDoc.ActiveView.Scale / 100.0;
		m_heightDown = heightDown * num;
		m_heightUp = heightUp * num;
		m_width = width * num;
	}

	public XYZ PickStartPoint(string strPrompt)
	{
		try
		{
			m_startPoint = base.UiDoc.Selection.PickPoint(strPrompt);
			// The start point is moved up by the scaled lower height, so the rectangle's top edge
			// sits at that height above the pick.
			double num = UnitConvert.CovertToAPI(m_heightDown, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
			m_transformVector = m_startPoint.Add(num * XYZ.BasisY);
		}
		catch
		{
			m_startPoint = null;
		}
		return m_startPoint;
	}

	public override void Draw(PaintEventArgs paintEventArgs)
	{
		base.Draw(paintEventArgs);
		XGraphics xGraphics = new XGraphics(paintEventArgs.Graphics, base.JigPen);
		double num = UnitConvert.CovertToAPI(m_width, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
		double num2 = UnitConvert.CovertToAPI(m_heightDown + m_heightUp, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
		XYZ xYZ = Client2Revit(m_ptCur);
		// Z is dropped so the rectangle stays in the view plane.
		XYZ xYZ2 = new XYZ(xYZ.X, xYZ.Y, 0.0);
		// Corners run from the cursor right by the width and down by the total height; the cursor
		// is the top-left corner.
		XYZ xYZ3 = xYZ2.Add(num * XYZ.BasisX);
		XYZ xYZ4 = xYZ3.Subtract(num2 * XYZ.BasisY);
		XYZ xYZ5 = xYZ2.Subtract(num2 * XYZ.BasisY);
		new XLine2D(Revit2Client(xYZ2), Revit2Client(xYZ3)).Draw(xGraphics);
		new XLine2D(Revit2Client(xYZ4), Revit2Client(xYZ3)).Draw(xGraphics);
		new XLine2D(Revit2Client(xYZ2), Revit2Client(xYZ5)).Draw(xGraphics);
		new XLine2D(Revit2Client(xYZ4), Revit2Client(xYZ5)).Draw(xGraphics);
	}
}

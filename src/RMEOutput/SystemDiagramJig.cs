/*
 * Shows a fixed-size rectangle that follows the cursor in the active view. The constructor scales
 * the given sizes by the view scale. PickStartPoint records the picked point and derives
 * TransformVector from it. Draw repaints the outline at the cursor on each redraw.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using HYJig;
using KGh1BaPHExljaKZDpNQ;

namespace RMEOutput;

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
		// Dividing by 100.0 keeps the integer view scale from truncating. Scale 50 gives 0.5, so a
		// heightDown of 20 becomes 10.
		double scale = base.UiDoc.ActiveView.Scale / 100.0;
		m_heightDown = heightDown * scale;
		m_heightUp = heightUp * scale;
		m_width = width * scale;
	}

	public XYZ PickStartPoint(string strPrompt)
	{
		try
		{
			m_startPoint = base.UiDoc.Selection.PickPoint(strPrompt);
			double offset = UnitConvert.CovertToAPI(m_heightDown, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
			// TransformVector is the picked point shifted along positive Y by the converted
			// heightDown.
			m_transformVector = m_startPoint.Add(offset * XYZ.BasisY);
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
		double width = UnitConvert.CovertToAPI(m_width, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
		double height = UnitConvert.CovertToAPI(m_heightDown + m_heightUp, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4084));
		XYZ cursor = Client2Revit(m_ptCur);
		// The cursor is flattened to Z = 0 and used as the top-left corner. The box spans width to
		// the right and heightDown plus heightUp downward.
		XYZ topLeft = new XYZ(cursor.X, cursor.Y, 0.0);
		XYZ topRight = topLeft.Add(width * XYZ.BasisX);
		XYZ bottomRight = topRight.Subtract(height * XYZ.BasisY);
		XYZ bottomLeft = topLeft.Subtract(height * XYZ.BasisY);
		new XLine2D(Revit2Client(topLeft), Revit2Client(topRight)).Draw(xGraphics);
		new XLine2D(Revit2Client(bottomRight), Revit2Client(topRight)).Draw(xGraphics);
		new XLine2D(Revit2Client(topLeft), Revit2Client(bottomLeft)).Draw(xGraphics);
		new XLine2D(Revit2Client(bottomRight), Revit2Client(bottomLeft)).Draw(xGraphics);
	}
}

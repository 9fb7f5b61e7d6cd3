/*
 * Records a sanitary fixture name, a style name and a count, and maps the style name to a family
 * name through a fixed table of string comparisons.
 */
using KGh1BaPHExljaKZDpNQ;

namespace RMEOutput;

public class TerminalStyle
{
	private string m_sanitaryName;

	private string m_styleName;

	private int m_count;

	public string SanitaryName
	{
		get
		{
			return m_sanitaryName;
		}
		set
		{
			m_sanitaryName = value;
		}
	}

	public string StyleName
	{
		get
		{
			return m_styleName;
		}
		set
		{
			m_styleName = value;
		}
	}

	public string FamilyName
	{
		get
		{
			// Each test is an exact, case-sensitive string match, checked in order, and the first
			// hit wins. A null or unlisted style name falls through to an empty string, so empty
			// means no matching family.
			string styleName = m_styleName;
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5934))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6084);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5952))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6120);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5970))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6156);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5986))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6190);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6002))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6218);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6016))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6244);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6028))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6268);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6042))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6294);
			}
			// This style maps to the same family string as the first branch, so two style names
			// share one family.
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6054))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6084);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6062))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6318);
			}
			if (styleName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6074))
			{
				return Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6340);
			}
			return string.Empty;
		}
	}

	public int Count
	{
		get
		{
			return m_count;
		}
		set
		{
			m_count = value;
		}
	}

	public TerminalStyle()
	{
	}

	/// <summary>
	/// Count is stored as given, with no check for zero or negative values.
	/// </summary>
	public TerminalStyle(string sanitaryName, string styleName, int count)
	{
		m_sanitaryName = sanitaryName;
		m_styleName = styleName;
		m_count = count;
	}
}

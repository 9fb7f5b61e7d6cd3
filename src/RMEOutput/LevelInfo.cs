/*
 * Wraps a Revit level to give a display name carrying its elevation in metres, plus its raw
 * elevation. LevelElevation is a separately stored value, not derived from the level.
 */
using System;
using Autodesk.Revit.DB;
using KGh1BaPHExljaKZDpNQ;

namespace RMEOutput;

public class LevelInfo
{
	private Level m_level;

	private double m_levelElevation;

	public Level Level
	{
		get
		{
			return m_level;
		}
		set
		{
			m_level = value;
		}
	}

	public string LevelName
	{
		get
		{
			if (m_level != null)
			{
				string name = m_level.Name;
				// Revit stores elevation in feet; multiplying by 304.8 gives millimetres, and
				// dividing by 1000 gives metres, rounded to three places. Example: 10 ft gives
				// 3048 mm, which becomes 3.048.
				double elevation = Math.Round(m_level.Elevation * 304.8 / 1000.0, 3, MidpointRounding.AwayFromZero);
				string prefix = "";
				// A negative elevation gets no prefix.
				if (elevation == 0.0)
				{
					prefix = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5896);
				}
				else if (elevation > 0.0)
				{
					prefix = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5902);
				}
				return name + Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5908) + prefix + elevation.ToString(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5914)) + Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5928);
			}
			return string.Empty;
		}
	}

	public double LevelElevationDefault
	{
		get
		{
			if (m_level != null)
			{
				return m_level.Elevation;
			}
			// double.MinValue marks a missing level, so it cannot be mistaken for a real elevation
			// of zero.
			return double.MinValue;
		}
	}

	public double LevelElevation
	{
		get
		{
			return m_levelElevation;
		}
		set
		{
			m_levelElevation = value;
		}
	}

	public LevelInfo()
	{
	}

	public LevelInfo(Level level)
	{
		m_level = level;
	}
}

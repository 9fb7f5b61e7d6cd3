/*
 * Groups the text notes and curve lines of one elevation into two lists. Neither list is created
 * here, so both stay null until assigned.
 */
using System.Collections.Generic;

namespace RMEOutput;

public class ElevationData
{
	private List<TextNoteData> m_elevationText;

	private List<CurveData> m_elevationLines;

	public List<TextNoteData> ElevationText
	{
		get
		{
			return m_elevationText;
		}
		set
		{
			m_elevationText = value;
		}
	}

	public List<CurveData> ElevationLines
	{
		get
		{
			return m_elevationLines;
		}
		set
		{
			m_elevationLines = value;
		}
	}
}

/*
 * Holds the placement data for one legend symbol: insertion point, angle, legend and symbol names,
 * identifier, and flags for electric use and mirroring. The constructors fill only the point,
 * angle, name, ID and two flags. Level name, family folder, loop number and mirror state keep
 * their defaults (null, 0, false) until set.
 */
using Autodesk.Revit.DB;

namespace RMEOutput;

public class LegendData
{
	private double m_angle;

	private bool m_beElectric;

	private string m_familyFolder;

	/// <summary>
	/// CanMirror defaults to true through the constructors, while Mirror starts false; the two are
	/// stored independently.
	/// </summary>
	private bool m_canMirror;

	private string m_id;

	private XYZ m_layPoint;

	private string m_legendName;

	private string m_levelName;

	private int m_loopNum;

	private bool m_mirror;

	private string m_symbolName;

	public double Angle
	{
		get
		{
			return m_angle;
		}
		set
		{
			m_angle = value;
		}
	}

	public bool BeElectric
	{
		get
		{
			return m_beElectric;
		}
		set
		{
			m_beElectric = value;
		}
	}

	public string FamilyFolder
	{
		get
		{
			return m_familyFolder;
		}
		set
		{
			m_familyFolder = value;
		}
	}

	public bool CanMirror
	{
		get
		{
			return m_canMirror;
		}
		set
		{
			m_canMirror = value;
		}
	}

	public string ID
	{
		get
		{
			return m_id;
		}
		set
		{
			m_id = value;
		}
	}

	public XYZ LayPoint
	{
		get
		{
			return m_layPoint;
		}
		set
		{
			m_layPoint = value;
		}
	}

	public string LegendName
	{
		get
		{
			return m_legendName;
		}
		set
		{
			m_legendName = value;
		}
	}

	public string LevelName
	{
		get
		{
			return m_levelName;
		}
		set
		{
			m_levelName = value;
		}
	}

	public int LoopNum
	{
		get
		{
			return m_loopNum;
		}
		set
		{
			m_loopNum = value;
		}
	}

	public bool Mirror
	{
		get
		{
			return m_mirror;
		}
		set
		{
			m_mirror = value;
		}
	}

	public string SymbolName
	{
		get
		{
			return m_symbolName;
		}
		set
		{
			m_symbolName = value;
		}
	}

	/// <summary>
	/// Leaves SymbolName null, unlike the overload below, which also takes a symbol name.
	/// </summary>
	public LegendData(XYZ point, string id, double angle, string name, bool beElectric = false, bool canMirror = true)
	{
		LayPoint = point;
		Angle = angle;
		LegendName = name;
		ID = id;
		BeElectric = beElectric;
		CanMirror = canMirror;
	}

	/// <summary>
	/// With both optional flags omitted, the legend is non-electric and may be mirrored.
	/// </summary>
	public LegendData(XYZ point, string id, double angle, string name, string symbol, bool beElectric = false, bool canMirror = true)
	{
		LayPoint = point;
		Angle = angle;
		LegendName = name;
		SymbolName = symbol;
		ID = id;
		BeElectric = beElectric;
		CanMirror = canMirror;
	}
}

/*
 * Pairs a piping system name with its abbreviation. The parameterless constructor leaves both null
 * for later assignment through the properties.
 */
namespace RMEOutput;

public class PipingInfo
{
	private string m_pipingName;

	private string m_abbreviation;

	public string PipingName
	{
		get
		{
			return m_pipingName;
		}
		set
		{
			m_pipingName = value;
		}
	}

	public string Abbreviation
	{
		get
		{
			return m_abbreviation;
		}
		set
		{
			m_abbreviation = value;
		}
	}

	public PipingInfo()
	{
	}

	public PipingInfo(string pipingName, string abbrviation)
	{
		m_pipingName = pipingName;
		m_abbreviation = abbrviation;
	}
}

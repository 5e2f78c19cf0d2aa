using System;
using System.Collections.Generic;

/// <summary>
/// Charges of a feature that come back with time: a spent charge returns one period after it was spent.
/// The return times are kept in the save, so they hold across runs.
/// </summary>
public class PeriodicFeatureTimerCharges
{
	private EPeriodicTimers m_Type;
	private int m_MaxCharges;
	private TimeSpan m_Period;

	public PeriodicFeatureTimerCharges(EPeriodicTimers type, int max_charges, TimeSpan period)
	{
		m_Type = type;
		m_MaxCharges = max_charges;
		m_Period = period;
	}

	public int GetNumCharges()
	{
		return m_MaxCharges - GetReturnTimes().Count;
	}

	public void SubtractCharge()
	{
		List<DateTime> returns = GetReturnTimes();
		if (returns.Count >= m_MaxCharges)
		{
			return;
		}
		returns.Add(DateTime.UtcNow + m_Period);
		GameSaveManager.GetPointer().SetStringNoProf(m_Type.ToString(), string.Join(",", returns.ConvertAll(t => t.Ticks.ToString())));
	}

	/// <summary>
	/// When the spent charges come back, those that have not come back yet.
	/// </summary>
	List<DateTime> GetReturnTimes()
	{
		List<DateTime> returns = new List<DateTime>();
		foreach (string ticks in GameSaveManager.GetPointer().GetStringNoProf(m_Type.ToString(), string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			DateTime back = new DateTime(long.Parse(ticks), DateTimeKind.Utc);
			if (back > DateTime.UtcNow)
			{
				returns.Add(back);
			}
		}
		return returns;
	}
}

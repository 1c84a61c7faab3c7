using System;

namespace ThreatModeling
{
	/// <summary>
	/// Per-row choices of a combo-box column; they take the place of the column attribute's
	/// static ComboValues.
	/// </summary>
	public interface IDataGridComboBoxValues
	{
		object[] ComboBoxValues { get; }
	}
}

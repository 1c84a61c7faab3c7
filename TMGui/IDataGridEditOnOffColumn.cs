namespace TMGui
{
	/// <summary>
	/// Implemented by items whose editable state can be switched on and off.
	/// </summary>
	public interface IDataGridEditOnOffColumn
	{
		/// <summary>
		/// The interface only carries the flag. Honouring it is left to whoever reads it.
		/// </summary>
		bool Editable
		{
			get;
			set;
		}
	}
}//END NAMESPACE TMGui

using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using ThreatModeling;



namespace TMGui
{
	public enum ListAction
	{
		Delete,
		Insert,
		Edit
	};


	//
	// OnlineMode event and event handler
	//
	public class OnlineModeArgs : EventArgs 
	{
		/// <summary>
		/// This holds the mode being switched to, not the previous one.
		/// </summary>
		public bool NewMode=false;

		public OnlineModeArgs(bool NewMode)
		{
			this.NewMode = NewMode;
		}//END function OnlineModeArgs constructor's definition

	}//END CLASS DEFINITION OnlineModeArgs

	/// <summary>
	/// OnlineModeChangeHandler
	/// </summary>
	public delegate void OnlineModeChangeHandler(object sender, OnlineModeArgs e);



	// Font type event and event handler
	// Font event arguments
	public class FontEventArgs : EventArgs 
	{
		/// <summary>
		/// This is null when the Font property was set to null.
		/// </summary>
		public Font NewFont=null;

		public FontEventArgs(Font f)
		{
			NewFont = f;
		}//END function FontEventArgs constructor's definition

	}//END CLASS DEFINITION FontEventArgs


	/// <summary>
	/// FontEventHandler
	/// </summary>
	public delegate void FontEventHandler(object sender, FontEventArgs e);







}//END NAMESPACE DEFINITION TMGui

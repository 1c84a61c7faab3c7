/*
 * Keeps user settings under a subkey of the current user's registry hive in two forms: loose named
 * values mirrored in a hashtable, and a KnownConfig object stored as one XML-serialized binary
 * value named ObjectsConfig. LoadFromRegistry clears the hashtable, copies every value under the
 * key into it, then replaces ObjectsConfig from the stored XML if present; SaveToRegistry writes
 * both back in the same order. Callers read and change settings through GetValue, SetValue or
 * ObjectsConfig between a load and a save. KnownConfig carries fonts, hashtables, colors and image
 * formats through companion properties that XmlSerializer can write.
 */
namespace TMGui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using Microsoft.Win32;
	using System.Xml.Serialization;
	using System.IO;
	using System.Drawing.Imaging;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;


	[XmlInclude(typeof(System.Guid))]
	[XmlInclude(typeof(System.Drawing.Size))]
	[XmlInclude(typeof(System.Drawing.Point))]
	public class TMRegistryConfig
	{
		protected TMRegistryConfig()
		{
		}

		/// <summary>
		/// The path is relative to HKEY_CURRENT_USER; both load and save open it there.
		/// </summary>
		public TMRegistryConfig(string RegPath)
		{
			this._RegPath = String.Copy(RegPath);
		}


		//***************************
		// Known config
		//***************************

		public KnownConfig ObjectsConfig = new KnownConfig();


		//***************************
		// Private members
		//***************************
		private string _RegPath=null;
		/// <summary>
		/// Raw registry values keyed by value name; keys are always strings because SetValue takes
		/// a string name.
		/// </summary>
		Hashtable _Config = new Hashtable();


		//***************************
		// Publically Callable 
		//	Utility methods
		//***************************
		public bool Contains(string Name )
		{
			return _Config.ContainsKey(Name );
		}//END Contains function definition

		/// <summary>
		/// A missing name and a name stored with a null value both give null; Contains tells them
		/// apart.
		/// </summary>
		public object GetValue(string Name )
		{
			if (_Config.ContainsKey( Name )  )
				return _Config[ Name ] as object; 
			else
				return null;
		}//END GetValue function definition


		public void SetValue(string Name, Object o)
		{
			// Hashtable.Add throws on an existing key, so the old entry is removed first, giving
			// insert-or-replace; a null name throws from ContainsKey.
			if (_Config.ContainsKey(Name) )
				_Config.Remove(Name );

			_Config.Add(Name, o );
		}//END SetValue function definition



		/// <summary>
		/// The hashtable is rebuilt from the registry, so SetValue changes not yet saved are lost.
		/// </summary>
		public bool LoadFromRegistry()
		{
			// initialize the config thing
			_Config = new Hashtable();

			// open the registry key holding the settings
			RegistryKey myKey = Registry.CurrentUser.OpenSubKey( _RegPath );

			// A missing subkey is created, so the reads below see an empty key instead of null.
			if (myKey == null)
				myKey = Registry.CurrentUser.CreateSubKey( _RegPath );
			
			// iterate through all the value names
			string [] regValues = myKey.GetValueNames();
			foreach (string regValue in regValues)
			{
				// The ObjectsConfig value is copied here too as raw bytes; SaveToRegistry later
				// overwrites it with fresh XML.
				SetValue(regValue, myKey.GetValue(regValue) );
			}

			//
			// now get the known types
			//
			XmlSerializer xmlSer = new XmlSerializer( typeof(KnownConfig));
			// The cast expects a binary value; when none exists GetValue returns null and the
			// current ObjectsConfig is kept unchanged.
			byte[] bytes = (byte[] ) myKey.GetValue("ObjectsConfig");
			if (bytes != null)
			{
				using (MemoryStream mStream = new MemoryStream(bytes))
				{
					ObjectsConfig = xmlSer.Deserialize (mStream) as KnownConfig;
				}
			}
			

			myKey.Close();

			//
			// the first time we run, I'll add this default thing to the
			// StencilList, then set the RunOnce member
			// 
			if (! ObjectsConfig.RunOnce)
			{
				// Only a load whose stored settings have RunOnce false, such as the first run,
				// appends the stencil name; RunOnce is set at once so loads of the saved settings
				// skip this.
				ObjectsConfig.DefaultStencils.Add("Threat Modeling Stencil.vss");
			}

			ObjectsConfig.RunOnce = true;

			// Always true; registry or XML failures surface as exceptions rather than as false.
			return true;
		}//END LoadFromRegistry function definition


		/// <summary>
		/// Every hashtable entry is written before the KnownConfig, so the fresh ObjectsConfig
		/// bytes replace the stale copy that LoadFromRegistry put in the hashtable.
		/// </summary>
		public bool SaveToRegistry()
		{
			// open the registry key holding the settings
			RegistryKey myKey = Registry.CurrentUser.OpenSubKey( _RegPath, true );


			if (myKey == null)
				myKey = Registry.CurrentUser.CreateSubKey( _RegPath );
			
			// iterate through all the value names and update the values for each name
			ICollection keys = _Config.Keys;
			foreach ( object key in keys)
			{
				string k = key.ToString();
				// RegistryKey.SetValue picks the registry kind from the runtime type, so an int
				// stays a DWORD, a string a string and a byte array binary.
				myKey.SetValue( k, _Config[k] );
			}


			//
			// now store the known types
			//
			XmlSerializer xmlSer = new XmlSerializer( typeof(KnownConfig));
			using (MemoryStream mStream = new MemoryStream())
			{
				xmlSer.Serialize(mStream, ObjectsConfig);
				// ToArray copies only the written bytes, so the stored value carries no spare
				// buffer space.
				myKey.SetValue ("ObjectsConfig", mStream.ToArray() );
			}
			

			myKey.Flush();
			myKey.Close();
			// Always true, as in LoadFromRegistry.
			return true;
		}//END SaveToRegistry function definition





		/// <summary>
		/// Settings with fixed names, stored as XML in the ObjectsConfig registry value; members
		/// marked XmlIgnore travel through the companion properties beside them.
		/// </summary>
		public class KnownConfig
		{
			public  bool	ShowInactive;
			public  bool	AllowMitigationAtThreat;

			private Font	_Font;
			[XmlIgnore] 
			public Font Font
			{
				get {return _Font;}
				set 
				{
					// Every assignment, including one from SerializedFont, notifies FontChanged
					// listeners with the new font.
					_Font = value;
					OnFontChanged(new FontEventArgs(Font));
				}
			}

			// this is a wrapper for the serialization routines
			public byte[] SerializedFont
			{
				get 
				{
					// Font is XmlIgnore, so it travels as BinaryFormatter bytes here; null when no
					// font is set, in which case the XML element is left out.
					if (Font != null )
					{
						BinaryFormatter  serializer	= new BinaryFormatter();
						MemoryStream  serializedOutput = new MemoryStream();
						serializer.Serialize(serializedOutput, Font);
						return serializedOutput.GetBuffer();
					}

					return null;
				}
				set
				{
					// A null value makes the MemoryStream constructor throw; when the getter gave
					// null no element was written, so loading does not reach here.
					BinaryFormatter  serializer	= new BinaryFormatter();
					MemoryStream  serializedOutput = new MemoryStream(value);
					Font = (Font) serializer.Deserialize(serializedOutput);
					OnFontChanged(new FontEventArgs(Font));
				}
			}

			public event FontEventHandler FontChanged;

			private void OnFontChanged(FontEventArgs e)
			{
				// The null check makes raising with no subscribers a no-op instead of a
				// NullReferenceException.
				if (FontChanged != null)
					FontChanged(this, e); 
			}


			public bool		AutoSave;
			public int		AutoSaveSeconds;
			public bool		AutoSaveToWorkingDirectory;
			public bool		AutoSaveToMyDocuments;
			/// <summary>
			/// Not serialized itself; the AutoSaveFilename setter fills it on deserialization, so
			/// it holds the name computed by the run that saved the settings.
			/// </summary>
			[XmlIgnore] 
			public string	AutoSaveFilenameFromLastRun;
			public string	AutoSaveFilename
			{
				// Built fresh on each read from AutoSaveToWorkingDirectory and the current process
				// id; AutoSaveToMyDocuments is not consulted. Example: flag off, process id 4242
				// gives the My Documents folder plus AutoSaveThreatModel-4242.tmd.
				get 
				{ 
					string autosaveFolder = "";

					if (AutoSaveToWorkingDirectory)
					{
						// get current directory
						autosaveFolder = Directory.GetCurrentDirectory() + @"\"; 
					}
					else
					{
						//
						// by default, it should go to my documents
						//
						autosaveFolder = 
							Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\"; 
					}
					
					// on with the file
					string autosaveFile = "AutoSaveThreatModel-" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + ".tmd"; 
					
					return autosaveFolder + autosaveFile;
				}
				set 
				{ 
					// Assigned values never change what the getter returns.
					AutoSaveFilenameFromLastRun = value;
				}
			}


			// a few DB related settings
			public  string	DatabaseServer = "localhost";
			public	string	DatabaseName = "TM";
			private bool	_AllowTmToChangeDb;
			public  bool AllowTmToChangeDb
			{
				get {return _AllowTmToChangeDb;}
				set {_AllowTmToChangeDb = value;}
			}

			// default Template functions
			public bool		EnableDefaultTemplate;
			public string	DefaultTemplate = "";

			// default settings for the dread tol
			public bool		EnableDAatThreats;
			public bool		RestrictDreadToLeafConditions;

			// default settings for the XSLT
			public string	DefaultXslt = "DefaultReport.xslt";	// shipped next to the exe (Reports\DefaultReport.xslt)

			// recently opened documents
			private ArrayList _RecentDocuments = new ArrayList();
			/// <summary>
			/// Returns the live list, so changes made by callers are kept and serialized.
			/// </summary>
			public  IList RecentDocuments
			{
				get {return _RecentDocuments;}
			}
			/// <summary>
			/// Keeps at most five names, newest last, matched case-sensitively. Example: with
			/// a,b,c,d,e, adding f removes a (count 5 &gt; 4) giving b,c,d,e,f; adding c then
			/// removes c first (count 4), so nothing is dropped and c moves to the end.
			/// </summary>
			public void AddRecentDocument( string filename )
			{
				if (_RecentDocuments.Contains(filename) )
					_RecentDocuments.Remove(filename );

				if (_RecentDocuments.Count > 4)
					_RecentDocuments.RemoveAt(0);

				if (!_RecentDocuments.Contains( filename ))
					_RecentDocuments.Add(filename);
			}//END function


			// recently opened xslts
			private ArrayList _RecentXslt = new ArrayList();
			public  IList RecentXslt
			{
				get {return _RecentXslt;}
			}
			/// <summary>
			/// Same rules as AddRecentDocument: at most five entries, newest last, case-sensitive
			/// matching.
			/// </summary>
			public void AddRecentXslt( string filename )
			{
				if (_RecentXslt.Contains(filename) )
					_RecentXslt.Remove(filename );

				if (_RecentXslt.Count > 4)
					_RecentXslt.RemoveAt(0);

				if (!_RecentXslt.Contains( filename ))
					_RecentXslt.Add(filename);
			}//END function


			public bool UsePelnotorDrawingControl
			{
				get {return _UsePelnotorDrawingControl;}
				set {_UsePelnotorDrawingControl = value;}
			}private bool _UsePelnotorDrawingControl;

			/// <summary>
			/// Has no setter; on a first-run load LoadFromRegistry appends the default stencil
			/// name.
			/// </summary>
			private ArrayList _DefaultStencils = new ArrayList();
			public  IList DefaultStencils
			{
				get {return _DefaultStencils;}
			}

			public bool UsePelnotorViewerControl
			{
				get {return _UsePelnotorViewerControl;}
				set {_UsePelnotorViewerControl = value;}
			}private bool _UsePelnotorViewerControl;

			public bool SaveAsPelnotor2002
			{
				get {return _SaveAsPelnotor2002;}
				set {_SaveAsPelnotor2002 = value;}
			}private bool _SaveAsPelnotor2002;

			public bool DefaultToPelnotor
			{
				get {return _DefaultToPelnotor;}
				set {_DefaultToPelnotor = value;}
			}private bool _DefaultToPelnotor;
			public bool FoundPelnotor
			{
				get {return _FoundPelnotor;}
				set {_FoundPelnotor = value;}
			}private bool _FoundPelnotor;

			/// <summary>
			/// False in fresh settings; LoadFromRegistry sets it true after the first-run defaults
			/// are added.
			/// </summary>
			public bool RunOnce
			{
				get {return _RunOnce;}
				set {_RunOnce = value;}
			}private bool _RunOnce;

			public Size Size
			{
				get {return _Size;}
				set {_Size = value;}
			}private Size _Size;
			public Point Location
			{
				get {return _Location;}
				set {_Location = value;}
			}private Point _Location;
			public FormWindowState WindowState
			{
				get {return _WindowState;}
				set {_WindowState = value;}
			}private FormWindowState _WindowState;


			// settings for the export to db options
			public bool AddMissingUsers
			{
				get {return _AddMissingUsers;}
				set {_AddMissingUsers = value;}
			}private bool _AddMissingUsers;

			public bool ChangeAdminAttribute
			{
				get {return _ChangeAdminAttribute;}
				set {_ChangeAdminAttribute = value;}
			}private bool _ChangeAdminAttribute;

			public bool AddProducts
			{
				get {return _AddProducts;}
				set {_AddProducts = value;}
			}private bool _AddProducts;

			public bool UpdateExistingNodes
			{
				get {return _UpdateExistingNodes;}
				set {_UpdateExistingNodes = value;}
			}private bool _UpdateExistingNodes;

			public bool RetrieveNew
			{
				get {return _RetrieveNew;}
				set {_RetrieveNew = value;}
			}private bool _RetrieveNew;

			public bool OnlineMode
			{
				get {return _OnlineMode;}
				set {_OnlineMode = value;}
			}private bool _OnlineMode;


			// Threat Tree Options
			public  bool	TtShowDreadInNodes
			{
				get {return _TtShowDreadInNodes;}
				set {_TtShowDreadInNodes = value;}
			}private bool _TtShowDreadInNodes;
			public  bool	TtShowNumericLabelInNodes
			{
				get {return _TtShowNumericLabelInNodes;}
				set {_TtShowNumericLabelInNodes = value;}
			}private bool _TtShowNumericLabelInNodes;
			public  bool	TtLabelMitigated
			{
				get {return _TtLabelMitigated;}
				set {_TtLabelMitigated = value;}
			}private bool _TtLabelMitigated;

			/// <summary>
			/// Color is XmlIgnore; the Int property below stores it as ARGB.
			/// </summary>
			[XmlIgnore] 
			public  Color	TtThreatNodeColor
			{
				get {return _TtThreatNodeColor;}
				set {_TtThreatNodeColor = value;}
			}private Color _TtThreatNodeColor ;
			/// <summary>
			/// ToArgb round trip: Color.Red stores -65536 (0xFFFF0000) and reads back as an unnamed
			/// color with equal ARGB; an unset Color.Empty stores 0 and reads back as transparent
			/// black, not Empty.
			/// </summary>
			public  int	TtThreatNodeColorInt
			{
				get {return _TtThreatNodeColor.ToArgb();}
				set {_TtThreatNodeColor = Color.FromArgb(value);}
			}
			[XmlIgnore] 
			public  Color	TtMitigatedNodeColor
			{
				get {return _TtMitigatedNodeColor;}
				set {_TtMitigatedNodeColor = value;}
			}private Color _TtMitigatedNodeColor;
			/// <summary>
			/// Same ARGB round trip as TtThreatNodeColorInt.
			/// </summary>
			public  int	TtMitigatedNodeColorInt
			{
				get {return _TtMitigatedNodeColor.ToArgb();}
				set {_TtMitigatedNodeColor = Color.FromArgb(value);}
			}
			[XmlIgnore] 
			public  Color	TtNonMitigatedNodeColor
			{
				get {return _TtNonMitigatedNodeColor;}
				set {_TtNonMitigatedNodeColor = value;}
			}private Color _TtNonMitigatedNodeColor;
			/// <summary>
			/// Same ARGB round trip as TtThreatNodeColorInt.
			/// </summary>
			public  int	TtNonMitigatedNodeColorInt
			{
				get {return _TtNonMitigatedNodeColor.ToArgb();}
				set {_TtNonMitigatedNodeColor = Color.FromArgb(value);}
			}


			[XmlIgnore] 
			public ImageFormat ReportImageFormat
			{
				get {return _ReportImageFormat;}
				set {_ReportImageFormat = value;}
			}
			/// <summary>
			/// ImageFormat is XmlIgnore; its Guid is stored and rebuilt into a new ImageFormat,
			/// which compares equal to the built-in format with that Guid. Defaults to JPEG.
			/// </summary>
			public System.Guid ReportImageFormatGuid
			{
				get {return _ReportImageFormat.Guid;}
				set {_ReportImageFormat = new ImageFormat(value);}
			}private ImageFormat _ReportImageFormat = ImageFormat.Jpeg;


			public bool EnableMaxDfdImageSize
			{
				get {return _EnableMaxDfdImageSize;}
				set {_EnableMaxDfdImageSize = value;}
			}private bool _EnableMaxDfdImageSize;
			public Size MaxDfdImageSize;



			public bool EnableMaxTtImageSize
			{
				get {return _EnableMaxTtImageSize;}
				set {_EnableMaxTtImageSize = value;}
			}private bool _EnableMaxTtImageSize;
			public Size MaxTtImageSize;



			// Treeview Column Widths
			[XmlIgnore]
			public Hashtable ColumnWidths
			{
				get {return _ColumnWidths;}
				set {_ColumnWidths = value;}
			}//END public Hashtable ColumnWidths
			/// <summary>
			/// Null until assigned or loaded.
			/// </summary>
			private Hashtable _ColumnWidths;

			/// <summary>
			/// SerializedColumnWidths is a wrapper to facilitate serialization of 
			/// the Hashtable using the binary formatter
			/// </summary>
			public byte[] SerializedColumnWidths
			{
				// XmlSerializer cannot write a Hashtable, so the table travels as BinaryFormatter
				// bytes here; null when no table exists.
				get 
				{
					if (_ColumnWidths != null)
					{
						BinaryFormatter   serializer	= new BinaryFormatter();
						MemoryStream      serializedOutput = new MemoryStream();

						serializer.Serialize(serializedOutput, _ColumnWidths);
            
						return serializedOutput.GetBuffer();
					}

					return null;
				}
				set
				{
					BinaryFormatter   serializer		= new BinaryFormatter();
					MemoryStream      serializedOutput	= new MemoryStream( value );

					// Replaces the whole table; keys and values come back as whatever types were
					// serialized.
					_ColumnWidths = (Hashtable) serializer.Deserialize(serializedOutput);
				}
			}//END public byte[] SerializedColumnWidths

		}//END CLASS DEFINITION KnownConfig

	}//END CLASS DEFINITION TMRegistryConfig
}//END NAMESPACE DEFINITION TMGui

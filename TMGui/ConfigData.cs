namespace TMGui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Xml.Serialization;
	using System.Text;
	using System.IO;
	using System.Reflection;

	using ThreatModeling;


	/// <summary>
	/// ConfigData 
	/// </summary>
	public class ConfigData
	{
		/// <summary>
		/// Fields here are reached by name through the indexer and the name/value list of
		/// TMGuiThreatModelConfig, so renaming a field changes both its key and its XML element.
		/// </summary>
		public bool ShowInactive = true;
		public bool AllowMitigationAtThreat  = true;
	}

	/// <summary>
	/// TMGuiThreatModelConfig 
	/// </summary>
	[XmlInclude(typeof(Size))]
	public class TMGuiThreatModelConfig : ThreatModeling.IThreatModelConfig 
	{
		/// <summary>
		/// This property constructs and returns a new NameValuePairArrayList
		/// </summary>
		public override IList NameValuePairs
		{
			// Each read builds a new list from the current values.
			get 
			{
				return ConstructNameValuePairList();
			}
			set
			{
				// do nothing
			}
		}

		[XmlIgnore]
		public override Object this[string key]
		{
			get
			{
				// Lookup tries a public property first, then a public field, and matches the key
				// case-sensitively. A key that names neither gives null.
				try
				{
					// see if it is a property
					PropertyInfo pi = typeof(ConfigData).GetProperty(key);
					return pi.GetValue(_ConfigData, null);
				}
				catch (Exception)
				{
					// try it as a field
					try
					{
					FieldInfo fi = typeof(ConfigData).GetField( key );
					return fi.GetValue(_ConfigData);
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			set
			{
				// An unknown key, or a value of the wrong type for the member, is ignored without
				// error.
				try
				{
					// see if it is a property
					PropertyInfo pi = typeof(ConfigData).GetProperty(key );
					pi.SetValue( _ConfigData, value, null);
				}
				catch (Exception)
				{
					// try it as a field
					try
					{
					FieldInfo fi = typeof(ConfigData).GetField( key );
					fi.SetValue(_ConfigData, value);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		[XmlIgnore]
		public ConfigData ConfigData
		{
			get {return _ConfigData;}
			set {_ConfigData = value;}
		} protected ConfigData _ConfigData = new ConfigData();

		public TMGuiThreatModelConfig()
		{
		}


		protected ArrayList ConstructNameValuePairList()
		{
			// ALL THIS WORK FOR AN INTERCEPT ON THE ADD!!!!!
			MySpecialArrayList myArray = new MySpecialArrayList();
			myArray.Config = this;
			// Interception stays off while the list is filled, so the current values are not
			// written back into the config. It is turned on just before the list is handed out.
			myArray.InterceptAdd = false;

			PropertyInfo [] props = typeof(ConfigData).GetProperties();
			foreach (PropertyInfo prop in props)
			{
				IThreatModelConfig.NameValuePair nvp = new IThreatModelConfig.NameValuePair();
				nvp.Name  = prop.Name;
				nvp.Value = prop.GetValue( _ConfigData, null );
				myArray.Add(nvp);
			}

			FieldInfo [] fields = typeof(ConfigData).GetFields();
			foreach (FieldInfo field in fields)
			{
				IThreatModelConfig.NameValuePair nvp = new IThreatModelConfig.NameValuePair();
				nvp.Name  = field.Name;
				nvp.Value = field.GetValue( _ConfigData);
				myArray.Add(nvp);
			}

			myArray.InterceptAdd = true;
			return myArray;
		}

		public string GetConfigDataAsXml()
		{

			XmlSerializer xmlSer = new XmlSerializer( typeof(ConfigData) );

			MemoryStream mStream = new MemoryStream();
			xmlSer.Serialize(mStream, _ConfigData);
			UTF8Encoding enc = new UTF8Encoding();
			// Only Length bytes are decoded, because GetBuffer can return an array longer than
			// what was written.
			return enc.GetString(mStream.GetBuffer(),0, (int)mStream.Length);
		}
		

		/// <summary>
		/// 
		/// </summary>
		/// <param name="xml"></param>
		public void ConfigDataFromXml(string xml)
		{
			UTF8Encoding enc = new UTF8Encoding();
			Byte[] bytes = new Byte[enc.GetByteCount(xml)];
			enc.GetBytes(xml, 0, xml.Length, bytes, 0);   

			MemoryStream mStream = new MemoryStream(bytes);
			XmlSerializer xs = new XmlSerializer(typeof(ConfigData));
			ConfigData cd = xs.Deserialize(mStream) as ConfigData;
			// The whole object is replaced. Members absent from the XML take ConfigData's initial
			// values, which are true.
			_ConfigData = cd;
		}


		/// <summary>
		/// I only had to override the Add functions (i'm intercepting Hashtable[ Name ] = Value basically)
		/// </summary>
		protected class MySpecialArrayList : ArrayList
		{
			/// <summary>
			/// While intercepting, a NameValuePair is written into Config instead of being stored,
			/// any other value is dropped, and 0 is returned, so the list never grows.
			/// </summary>
			public override int Add(Object v)
			{
				// if the user doesn't want to go through the custom add, just call the base and return
				if (!InterceptAdd)
					return base.Add (v);

				if (v is IThreatModelConfig.NameValuePair)
				{
					// map the NV pair into the config
					IThreatModelConfig.NameValuePair nv = v as IThreatModelConfig.NameValuePair;
					Config[nv.Name ] = nv.Value;
				}

				return 0;
			}

			public TMGuiThreatModelConfig Config = null;
			public bool	InterceptAdd = true;
		}


	}//END CLASS DEFINITION TMGuiThreatModelConfig

}//END NAMESPACE TMGui

/*
 * DFD is one data flow diagram in a threat model, stored in the "Data Flow Diagrams" table. A
 * diagram is held either as an XML document or as an alternate byte array, and a flag says which
 * one to use. DrawingType records which editor produced the diagram. The Editor column and the
 * combo-box values expose that choice to a data grid. CreateFromRow, GetAsAdd and GetAsUpdate move
 * this state between a DataRow and SQL parameters, storing a missing XML diagram as a database
 * null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace ThreatModeling.DataFlowDiagram
{
	[TmDgTableName("Data Flow Diagrams")]
	[TmDgColumnOrder(new string[]{"ID", "Inactive", "Editor"})]
	[XmlInclude(typeof(Size))]
	[XmlInclude(typeof(DfdDrawingType))]
	[TmTreeViewInclude(NodeImageIndex.DFD, NodeType.Object, typeof(DFD))]
	public class DFD : TMBaseDocumentObject, IDataGridComboBoxValues
	{
		private string					_Name;
		private string					_Description;
		// A level of -1 means the context diagram, as DiagramLevel shows.
		private int						_Level;
		// The XML form of the diagram, or null when there is none. Its OuterXml is what gets
		// stored.
		private XmlDocument				_Dfd;
		// The binary form of the diagram, bound as SQL image data.
		private byte[]					_AlternateDfd;
		private bool					_UseAlternateDfd;
		// Free-form value that is not serialized and raises no Changed event.
		private object					_Tag;
		private string					_ImageFileName;
		private string					_Base64Image;
		private Size					_ImageSize;
		private Size					_ScaleToImageSize;
		private DfdDrawingType			_DrawingType;

		[TmDgColumn("Name", 120, false)]
		public string Name 
		{
			get 
			{
				return _Name;
			}
			set 
			{
				// string.Copy throws on null, so Name cannot be set to null here. The same holds
				// for Description, ImageFileName and Base64Image.
				_Name = string.Copy(value);
				OnChanged(new System.EventArgs());
			}
		}

		[TmDgColumn("Level", 70, true)]
		[XmlIgnore()]
		public string DiagramLevel 
		{
			get 
			{
				// For example, a level of -1 shows as "Context" and a level of 2 shows as "2".
				if (_Level == -1) return("Context");
				else return(_Level.ToString());
			}
		}

		public int Level 
		{
			get 
			{
				return _Level;
			}
			set 
			{
				_Level = value;
				OnChanged(new System.EventArgs());
			}
		}

		[TmDgColumn("Description", -2, false)]
		public string Description 
		{
			get 
			{
				return _Description;
			}
			set 
			{
				_Description = string.Copy(value);
				OnChanged(new System.EventArgs());
			}
		}

		[TmDgColumn("ID", 50, true)]
		[XmlIgnore()]
		public string IdString 
		{
			get 
			{
				return _Id.ToString();
			}
			set 
			{
				;
			}
		}
		
		public XmlDocument Dfd 
		{
			get 
			{
				return _Dfd;
			}
			set 
			{
				_Dfd = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		public byte[] AlternateDfd 
		{
			get 
			{
				return _AlternateDfd;
			}
			set 
			{
				_AlternateDfd = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		public bool UseAlternateDfd 
		{
			get 
			{
				return _UseAlternateDfd;
			}
			set 
			{
				_UseAlternateDfd = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		[XmlIgnore()]
		public object Tag 
		{
			get 
			{
				return _Tag;
			}
			set 
			{
				_Tag = value;
			}
		}

		public override bool HasValidSqlId
		{
			get
			{
				return(_HasValidSqlId);
			}
			set
			{
				_HasValidSqlId = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		public override System.Guid Guid 
		{
			get 
			{
				return _Guid;
			}
			set 
			{
				_Guid = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		// None of the image properties from here to ScaleToImageSize raise Changed, so editing
		// them alone does not mark the diagram dirty.
		public string ImageFileName 
		{
			get 
			{
				return _ImageFileName;
			}
			set 
			{
				_ImageFileName = string.Copy(value);
			}
		}
		
		public string Base64Image
		{
			get
			{
				return _Base64Image;
			}
			set
			{
				_Base64Image = string.Copy(value);
			}
		}
		
		public System.Drawing.Size ImageSize 
		{
			get 
			{
				return _ImageSize;
			}
			set 
			{
				_ImageSize = value;
			}
		}
		
		public System.Drawing.Size ScaleToImageSize 
		{
			get 
			{
				return _ScaleToImageSize;
			}
			set 
			{
				_ScaleToImageSize = value;
			}
		}

		public DfdDrawingType DrawingType 
		{
			get 
			{
				return _DrawingType;
			}
			set 
			{
				// Switching to PelnotorDfd with no XML diagram forces the binary alternate form. The
				// flag is set directly, so only one Changed event is raised.
				if (_DrawingType != value && value == DfdDrawingType.PelnotorDfd && _Dfd == null)
				{
					_UseAlternateDfd = true;
				}
				_DrawingType = value;
				OnChanged(new System.EventArgs());
			}
		}
		
		[TmDgComboBoxColumn("Editor", 70, false, ComboValues = new object[]{"Builtin", "Pelnotor"})]
		[XmlIgnore()]
		public string Editor
		{
			get
			{
				string	s = "";
				
				// CustomSvgDfd maps to "Builtin", and both Pelnotor drawing types map to
				// "Pelnotor". Any other value shows as "Unknown", which the setter would map back
				// to CustomSvgDfd.
				switch (_DrawingType)
				{
					case DfdDrawingType.CustomSvgDfd:
						s = "Builtin";
						break;
						
					case DfdDrawingType.PelnotorDfd:
					case DfdDrawingType.PelnotorOther:
						s = "Pelnotor";
						break;

					default:
						s = "Unknown";
						break;						
				}
				return(s);
			}
			set
			{
				// Any value except "Pelnotor" maps to CustomSvgDfd. This setter does not raise
				// Changed, unlike DrawingType.
				DfdDrawingType	dtype = DfdDrawingType.CustomSvgDfd;
				
				if (value == "Pelnotor") dtype = DfdDrawingType.PelnotorDfd;
				// This is the same rule as the DrawingType setter: choosing Pelnotor when no XML
				// diagram exists switches to the binary form.
				if (_DrawingType != dtype && dtype == DfdDrawingType.PelnotorDfd && _Dfd == null)
				{
					_UseAlternateDfd = true;
				}
				_DrawingType = dtype;
			}
		}

		[XmlIgnore()]
		object[] IDataGridComboBoxValues.ComboBoxValues
		{
			get
			{
				// While the diagram has no content in either form, both editors are offered. Once
				// either form holds data, only the current editor is listed.
				if (_Dfd == null && _AlternateDfd == null)
				{
					return(new object[]{"Builtin", "Pelnotor"});
				}
				else
				{
					return(new object[]{Editor});
				}
			}
		}
		
		/// <summary>
		/// Get this DFD state as a complete DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsAdd(System.Guid fk, System.Guid fk2)
		{
			SqlParameter	pAlt;
			SqlParameter[]	sa = new SqlParameter[12];
			
			// The parameter type is set to Image explicitly, and the value is assigned afterwards.
			pAlt = new SqlParameter("@alternatedfd", SqlDbType.Image);
			pAlt.Value = _AlternateDfd;
			sa[0] = new SqlParameter("@guid", this._Guid);
			sa[1] = new SqlParameter("@name", this._Name);
			sa[2] = new SqlParameter("@description", this._Description);
			sa[3] = new SqlParameter("@level", this._Level);
			// A null _Dfd is stored as a database null. The same holds in GetAsUpdate.
			sa[4] = new SqlParameter("@dfd", this._Dfd == null ? (object)DBNull.Value : this._Dfd.OuterXml);
			sa[5] = new SqlParameter("@myid", this._Id);
			sa[6] = new SqlParameter("@inactive", this._Inactive);
			sa[7] = new SqlParameter("@threatmodel", fk);
			// The enum is sent as a parameter value. CreateFromRow reads it back by casting an int
			// column to DfdDrawingType.
			sa[8] = new SqlParameter("@drawingtype", _DrawingType);
			sa[9] = new SqlParameter("@usealternatedfd", _UseAlternateDfd);
			sa[10] = pAlt;
			// The twelfth parameter is an output that returns the row's guid.
			sa[11] = base.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			return(sa);
		}
		
		public static DFD CreateFromRow(System.Data.DataRow r)
		{
			DFD	d = new DFD();
			d._Name = string.Copy(r["Name"].ToString());
			d._Description = string.Copy(r["Description"].ToString());
			d._Level = (int)r["Level"];
			// A database null is read back as a null _Dfd, as GetAsAdd stores it.
			if (!(r["Dfd"] is System.DBNull))
			{
				d._Dfd = new XmlDocument();
				// LoadXml throws XmlException if the stored text is not well-formed XML.
				d._Dfd.LoadXml((string)r["Dfd"]);
			}
			d._Guid = (System.Guid)r["ID"];
			// Fields are assigned directly, so loading raises no Changed events and leaves the
			// object not dirty.
			d._HasValidSqlId = true;
			d._Id = (int)r["MyId"];
			d._Inactive = (bool)r["Inactive"];
			d._DrawingType = (DfdDrawingType)(int)r["DrawingType"];
			d._UseAlternateDfd = (bool)r["UseAlternateDfd"];
			// A database null leaves _AlternateDfd null, which GetAsAdd then writes back through
			// the same parameter.
			if (!(r["AlternateDfd"] is System.DBNull) && r["AlternateDfd"] != null)
			{
				d._AlternateDfd = (byte[])r["AlternateDfd"];
			}
			return(d);
		}
		
		/// <summary>
		/// Get this DFD state as values to insert into a DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsUpdate(System.Guid fk, System.Guid fk2)
		{
			SqlParameter	pAlt;
			SqlParameter[]	sa = new SqlParameter[11];
			
			pAlt = new SqlParameter("@alternatedfd", SqlDbType.Image);
			pAlt.Value = _AlternateDfd;
			// For an update, @id carries the guid as input, and no output parameter is added, so
			// the array has 11 entries.
			sa[0] = new SqlParameter("@id", this._Guid);
			sa[1] = new SqlParameter("@name", this._Name);
			sa[2] = new SqlParameter("@description", this._Description);
			sa[3] = new SqlParameter("@level", this._Level);
			sa[4] = new SqlParameter("@dfd", this._Dfd == null ? (object)DBNull.Value : this._Dfd.OuterXml);
			sa[5] = new SqlParameter("@threatmodel", fk);
			sa[6] = new SqlParameter("@myid", this._Id);
			sa[7] = new SqlParameter("@inactive", this._Inactive);
			sa[8] = new SqlParameter("@drawingtype", _DrawingType);
			sa[9] = new SqlParameter("@usealternatedfd", _UseAlternateDfd);
			sa[10] = pAlt;
			return(sa);
		}
		
		/// <summary>
		/// Get a general string version of this object.
		/// </summary>
		/// <param name="maxlen">Useful to enforce max length for UI purposes</param>
		/// <returns>string</returns>
		public override string GetSingleLineDisplayName(int maxlen)
		{
			// Returns the name as stored, without applying maxlen.
			return(_Name);
		}
		
		public override bool ResolveLinks(ThreatModel tm)
		{
			base.ResolveLinks (tm);
			return(true);
		}
	}
}

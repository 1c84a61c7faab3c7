/*
 * Holds one trust level, with a name, description, integer id and inactive flag, tied to a threat
 * model. Property setters copy the value and raise OnChanged. CreateFromRow fills the backing
 * fields directly from a database row, so loading raises no change events. GetAsAdd and
 * GetAsUpdate turn the same fields into stored-procedure parameters, with the threat model's Guid
 * passed in as fk.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

using ThreatModeling;
using ThreatModeling.Info;
using ThreatModeling.DB;

namespace ThreatModeling
{
	// ************************************************************************
	// ************************** Trust Level Class ***************************
	// ************************************************************************
	[TmTreeViewInclude(NodeImageIndex.TrustLevel, NodeType.Object, typeof(TrustLevel))]
	[TmDgColumnOrder(new string[] { "ID", "Inactive"})]
	[TmDgTableName("Trust Levels")]
	public class TrustLevel : TMBaseDocumentObject
	{
		protected string _Name = "";
		[TmDgColumn("Name", 120, false)]
		public string Name
		{
			get { return _Name; }
			// string.Copy stores a separate string instance. Every assignment raises OnChanged,
			// even when the text is unchanged.
			set { _Name = string.Copy(value); OnChanged(new EventArgs()); }
		}

		protected string _Description = "";
		[TmDgColumn("Description", -2, false)]
		public string Description
		{
			get { return _Description; }
			set { _Description = string.Copy(value); OnChanged(new EventArgs()); }
		}

		// Setting this through the property raises OnChanged, unlike the direct field assignment
		// in CreateFromRow.
		public override bool HasValidSqlId
		{
			get
			{
				return _HasValidSqlId;
			}
			set
			{
				_HasValidSqlId = value;
				OnChanged(new EventArgs());
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[TmDgColumn("ID", 50, true)]
		public string IdString
		{
			// Shows the integer _Id, which is sent and read as MyId, not the Guid.
			get
			{
				return _Id.ToString();
			}
		}

		public override Guid Guid
		{
			get
			{
				return _Guid;
			}
			set
			{
				_Guid = value;
				OnChanged(new EventArgs());
			}
		}

		public TrustLevel()
		{
		}

		public TrustLevel(string Name, string Description)
		{
			_Name = string.Copy(Name);
			_Description = string.Copy(Description);
		}

		// Seven parameters in a fixed order. The last is an output uniqueidentifier named @id that
		// the add procedure fills, while the object's own Guid goes in as @guid.
		public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
		{
			SqlParameter[] p = new SqlParameter[7];
			p[0] = new SqlParameter("@guid", _Guid);
			p[1] = new SqlParameter("@name", _Name);
			p[2] = new SqlParameter("@description", _Description);
			p[3] = new SqlParameter("@threatmodel", fk);
			p[4] = new SqlParameter("@myid", _Id);
			p[5] = new SqlParameter("@inactive", _Inactive);
			p[6] = CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			return p;
		}

		// Expects the columns Name, Description, ID, MyId and Inactive, and marks the object as
		// having a valid SQL id because it came from the database.
		public static TrustLevel CreateFromRow(DataRow r)
		{
			TrustLevel ret = new TrustLevel();
			ret._Name = string.Copy(r["Name"].ToString());		
			ret._Description = string.Copy(r["Description"].ToString());
			ret._Guid = (Guid)r["ID"];
			ret._HasValidSqlId = true;
			ret._Id = (int) r["MyId"];
			ret._Inactive = (bool)r["Inactive"];
			return ret;
		}

		// Six parameters. Unlike GetAsAdd, the existing Guid is passed as the @id input and there
		// is no output parameter.
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
            SqlParameter[] p = new SqlParameter[6];
			p[0] = new SqlParameter("@id", _Guid);
			p[1] = new SqlParameter("@name", _Name);
			p[2] = new SqlParameter("@description", _Description);
			p[3] = new SqlParameter("@threatmodel", fk);
			p[4] = new SqlParameter("@myid", _Id);
			p[5] = new SqlParameter("@inactive", _Inactive);
			return p;
		}

		public override string GetSingleLineDisplayName(int maxlen)
		{
			return _Name;
		}

		// Nothing beyond the base resolution is needed, so the result is always true.
		public override bool ResolveLinks(ThreatModel tm)
		{
			base.ResolveLinks(tm);
			return true;
		}

	} // End TrustLevel Class

} // End Namespace

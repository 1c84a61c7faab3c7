/*
 * Holds one external security note of a threat model as a description without sign-off state. It
 * is loaded from a data row by CreateFromRow, edited through setters that each call OnChanged, and
 * written back through GetAsAdd and GetAsUpdate, keyed to the threat model passed as fk.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	[TmDgTableName("External Security Notes")]
	[TmDgColumnOrder(new string[] {"ID","Inactive"})]
	[TmTreeViewInclude(NodeImageIndex.ExternalSecurityNote,NodeType.Object,typeof(ExternalSecurityNote))]
	public class ExternalSecurityNote : TMBaseDocumentObject
	{
		public override bool HasValidSqlId 
		{
			set
			{
				this._HasValidSqlId = value;
				OnChanged(new EventArgs());
			}
			get
			{
				return this._HasValidSqlId;
			}
		}
		[XmlIgnoreAttribute()]
		[TmDgColumn("ID",50,true)]
		public string IdString
		{
			get
			{
				return this._Id.ToString();
			}
		}
		public override Guid Guid 
		{
			set
			{
				this._Guid = value;
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._Guid;
			}
		}
		[TmDgColumn("Description",-2,false)]
		public string Description
		{
			set
			{
				// A null value makes string.Copy throw, so the description stays non-null.
				this._Description = string.Copy(value);
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._Description;
			}
		}
		protected string _Description = "";
		public ExternalSecurityNote()
		{
		}

		public ExternalSecurityNote(string Description)
		{
			_Description = string.Copy(Description);
		}

		public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[6];

			parms[0] = new SqlParameter("@guid", _Guid);
			parms[1] = new SqlParameter("@description", _Description);
			parms[2] = new SqlParameter("@threatmodel", fk);
			parms[3] = new SqlParameter("@myid", _Id);
			parms[4] = new SqlParameter("@inactive", _Inactive);
			// Only the add set carries @guid, and it ends with the @id parameter from
			// CreateOutputParameter.
			parms[5] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);

			return parms;		
		}
		public static ExternalSecurityNote CreateFromRow(DataRow r)
		{
			ExternalSecurityNote msn = new ExternalSecurityNote();
			// The fields are written directly, so building from a row raises no change event; a
			// DBNull ID, MyId or Inactive makes its cast throw.
			msn._Description =(string)r["Description"].ToString().Clone();
			msn._Guid = (Guid)r["ID"];
			msn._HasValidSqlId = true;
			msn._Id = (int)r["MyId"];
			msn._Inactive = (bool)r["Inactive"];
			return msn;
		}
	
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[5];

			// The Guid is bound as @id here, where the add set binds it as @guid.
			parms[0] = new SqlParameter("@id", _Guid);
			parms[1] = new SqlParameter("@description", _Description);
			parms[2] = new SqlParameter("@threatmodel", fk);
			parms[3] = new SqlParameter("@myid", _Id);
			parms[4] = new SqlParameter("@inactive", _Inactive);
			return parms;
		}
		public override string GetSingleLineDisplayName(int maxlen)
		{
			int endpos;
			// The result is cut at maxlen or at the first \r, \n or \t, whichever comes first. For
			// "Note\tdetail" with maxlen 10 the result is "Note".
			int realend = (maxlen > this._Description.Length)? this._Description.Length:maxlen;
			endpos = this._Description.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Description.Substring(0,realend) ?? "";
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			// externalsecuritynote has no sub items, nothing to do for it
			base.ResolveLinks(tm);
			return true;
		}

	}
}

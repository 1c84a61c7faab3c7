/*
 * Holds one internal security note of a threat model as a plain description. It is loaded from a
 * data row by CreateFromRow, changed through setters that each call OnChanged, and saved through
 * GetAsAdd or GetAsUpdate, which bind the owning threat model from fk as @threatmodel.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	[TmTreeViewInclude(NodeImageIndex.InternalSecurityNote,NodeType.Object,typeof(InternalSecurityNote))]
	[TmDgTableName("Internal Security Notes")]
	[TmDgColumnOrder(new string[] {"ID","Inactive"})]
	public class InternalSecurityNote : TMBaseDocumentObject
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
				// string.Copy throws on null, so Description never holds null.
				this._Description = string.Copy(value);
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._Description;
			}
		}
		protected string _Description = "";
		public InternalSecurityNote()
		{
		}

		public InternalSecurityNote(string Description)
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
			// The add set sends the Guid as @guid and appends the @id parameter from
			// CreateOutputParameter; the update set sends the Guid as @id.
			parms[5] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);

			return parms;		
		}
		
		public static InternalSecurityNote CreateFromRow(DataRow r)
		{
			InternalSecurityNote msn = new InternalSecurityNote();
			// Direct field writes skip OnChanged, and _HasValidSqlId records that the row came
			// from storage. A DBNull in ID, MyId or Inactive makes the cast throw.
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
			int realend = (maxlen > this._Description.Length)? this._Description.Length:maxlen;
			// The description is cut at maxlen or at its first \r, \n or \t. "Check ACL\r\nthen
			// log" with maxlen 6 gives "Check ", and with maxlen 40 gives "Check ACL".
			endpos = this._Description.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Description.Substring(0,realend) ?? "";
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			// internalsecuritynote has no sub items, nothing to do for it
			base.ResolveLinks(tm);
			return true;
		}

	}
}

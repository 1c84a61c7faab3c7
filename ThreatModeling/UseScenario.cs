/*
 * Represents one use scenario of a threat model. The setters raise OnChanged, and CreateFromRow
 * loads an instance from a database row. GetAsAdd and GetAsUpdate turn it into SQL parameters that
 * save it under the threat model passed as fk. GetSingleLineDisplayName gives a label cut at
 * maxlen or at the first line break or tab.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	/// <summary>
	/// Background information: a way the product is meant to be used. Shaped like
	/// ExternalSecurityNote.
	/// </summary>
	[TmDgTableName("Use Scenarios")]
	[TmDgColumnOrder(new string[] {"ID","Inactive"})]
	[TmTreeViewInclude(NodeImageIndex.UseScenario,NodeType.Object,typeof(UseScenario))]
	public class UseScenario : TMBaseDocumentObject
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
		// Read-only text of _Id for the grid's ID column; XmlIgnore keeps it out of XML because it
		// only mirrors _Id.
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
				// string.Copy throws on null, so a null Description is refused and OnChanged does
				// not run.
				this._Description = string.Copy(value);
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._Description;
			}
		}
		protected string _Description = "";
		public UseScenario()
		{
		}

		public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[6];

			parms[0] = new SqlParameter("@guid", _Guid);
			parms[1] = new SqlParameter("@description", _Description);
			parms[2] = new SqlParameter("@threatmodel", fk);
			parms[3] = new SqlParameter("@myid", _Id);
			parms[4] = new SqlParameter("@inactive", _Inactive);
			parms[5] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);

			return parms;		
		}
		public static UseScenario CreateFromRow(DataRow r)
		{
			UseScenario us = new UseScenario();
			// Fields are set directly rather than through the properties, so loading a row raises
			// no OnChanged. A DBNull Description becomes an empty string through ToString.
			us._Description =(string)r["Description"].ToString().Clone();
			us._Guid = (Guid)r["ID"];
			us._HasValidSqlId = true;
			us._Id = (int)r["MyId"];
			us._Inactive = (bool)r["Inactive"];
			return us;
		}
	
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[5];

			// Here the row's Guid is sent as @id, while GetAsAdd sends it as @guid and uses @id
			// for its output parameter.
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
			// Example: "Login\r\nsteps" with maxlen 20 gives realend 12, then the break at index 5
			// cuts it to "Login". With maxlen 3 the break lies past 3, so the result is "Log".
			int realend = (maxlen > this._Description.Length)? this._Description.Length:maxlen;
			endpos = this._Description.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Description.Substring(0,realend) ?? "";
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			// The base result is not used; this always reports true.
			base.ResolveLinks(tm);
			return true;
		}
	}
}

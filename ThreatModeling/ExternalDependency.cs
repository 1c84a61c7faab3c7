/*
 * Holds one external dependency of a threat model: a description plus sign-off state, shown as a
 * grid row and a tree node through its attributes. Values arrive either from a data row through
 * CreateFromRow, which writes fields directly, or through the setters, each of which calls
 * OnChanged. GetAsAdd and GetAsUpdate turn the same fields back into SQL parameters keyed to the
 * owning threat model, passed in as fk.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{	
	[TmTreeViewInclude(NodeImageIndex.ExternalDependency,NodeType.Object,typeof(ExternalDependency))]
	[TmDgTableName("External Dependencies")]
	[TmDgColumnOrder(new string[] {"ID","Inactive","Signed Off","Description"})]
	public class ExternalDependency : TMBaseSignoffDocumentObject
	{
		public override bool HasValidSqlId 
		{
			set
			{
				this._HasValidSqlId = value;
				this.OnChanged(new EventArgs());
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
				// string.Copy throws ArgumentNullException on null, so a null description is
				// refused rather than stored.
				this._Description = string.Copy(value);
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._Description;
			}
		}
		public bool SignedOff 
		{
			set
			{
				this._SignedOff = value;
                this.OnChanged(new EventArgs());
			}
			get
			{
				return this._SignedOff;
			}
		}
		[XmlIgnoreAttribute()]
		[TmDgComboBoxColumn("Signed Off",70,false,ComboValues = new object[] {"Yes","No"})]
		public string SignedOffString
		{
			get
			{
				return this.SignedOff ? "Yes":"No";
			}
			set
			{
				// Only the exact, case-sensitive text "Yes" signs off; "yes", null or any other
				// text clears SignedOff.
				bool b = false;
				if (value == "Yes")
					b = true;

				this.SignedOff = b;
			}
		}
		public User SignedOffBy 
		{
			set
			{
				this._SignedOffBy = value;
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._SignedOffBy;
			}
		}
		public DateTime SignedOffDate 
		{
			set
			{
				this._SignedOffDate = value;
				this.OnChanged(new EventArgs());
			}
			get
			{
				return this._SignedOffDate;
			}
		}
		protected string _Description = "";
		public ExternalDependency()
		{
		}
		public ExternalDependency(string Description)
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
			// Unlike the update set, adding sends the Guid as @guid and puts the @id parameter
			// from CreateOutputParameter last.
			parms[5] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);

			return parms;		
		}
		public static ExternalDependency CreateFromRow(DataRow r)
		{
			ExternalDependency md = new ExternalDependency();
			// Fields are assigned directly, so loading raises no change event. ToString turns a
			// DBNull description into an empty string, but a DBNull in ID, MyId or Inactive makes
			// its cast throw.
			md._Description =(string)r["Description"].ToString().Clone();
			md._Guid = (Guid)r["ID"];
			md._HasValidSqlId = true;
			md._Id = (int)r["MyId"];
			md._Inactive = (bool)r["Inactive"];
			return md;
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
			// The length is capped at maxlen and then cut at the first carriage return, line feed
			// or tab. For "Uses SQL\r\nmore", maxlen 20 gives "Uses SQL" and maxlen 4 gives
			// "Uses"; a negative maxlen makes Substring throw.
			int realend = (maxlen > this._Description.Length)? this._Description.Length:maxlen;
			endpos = this._Description.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Description.Substring(0,realend) ?? "";
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			// externaldependency has no sub items, nothing to do for it
			base.ResolveLinks(tm);
			return true;

		}
	}
}

/*
 * Holds one implementation assumption of a threat model: a description plus sign-off state.
 * CreateFromRow fills the fields straight from a data row and marks them as stored, and the
 * setters each call OnChanged. GetAsAdd and GetAsUpdate build SQL parameters from the description,
 * ids and inactive flag, keyed to the threat model passed as fk.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	[TmTreeViewInclude(NodeImageIndex.ImplementationAssumption,NodeType.Object,typeof(ImplementationAssumption))]
	[TmDgTableName("Implementation Assumptions")]
	[TmDgColumnOrder(new string[] {"ID","Inactive","Signed Off","Description"})]
	public class ImplementationAssumption : TMBaseSignoffDocumentObject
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
				OnChanged(new EventArgs());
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
				// string.Copy rejects null with ArgumentNullException.
				this._Description = string.Copy(value);
				OnChanged(new EventArgs());
			}
			get
			{
				return this._Description;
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
				// b starts false, so any text but exactly "Yes", including null, leaves the
				// assumption not signed off.
				bool b = false;
				if (value == "Yes")
					b = true;

				SignedOff = b;
			}
		}
		public User SignedOffBy 
		{
			set
			{
				this._SignedOffBy = value;
				OnChanged(new EventArgs());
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
				OnChanged(new EventArgs());
			}
			get
			{
				return this._SignedOffDate;
			}
		}
		public bool SignedOff 
		{
			set
			{
				this._SignedOff = value;
				OnChanged(new EventArgs());
			}
			get
			{
				return this._SignedOff;
			}
		}
		protected string _Description = "";
		public ImplementationAssumption()
		{
		}
		public ImplementationAssumption(string Description)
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
			// The add set has six entries, and the last one is the @id parameter from
			// CreateOutputParameter; the update set has five and sends the Guid as @id instead.
			parms[5] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);
			return parms;		
		}
		
		public static ImplementationAssumption CreateFromRow(DataRow r)
		{
			ImplementationAssumption ia = new ImplementationAssumption();
			// Only the description, Guid, MyId and Inactive columns are read, so the sign-off
			// fields keep their defaults. A DBNull in any cast column throws, while a DBNull
			// description becomes "".
			ia._Description =(string)r["Description"].ToString().Clone();
			ia._Guid = (Guid)r["ID"];
			ia._HasValidSqlId = true;
			ia._Id = (int)r["MyId"];
			ia._Inactive = (bool)r["Inactive"];
			return ia;
		}
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[5];
			// The parameter names are the contract with the SQL command that receives this array,
			// so they must not be renamed alone.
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
			// First realend = min(maxlen, length); then a line break or tab before that point
			// moves it back. "Cache\nkey" with maxlen 3 gives "Cac", and with maxlen 8 gives
			// "Cache".
			int realend = (maxlen > this._Description.Length)? this._Description.Length:maxlen;
			endpos = this._Description.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Description.Substring(0,realend) ?? "";
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			// implementationassumption has no sub items, nothing to do for it
			base.ResolveLinks(tm);
			return true;
		}
	}
}

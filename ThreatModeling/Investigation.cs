/*
 * Holds one investigation attached to a threat: free-text notes, an assignee and sign-off state.
 * Unlike the other document objects here, its SQL parameters carry two keys: fk is bound as the
 * threat and fk2 as the threat model. CreateFromRow fills only the notes, ids and inactive flag
 * from a row, so the assignee and sign-off fields keep their defaults.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	[TmTreeViewInclude(NodeImageIndex.Investigation,NodeType.Object,typeof(Investigation))]
	[TmDgTableName("Investigations")]
	[TmDgColumnOrder(new string[] {"ID","Inactive","Signed Off","Assigned To","Description"})]
	public class Investigation : TMBaseSignoffDocumentObject
	{
		[XmlIgnoreAttribute()]
		[TmDgColumn("ID",50,true)]
		public string IdString
		{
			get
			{
				return this._Id.ToString();
			}
		}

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

		[TmDgColumn("Notes",-2,false)]
		public string Notes
		{
			set
			{
				// string.Copy throws on null, so notes stay non-null.
				this._Notes = string.Copy(value);
				OnChanged(new EventArgs());
			}
			get
			{
				return this._Notes;
			}
		}
		[TmDgColumn("Assigned To",70,true)]
		[XmlIgnoreAttribute()]
		public string AssignedToString
		{
			get
			{
				// With no assignee the column shows "unassigned"; otherwise it shows the user's
				// NameInDb.
				return this._AssignedTo==null? "unassigned": this._AssignedTo.NameInDb;
			}
		}
		public User AssignedTo 
		{
			set
			{
				this._AssignedTo = value;
				OnChanged(new EventArgs());
			}
			get
			{
				return this._AssignedTo;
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
		[XmlIgnoreAttribute()]
		[TmDgColumn("Signed Off",70,true)]
        public string SignedOffString
		{
			get
			{
				// When signed off, the column shows the signer's NameInDb instead of "Yes", so
				// SignedOffBy is read whenever SignedOff is true.
				return SignedOff ? _SignedOffBy.NameInDb: "No"; //wouldn't be signed off w/o having value set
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

		protected string _Notes = "";
		protected User _AssignedTo = null;
		public Investigation()
		{
		}
		public Investigation(string Notes)
		{
			_Notes = string.Copy(Notes);
		}
		public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[7];

			parms[0] = new SqlParameter("@guid", _Guid);
			// The notes are stored under the @description parameter and read back from the
			// Description column.
			parms[1] = new SqlParameter("@description", _Notes);
			parms[2] = new SqlParameter("@threat", fk);
			parms[3] = new SqlParameter("@threatmodel", fk2);
			parms[4] = new SqlParameter("@myid", _Id);
			parms[5] = new SqlParameter("@inactive", _Inactive);
			// This last entry, built by CreateOutputParameter, appears only in the add set; the
			// update set sends the Guid as @id instead.
			parms[6] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);
			return parms;		
		}
		public static Investigation CreateFromRow(DataRow r)
		{
			Investigation i = new Investigation();
			// A DBNull description becomes "" through ToString, while a DBNull in ID, MyId or
			// Inactive makes its cast throw.
			i._Notes =(string)r["Description"].ToString().Clone();
			i._Guid = (Guid)r["ID"];
			i._HasValidSqlId = true;
			i._Id = (int)r["MyId"];
			i._Inactive = (bool)r["Inactive"];
			return i;
		}
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			SqlParameter[] parms = new SqlParameter[6];
			parms[0] = new SqlParameter("@id", _Guid);
			parms[1] = new SqlParameter("@description", _Notes);
			parms[2] = new SqlParameter("@threat", fk);
			parms[3] = new SqlParameter("@threatmodel", fk2);
			parms[4] = new SqlParameter("@myid", _Id);
			parms[5] = new SqlParameter("@inactive", _Inactive);
			return parms;
		}

		public bool AssignTo(User Name)
		{
			return false;
		}
		public bool Unassign()
		{
			return false;
		}

		public override string GetSingleLineDisplayName(int maxlen)
		{
			int endpos;
			// The notes are cut at maxlen or at the first \r, \n or \t, whichever is sooner.
			// "Repro\tsteps" with maxlen 3 gives "Rep", and with maxlen 20 gives "Repro".
			int realend = (maxlen > this._Notes.Length)? this._Notes.Length:maxlen;
			endpos = this._Notes.IndexOfAny(new char[] {'\r','\n','\t'});//get the end of the  line
			if (endpos > -1 && endpos < realend) //if it exists
				realend = endpos;//truncate the part of the string we care about 
			return this._Notes.Substring(0,realend) ?? "";
		}
		public override bool ResolveLinks(ThreatModel tm)
		{
			// investigation has no sub items, nothing to do for it
			base.ResolveLinks(tm);
			return true;
		}
	}
}

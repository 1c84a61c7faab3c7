/*
 * Annotation is a free-text note kept in a threat model and stored in the "Annotations" table.
 * CreateFromRow builds it from a database row, while GetAsAdd and GetAsUpdate turn its state back
 * into SQL parameters. Edits go through properties that raise Changed, and those calls mark the
 * object dirty in the base class.
 */
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling
{
	[TmDgTableName("Annotations")]
	[TmDgColumnOrder(new string[]{"ID", "Inactive"})]
	public class Annotation : TMBaseDocumentObject
	{
		// The text defaults to an empty string, so GetSingleLineDisplayName can read its Length
		// without a null check.
		protected string	_Notes = "";

		// Raises Changed on every set, even when the value is the same. The base class raises it
		// only when the value actually changes.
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

		[TmDgColumn("ID", 50, true)]
		[System.Xml.Serialization.XmlIgnore] 
		public string IdString 
		{
			get
			{
				return _Id.ToString();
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

		[TmDgColumn("Notes", -2, false)]
		public string Notes 
		{
			get 
			{
				return _Notes;
			}
			set 
			{
				// string.Copy throws ArgumentNullException on null, so Notes can never be set to
				// null through this setter.
				this._Notes = string.Copy(value);
				OnChanged(new System.EventArgs());
			}
		}

		public Annotation()
		{
		}

		public Annotation(string Notes)
		{
			// Stores the argument as given, with no copy and no Changed event.
			this._Notes = Notes;
		}
		
		/// <summary>
		/// Get this Annotations state as a complete DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsAdd(System.Guid fk, System.Guid fk2)
		{
			SqlParameter[] sa = new SqlParameter[6];
			
			sa[0] = new SqlParameter("@guid", this._Guid);
			sa[1] = new SqlParameter("@notes", this._Notes);
			sa[2] = new SqlParameter("@threatmodel", fk);
			sa[3] = new SqlParameter("@myid", this._Id);
			sa[4] = new SqlParameter("@inactive", this._Inactive);
			// The database row's guid comes back through this output parameter. GetAsUpdate passes
			// the guid as an input @id instead.
			sa[5] = base.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			return(sa);
		}
		
		public static Annotation CreateFromRow(System.Data.DataRow r)
		{
			Annotation a = new Annotation();
			// The notes are read from the "Description" column but written as @notes. Fields are
			// assigned directly, so no Changed event is raised and the object is not marked dirty.
			a._Notes = string.Copy(r["Description"].ToString());
			a._Guid = (System.Guid)r["ID"];
			a._HasValidSqlId = true;
			a._Id = (int)r["MyId"];
			a._Inactive = (bool)r["Inactive"];
			return(a);
		}
		
		/// <summary>
		/// Get this Annotation state as values to insert into a DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsUpdate(System.Guid fk, System.Guid fk2)
		{
			SqlParameter[] sa = new SqlParameter[5];
			
			sa[0] = new SqlParameter("@id", this._Guid);
			sa[1] = new SqlParameter("@notes", this._Notes);
			sa[2] = new SqlParameter("@threatmodel", fk);
			sa[3] = new SqlParameter("@myid", this._Id);
			sa[4] = new SqlParameter("@inactive", this._Inactive);
			return(sa);
		}
		
		/// <summary>
		/// Get a general string version of this object.
		/// </summary>
		/// <param name="maxlen">Useful to enforce max length for UI purposes</param>
		/// <returns>string</returns>
		public override string GetSingleLineDisplayName(int maxlen)
		{
			// Cuts the text at the first CR, LF or tab if that comes before maxlen. For "abc\ndef"
			// with maxlen 10, len is 7, then idx 3 gives "abc". With maxlen 2 the result is "ab".
			// A negative maxlen makes Substring throw.
			int	len = maxlen > _Notes.Length ? _Notes.Length : maxlen;
			int	idx = _Notes.IndexOfAny(new char[]{'\r','\n','\t'});
			
			if ((idx > -1) && (idx < len))
			{
				len = idx;
			}
			return(_Notes.Substring(0, len));
		}
		
		// Only the base step runs, which records tm as the owning model. The method then reports
		// success.
		public override bool ResolveLinks(ThreatModel tm)
		{
			base.ResolveLinks(tm);
			return(true);
		}
	}
}

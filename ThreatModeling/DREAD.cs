/*
 * Holds a five-part DREAD threat score as integers, derives an average rating from them, and turns
 * them into SQL parameters for insert and update commands. Each public setter stores its value and
 * then raises OnChanged, so listeners hear of every edit. Rows read back from the database go
 * through CreateFromRow, which fills the fields directly and marks the object as having a valid
 * SQL id.
 */
using System;
using System.Xml.Serialization;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;

namespace ThreatModeling
{
    public class DREAD : TMBaseDocumentObject
    {
        /// <summary>
        /// Setting this raises OnChanged even when the new value equals the old one.
        /// </summary>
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

        /// <summary>
        /// This property needs to be there, but hidden because it returns a string.  The Data Grid does not like to have a property
        /// which is the same type as its primary key.  Therefore it doesn't know which one to pick when you tell it that you want to see
        /// the primary key.
        /// </summary>
        [XmlIgnore()]
        [TmDgColumn("ID", 50, true)]
        public string IdString
        {
            get
            {
                return _Id.ToString();
            }
        }
        /// <summary>
        /// The five scores start at zero, so a new object has a Rating of 0 until its scores are
        /// set.
        /// </summary>
        protected int _DamagePotential = 0;
        protected int _Reproducibility = 0;
        protected int _Exploitability = 0;
        protected int _AffectedUsers = 0;
        protected int _Discoverability = 0;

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
        /// <summary>
        /// Like the other score setters, this stores any int without a range check and then raises
        /// OnChanged.
        /// </summary>
        public int DamagePotential
        {
            get
            {
                return _DamagePotential;
            }
            set
            {
                _DamagePotential = value;
                OnChanged(new EventArgs());
            }
        }
        public int Reproducibility
        {
            get
            {
                return _Reproducibility;
            }
            set
            {
                _Reproducibility = value;
                OnChanged(new EventArgs());
            }
        }
        public int Exploitability
        {
            get
            {
                return _Exploitability;
            }
            set
            {
                _Exploitability = value;
                OnChanged(new EventArgs());
            }
        }
        public int AffectedUsers
        {
            get
            {
                return _AffectedUsers;
            }
            set
            {
                _AffectedUsers = value;
                OnChanged(new EventArgs());
            }
        }
        public int Discoverability
        {
            get
            {
                return _Discoverability;
            }
            set
            {
                _Discoverability = value;
                OnChanged(new EventArgs());
            }
        }
        /// <summary>
        /// The sum is cast to decimal before dividing, so fractions are kept: scores 3, 3, 3, 3 and
        /// 4 sum to 16 and give 3.2, while 7, 5, 6, 8 and 4 sum to 30 and give 6.
        /// </summary>
        public decimal Rating
        {
            get
            {
                return (decimal)(DamagePotential+Reproducibility+Exploitability+AffectedUsers+Discoverability)/5;
            }
            // Assignments are discarded, so the rating can only change through the five scores.
            set
            {
                //Not settable because it's generated.
            }
        }
        public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
        {
            SqlParameter[] sp = new SqlParameter[9];
            sp[0] = new SqlParameter("@guid", _Guid);
            sp[1] = new SqlParameter("@damagepotential", _DamagePotential);
            sp[2] = new SqlParameter("@reproducibility", _Reproducibility);
            sp[3] = new SqlParameter("@exploitability", _Exploitability);
            sp[4] = new SqlParameter("@affectedusers", _AffectedUsers);
            sp[5] = new SqlParameter("@discoverability", _Discoverability);
            sp[6] = new SqlParameter("@vulnerability", fk);
            sp[7] = new SqlParameter("@threatmodel", fk2);
            // Unlike in GetAsUpdate, @id here comes from CreateOutputParameter with type
            // UniqueIdentifier and is not set from _Guid.
            sp[8] = CreateOutputParameter("@id", System.Data.SqlDbType.UniqueIdentifier);
            return sp;
        }
        /// <summary>
        /// Have to assume it's a row from the DB
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static DREAD CreateFromRow(DataRow r)
        {
            // Fields are set directly instead of through the setters, so building from a row
            // raises no OnChanged events.
            DREAD d = new DREAD();
            // Unboxing with (byte) needs each score column to hold a boxed byte; a column read as
            // int or short throws InvalidCastException.
            d._DamagePotential = (byte)r["DamagePotential"];
            d._Reproducibility = (byte)r["Reproducibility"];
            d._Exploitability = (byte)r["Exploitability"];
            d._AffectedUsers = (byte)r["AffectedUsers"];
            d._Discoverability = (byte)r["Discoverability"];
            // The row's ID column becomes the Guid, and the unboxing fails if that column does not
            // hold a Guid.
            d._Guid = (Guid)r["ID"];
            d._HasValidSqlId = true;
            return d;
        }
        public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
        {
            // @id is taken from _Guid to pick the row to update, and fk is not passed, so only the
            // scores and @threatmodel are sent.
            SqlParameter[] sp = new SqlParameter[7];
            sp[0] = new SqlParameter("@id", _Guid);
            sp[1] = new SqlParameter("@damagepotential", _DamagePotential);
            sp[2] = new SqlParameter("@reproducibility", _Reproducibility);
            sp[3] = new SqlParameter("@exploitability", _Exploitability);
            sp[4] = new SqlParameter("@affectedusers", _AffectedUsers);
            sp[5] = new SqlParameter("@discoverability", _Discoverability);
            sp[6] = new SqlParameter("@threatmodel", fk2);
            return sp;
        }
        public override string GetSingleLineDisplayName(int maxlen)
        {
            // The rating's default decimal text is returned, for example 6 or 3.2, with a
            // separator that follows the current culture.
            return Rating.ToString();
        }
        public override bool ResolveLinks(ThreatModel tm)
        {
            // The base result is not passed on, so this method returns true in every case.
            base.ResolveLinks(tm);
            return true;
        }
    }
}

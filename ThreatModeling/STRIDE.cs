/*
 * Holds the six yes/no STRIDE categories for one threat and carries them between memory, SQL
 * Server parameters and XML. Each property setter stores its value and then raises OnChanged, so
 * an owner that subscribes to Changed, as Threat does, sees every flag edit. CreateFromRow fills
 * the fields straight from a DataRow without raising change events and marks the object as backed
 * by a stored record. GetAsAdd and GetAsUpdate turn the same fields back into parameter arrays for
 * insert and update calls.
 */
using System;                      // Provides fundamental support for .NET managed types.
using System.Collections;          // Provides support for managed container objects.
using System.Text;                 // Provides support for string builders.
using System.Data;                 // Provides managed type binding to common DB data types.
using System.Data.SqlClient;       // Provides type binding to Microsoft's native SQL server.
using System.ComponentModel;       // Provides run-time and design-time behavior of components and controls.
using System.IO;                   // Provides for reading and writing to streams and files.
using System.Runtime.Serialization;// Provides management for serializing objects.
using System.Xml.Serialization;    // Provides control over how objects are serialized as XML.



namespace ThreatModeling
{
  public class STRIDE : TMBaseDocumentObject
  {
    #region Constructors

    public STRIDE()
    :base()
    {
    }

    #endregion

    #region Exposed Members

    #region Public Properties

    public override bool HasValidSqlId
    {
      get { return _HasValidSqlId; }
      set { _HasValidSqlId = value; OnChanged(new EventArgs()); }
    }

    /// <summary>
    /// Read-only text form of the integer Id for the grid's ID column; XmlIgnore keeps this
    /// computed text out of the XML.
    /// </summary>
    [TmDgColumn("ID", 50, true)]
    [XmlIgnore]
    public string IdString
    {
      get { return _Id.ToString(); }
    }

    public override int Id
    {
      get { return _Id; }
      set { _Id = value; OnChanged(new EventArgs()); }
    }

    public override Guid Guid
    {
      get { return _Guid; }
      set { _Guid = value; OnChanged(new EventArgs()); }
    }

    public bool Spoofing
    {
      get { return _Spoofing; }
      set { _Spoofing = value; OnChanged(new EventArgs()); }
    }

    public bool Tampering
    {
      get { return _Tampering; }
      set { _Tampering = value; OnChanged(new EventArgs()); }
    }

    public bool Repudiation
    {
      get { return _Repudiation; }
      set { _Repudiation = value; OnChanged(new EventArgs()); }
    }

    public bool InformationDisclosure
    {
      get { return _InformationDisclosure; }
      set { _InformationDisclosure = value; OnChanged(new EventArgs()); }
    }

    public bool DenialOfService
    {
      get { return _DenialOfService; }
      set { _DenialOfService = value; OnChanged(new EventArgs()); }
    }

    public bool ElevationOfPrivilege
    {
      get { return _ElevationOfPrivilege; }
      set { _ElevationOfPrivilege = value; OnChanged(new EventArgs()); }
    }

    [XmlIgnore]
    public string StrideString
    {
      get 
      { 
        // One letter is appended per set flag, always in S, T, R, I, D, E order; for example
        // Spoofing and DenialOfService set gives "SD", and no flags set gives an empty string.
        string ret = "";
        if( Spoofing ) ret += "S";
        if( Tampering ) ret += "T";
        if( Repudiation ) ret += "R";
        if( InformationDisclosure ) ret += "I";
        if( DenialOfService ) ret += "D";
        if( ElevationOfPrivilege ) ret += "E";
        return ret; 
      }
    }

    #endregion

    #region Public Methods

    public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
    {
      // Ten parameters: the six flags, fk as the owning threat, fk2 as the threat model, and an
      // output @id of type UniqueIdentifier placed last.
      SqlParameter[] a=new SqlParameter[10];
      a[0] = new SqlParameter("@guid", _Guid);
      a[1] = new SqlParameter("@spoofing", _Spoofing);
      a[2] = new SqlParameter("@tampering", _Tampering);
      a[3] = new SqlParameter("@repudiation", _Repudiation);
      a[4] = new SqlParameter("@informationdisclosure", _InformationDisclosure);
      a[5] = new SqlParameter("@denialofservice", _DenialOfService);
      a[6] = new SqlParameter("@elevationofprivilege", _ElevationOfPrivilege);
      a[7] = new SqlParameter("@threat", fk);
      a[8] = new SqlParameter("@threatmodel", fk2);
      a[9] = CreateOutputParameter("@id",SqlDbType.UniqueIdentifier);

      return a;
    }

    public static STRIDE CreateFromRow( DataRow r )
    {
      STRIDE stride = new STRIDE();

      // Fields are assigned directly so loading raises no Changed events; a DBNull in any flag
      // column makes the bool cast throw InvalidCastException.
      stride._Spoofing = (bool)r["Spoofing"];
      stride._Tampering = (bool)r["Tampering"];
      stride._Repudiation = (bool)r["Repudiation"];
      stride._InformationDisclosure = (bool)r["InformationDisclosure"];
      stride._DenialOfService = (bool)r["DenialOfService"];
      stride._ElevationOfPrivilege = (bool)r["ElevationOfPrivilege"];
      
      // The row's ID column holds the Guid, while the integer Id keeps its default; HasValidSqlId
      // is set because the object now matches a stored record.
      stride._Guid = (Guid)r["ID"];
      stride._HasValidSqlId = true;

      return stride;
    }

    public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
    {
      // Nine parameters, the same as GetAsAdd except that @id carries the existing Guid as an
      // input instead of being an output.
      SqlParameter[] a = new SqlParameter[9];
      a[0] = new SqlParameter("@id", _Guid);
      a[1] = new SqlParameter("@spoofing", _Spoofing);
      a[2] = new SqlParameter("@tampering", _Tampering);
      a[3] = new SqlParameter("@repudiation", _Repudiation);
      a[4] = new SqlParameter("@informationdisclosure", _InformationDisclosure);
      a[5] = new SqlParameter("@denialofservice", _DenialOfService);
      a[6] = new SqlParameter("@elevationofprivilege", _ElevationOfPrivilege);
      a[7] = new SqlParameter("@threat", fk);
      a[8] = new SqlParameter("@threatmodel", fk2);

      return a;
    }

    /// <summary>
    /// maxlen is not applied; the letter string is at most six characters long.
    /// </summary>
    public override string GetSingleLineDisplayName( int maxlen)
    {
      return StrideString;
    }

    public override bool ResolveLinks(ThreatModel tm)
    {
      // STRIDE holds no links of its own, so it only runs the base resolution and reports success.
      base.ResolveLinks(tm);

      return true;
    }

    #endregion

    #endregion

    #region Members

    #region Fields

    /// <summary>
    /// All six flags start false, so a new instance's StrideString is empty.
    /// </summary>
    protected bool _Spoofing = false;
    protected bool _Tampering = false;
    protected bool _Repudiation = false;
    protected bool _InformationDisclosure = false;
    protected bool _DenialOfService = false;
    protected bool _ElevationOfPrivilege = false;
     
    #endregion

    #endregion
  }
}

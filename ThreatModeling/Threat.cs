/*
 * Represents one threat in a threat model: its name, text, mitigation and sign-off state, a STRIDE
 * and a DREAD record, child vulnerabilities, an optional investigation and threat tree, and
 * references to targets, entry points, use scenarios, external dependencies and security notes.
 * Child objects and list wrappers are wired so that their Changed events re-raise this threat's
 * Changed. The reference lists are kept out of XML and their Guids are written instead;
 * ResolveLinks turns stored Guids back into objects after loading, while RemoveHandler and the
 * owning model's removal events keep both sides in step. GetAsAdd, GetAsUpdate, CreateFromRow and
 * FillFromRow map the scalar fields to and from SQL Server.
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

using ThreatModeling.TT;


namespace ThreatModeling
{
  /// <summary>
  /// Threat Class
  /// </summary>
  [XmlInclude(typeof(Guid))]
  [XmlInclude(typeof(TT.ThreatTree))]
  [XmlInclude(typeof(STRIDE))]
  [XmlInclude(typeof(DREAD))]
  [XmlInclude(typeof(Vulnerability))]
  [XmlInclude(typeof(Investigation))]
  [TmDgTableName("Threats")]
  [TmDgColumnOrder("ID","Inactive","Mitigated","STRIDE","Signed Off","Name","Description")]
  [TmTreeViewInclude(NodeImageIndex.Threat, NodeType.Object, typeof(Threat))]
  public class Threat : TMBaseSignoffDocumentObject  
  {   
    #region Constructors

    /// <summary>
    /// Field initializers have already created the lists and the STRIDE record, so handlers can be
    /// attached here. The five reference lists report removals so the matching Guid list can drop
    /// the entry, and the vulnerability list reports additions and changes. The default DREAD is
    /// not subscribed here; only one assigned through Dread is.
    /// </summary>
    public Threat()
      : base()
    {
      cHandler = new EventHandler(ChangeHandler);
      aHandler = new ChangeListenerAddRemoveEventHandler(AddHandler);
      rHandler = new ChangeListenerAddRemoveEventHandler(RemoveHandler);
      (_ThreatTargets as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_EntryPoints as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingUseScenarios as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingExternalDependencies as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingExternalSecurityNotes as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_Vulnerabilities as ChangeListenerArrayList).ObjectAdded += aHandler;
      (_Vulnerabilities as ChangeListenerArrayList).Changed += cHandler;
      (_Vulnerabilities as ChangeListenerArrayList).Handler = cHandler;
      _StrideInfo.Changed += cHandler;
    }

    /// <summary>
    /// Same wiring as the parameterless constructor; String.Copy throws ArgumentNullException if
    /// Name or Description is null.
    /// </summary>
    public Threat(string Name, string Description)
      : base()
    {
      _Name = String.Copy(Name);
      _Description = String.Copy(Description);
      cHandler = new EventHandler(ChangeHandler);
      aHandler = new ChangeListenerAddRemoveEventHandler(AddHandler);
      rHandler = new ChangeListenerAddRemoveEventHandler(RemoveHandler);
      (_ThreatTargets as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_EntryPoints as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingUseScenarios as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingExternalDependencies as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_MitigatingExternalSecurityNotes as ChangeListenerArrayList).ObjectRemoved += rHandler;
      (_Vulnerabilities as ChangeListenerArrayList).ObjectAdded += aHandler;
      (_Vulnerabilities as ChangeListenerArrayList).Changed += cHandler;
      (_Vulnerabilities as ChangeListenerArrayList).Handler = cHandler;
      _StrideInfo.Changed += cHandler;
    }

    #endregion

    #region Exposed Members

    #region Public Properties

    /// <summary>
    /// Text of the integer Id for the grid's ID column; excluded from XML.
    /// </summary>
    [XmlIgnore]
    [TmDgColumn("ID", 60, true)]
    public string IdString
    {
      get { return _Id.ToString(); }
    }

    public override bool HasValidSqlId
    {
      get { return _HasValidSqlId; }
      set { _HasValidSqlId = value; OnChanged(new EventArgs()); }
    }

    public override Guid Guid
    {
      get { return _Guid; }
      set { _Guid = value; OnChanged(new EventArgs()); }
    }

    [TmDgColumn("Name", 120, false)]
    public string Name
    {
      get { return _Name; }
      // Setters copy through String.Copy, so a null value throws ArgumentNullException instead of
      // being stored.
      set { _Name = String.Copy(value); OnChanged(new EventArgs()); }
    }

    [TmDgColumn("Description", -2, false)]
    public string Description
    {
      get { return _Description; }
      set { _Description = String.Copy(value); OnChanged(new EventArgs()); }
    }

    public string History
    {
      get { return _History; }
      set { _History = String.Copy(value); OnChanged(new EventArgs()); }
    }

    [XmlIgnore]
    [TmDgColumn("STRIDE", 70, true)]
    public string StrideString
    {
      get { return _StrideInfo.StrideString; }
    }

    public STRIDE Stride
    {
      get { return _StrideInfo; }
      // The new record is subscribed so its flag edits bubble up; StrideString and ResetGuid read
      // this record without a null check, so it needs to stay non-null.
      set 
      { 
        _StrideInfo = value; 
        OnChanged(new EventArgs());
        if( value != null ) 
          value.Changed += cHandler;
      }
    }

    public DREAD Dread
    {
      get { return _DreadInfo; }
      set 
      { 
        _DreadInfo = value; 
        OnChanged(new EventArgs());
        if( value != null )
          value.Changed += cHandler;
      }
    }

    [XmlIgnore]
    [TmDgComboBoxColumn("Mitigated", 70, false, ComboValues = new object[] { "Yes", "No" })]
    public string MitigatedString
    {
      get { return !Mitigated ? "No" : "Yes"; }
      // Only the exact text "Yes" stores true; "yes", "No" or any other text stores false.
      set { bool v = false; if( value == "Yes" ) v = true; Mitigated = v; }
    }

    public bool Mitigated
    {
      get { return _Mitigated; }
      set { _Mitigated = value; OnChanged(new EventArgs()); }
    }

    public string MitigationExplanation
    {
      get { return _MitigationExplanation; }
      set { _MitigationExplanation = String.Copy(value); OnChanged(new EventArgs()); }
    }

    [TmTreeViewInclude(NodeImageIndex.Investigation, NodeType.Object, typeof(Investigation))]
    public Investigation MitigationInvestigation
    {
      get { return _MitigationInvestigation; }
      // Subscribes the ChangeHandler method directly rather than the stored cHandler delegate;
      // both relay to OnChanged.
      set 
      { 
        _MitigationInvestigation = value; 
        OnChanged(new EventArgs());
        if( value != null )
          value.Changed += ChangeHandler;
      }
    }

    public bool SignedOff
    {
      get { return _SignedOff; }
      set { _SignedOff = value; OnChanged(new EventArgs()); }
    }

    [TmDgComboBoxColumn("Signed Off", 70, false, ComboValues = new object[] { "Yes", "No" })]
    [XmlIgnore]
    public string SignedOffString
    {
      get { return !SignedOff ? "No" : "Yes"; }
      set { bool v = false; if( value == "Yes" ) v = true; SignedOff = v; }
    }

    public User SignedOffBy
    {
      get { return _SignedOffBy; }
      set { _SignedOffBy = value; OnChanged(new EventArgs()); }
    }

    public DateTime SignedOffDate
    {
      get { return _SignedOffDate; }
      set { _SignedOffDate = value; OnChanged(new EventArgs()); }
    }

    [TmTreeViewInclude(NodeImageIndex.ThreatTree, NodeType.Object, typeof(TT.ThreatTree))]
    public ThreatModeling.TT.ThreatTree AssociatedThreatTree
    {
      get { return _ThreatTree; }
      set 
      {  
        _ThreatTree = value; 
        OnChanged(new EventArgs());
        if( value != null )
          value.Changed += ChangeHandler;
      }
    }

    [XmlIgnore]
    public override ThreatModel OwningThreatModel
    {
      get { return base.OwningThreatModel; }
      // Detaches from the previous model's ObjectEvent before switching and attaches to the new
      // one, so only the current model's removals reach ObjectRemoved. The -= works with a fresh
      // delegate because delegates compare by target and method. The threat tree is moved to the
      // same model.
      set 
      { 
        if( OwningThreatModel != null ) OwningThreatModel.ObjectEvent -= new TMObjectEventHandler(OwningThreatModel_ObjectEvent);
        base.OwningThreatModel = value;
        if( _ThreatTree != null ) _ThreatTree.OwningThreatModel = value;
        if( OwningThreatModel != null ) OwningThreatModel.ObjectEvent += new TMObjectEventHandler(OwningThreatModel_ObjectEvent);
      }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(Vulnerability), "Vulnerabilities" )]
    [XmlArrayItem(typeof(Vulnerability))]
    public IList Vulnerabilities 
    {
      get { return _Vulnerabilities; }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ThreatTarget), "Threat Targets")]
    [XmlIgnore]
    public IList ThreatTargets
    {
      get { return _ThreatTargets; }
      // Copies the items into the existing list instead of replacing it, so the event
      // subscriptions made in the constructor stay attached.
      set 
      { 
        _ThreatTargets.Clear();
        foreach( object o in value )
        {
          _ThreatTargets.Add(o);
        }
      }
    }

    [XmlArrayItem(typeof(Guid))]
    public IList ThreatTargetGuids
    {
      // Merges the Guid of each current target into the stored list without duplicates, then
      // returns that list; entries leave it only through RemoveHandler. After XML loading the
      // targets list is empty but this list holds the saved Guids, e.g. [A], until ResolveLinks
      // adds target A; reading again still yields [A].
      get
      {
        foreach( TMBaseDocumentObject o in _ThreatTargets )
        {
          if( !_ThreatTargetGuids.Contains( o.Guid ) )
            _ThreatTargetGuids.Add( o.Guid );
        }

        return _ThreatTargetGuids;
      }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(EntryPoint), "Entry Points" )]
    [XmlIgnore]
    public IList EntryPoints
    {
      get { return _EntryPoints; }
      set 
      { 
        _EntryPoints.Clear();
        foreach( object o in value )
        {
          _EntryPoints.Add(o);
        }
      }
    }

    [XmlArrayItem(typeof(Guid))]
    public IList EntryPointGuids
    {
      // Same merge as ThreatTargetGuids, applied to entry points.
      get
      {
        foreach( TMBaseDocumentObject o in _EntryPoints )
        {
          if( !_EntryPointGuids.Contains( o.Guid ) )
            _EntryPointGuids.Add( o.Guid );
        }

        return _EntryPointGuids;
      }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(UseScenario), "Use Scenarios" )]
    [XmlIgnore]
    public IList MitigatingUseScenarios
    {
      get { return _MitigatingUseScenarios; }
      set 
      { 
        _MitigatingUseScenarios.Clear();
        foreach( object o in value )
        {
          _MitigatingUseScenarios.Add(o);
        }
      }
    }

    [XmlArrayItem(typeof(Guid))]
    public IList MitigatingUseScenarioGuids
    {
      get
      {
        foreach( TMBaseDocumentObject o in _MitigatingUseScenarios )
        {
          if( !_MitigatingUseScenarioGuids.Contains( o.Guid ) )
            _MitigatingUseScenarioGuids.Add( o.Guid );
        }

        return _MitigatingUseScenarioGuids;
      }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ExternalDependency), "External Dependencies" )]
    [XmlIgnore]
    public IList MitigatingExternalDependencies
    {
      get { return _MitigatingExternalDependencies; }
      set 
      { 
        _MitigatingExternalDependencies.Clear();
        foreach( object o in value )
        {
          _MitigatingExternalDependencies.Add(o);
        }
      }
    }

    [XmlArrayItem(typeof(Guid))]
    public IList MitigatingExternalDependencyGuids
    {
      get
      {
        foreach( TMBaseDocumentObject o in _MitigatingExternalDependencies )
        {
          if( !_MitigatingExternalDependencyGuids.Contains( o.Guid ) )
            _MitigatingExternalDependencyGuids.Add( o.Guid );
        }

        return _MitigatingExternalDependencyGuids;
      }
    }

    [TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ExternalSecurityNote), "External Security Notes" )]
    [XmlIgnore]
    public IList MitigatingExternalSecurityNotes
    {
      get { return _MitigatingExternalSecurityNotes; }
      set 
      { 
        _MitigatingExternalSecurityNotes.Clear();
        foreach( object o in value )
        {
          _MitigatingExternalSecurityNotes.Add(o);
        }
      }
    }

    [XmlArrayItem(typeof(Guid))]
    public IList MitigatingExternalSecurityNoteGuids
    {
      get
      {
        foreach( TMBaseDocumentObject o in _MitigatingExternalSecurityNotes )
        {
          if( !_MitigatingExternalSecurityNoteGuids.Contains( o.Guid ) )
            _MitigatingExternalSecurityNoteGuids.Add( o.Guid );
        }

        return _MitigatingExternalSecurityNoteGuids;
      }
    }

    #endregion

    #region Public Methods

    public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
    {
      ArrayList l = new ArrayList();
      l.Add(new SqlParameter("@guid", _Guid) );
      l.Add(new SqlParameter("@name", _Name) );
      l.Add(new SqlParameter("@description", _Description) );
      l.Add(new SqlParameter("@mitigation", _MitigationExplanation) );
      l.Add(new SqlParameter("@mitigated", _Mitigated) );
      l.Add(new SqlParameter("@threatmodel", fk) );
      l.Add(new SqlParameter("@myid", _Id) );
      l.Add(new SqlParameter("@inactive", _Inactive) );
      l.Add(CreateOutputParameter("@id", SqlDbType.UniqueIdentifier) );  

      return l.ToArray(typeof(SqlParameter)) as SqlParameter[];
    }

    /// <summary>
    /// Loads fields directly, raising no Changed events. Name and Description go through ToString,
    /// so a DBNull becomes empty text, while Mitigation is read with as string, so a DBNull yields
    /// null and String.Copy throws ArgumentNullException.
    /// </summary>
    public static Threat CreateFromRow( DataRow r )
    {
      Threat t = new Threat();
      t._Name = String.Copy( r["Name"].ToString() );
      t._Description = String.Copy( r["Description"].ToString() );
      t._Guid = (Guid)r["ID"];
      t._HasValidSqlId = true;
      t._Id = (int)r["MyId"];
      t._Inactive = (bool)r["Inactive"];
      t._Mitigated = (bool)r["Mitigated"];
      t._MitigationExplanation = String.Copy( (r["Mitigation"] as string) );

      return t;
    }

    public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
    {
      ArrayList l = new ArrayList();
      l.Add(new SqlParameter("@id", _Guid) );
      l.Add(new SqlParameter("@name", _Name) );
      l.Add(new SqlParameter("@description", _Description) );
      l.Add(new SqlParameter("@mitigation", _MitigationExplanation) );
      l.Add(new SqlParameter("@mitigated", _Mitigated) );
      l.Add(new SqlParameter("@threatmodel", fk) );
      l.Add(new SqlParameter("@myid", _Id) );
      l.Add(new SqlParameter("@inactive", _Inactive) );

      return l.ToArray(typeof(SqlParameter)) as SqlParameter[];
    }

    /// <summary>
    /// Applies the same column mapping as CreateFromRow to this existing instance, keeping its
    /// handlers and child objects and raising no Changed event.
    /// </summary>
    public void FillFromRow( DataRow dr )
    {
      _Name = String.Copy( dr["Name"].ToString() );
      _Description = String.Copy( dr["Description"].ToString() );
      _Guid = (Guid)dr["ID"];
      _HasValidSqlId = true;
      _Id = (int)dr["MyId"];
      _Inactive = (bool)dr["Inactive"];
      _Mitigated = (bool)dr["Mitigated"];
      _MitigationExplanation = String.Copy( (dr["Mitigation"] as string) );
    }

    /// <summary>
    /// maxlen is not applied; the full name is returned.
    /// </summary>
    public override string GetSingleLineDisplayName(int maxlen)
    {
      return _Name;
    }

    public override bool ResolveLinks(ThreatModel tm)
    {
      base.ResolveLinks (tm);
      bool bFoundAll = true;
      // Each stored Guid is looked up across the whole model. Guids with no match are skipped, and
      // a match of another type makes the cast throw InvalidCastException. The Guid lists are read
      // through their getters, which first merge in any objects already linked.
      foreach( Guid g in MitigatingExternalDependencyGuids )
      {
        ExternalDependency t = (ExternalDependency)tm.FindObject(g);
	if( t != null )
	  this.MitigatingExternalDependencies.Add(t);
      }

      foreach( Guid g in MitigatingExternalSecurityNoteGuids )
      {
        ExternalSecurityNote t = (ExternalSecurityNote)tm.FindObject(g);
	if( t != null )
	  this.MitigatingExternalSecurityNotes.Add(t);
      }

      foreach( Guid g in MitigatingUseScenarioGuids )
      {
        UseScenario t = (UseScenario)tm.FindObject(g);
	if( t != null )
	  this.MitigatingUseScenarios.Add(t);
      }

      foreach( Guid g in ThreatTargetGuids )
      {
        ThreatTarget t = (ThreatTarget)tm.FindObject(g);
	if( t != null )
	  this.ThreatTargets.Add(t);
      }

      foreach( Guid g in EntryPointGuids )
      {
        EntryPoint t = (EntryPoint)tm.FindObject(g);
	if( t != null )
	  this.EntryPoints.Add(t);
      }

      return (bFoundAll);
    }
    
    /// <summary>
    /// With Recurse, new Guids also go to the vulnerabilities, the investigation, the threat tree
    /// and the STRIDE record; the DREAD record and the referenced objects keep theirs.
    /// </summary>
    public override void ResetGuid(bool Recurse)
    {
      base.ResetGuid(Recurse);
      if( Recurse )
      {
        foreach( TMBaseDocumentObject o in _Vulnerabilities )
          o.ResetGuid(Recurse);
        if( MitigationInvestigation != null )
          MitigationInvestigation.ResetGuid(Recurse);
        if( AssociatedThreatTree != null )
          AssociatedThreatTree.ResetGuid(Recurse);
        _StrideInfo.ResetGuid(Recurse);
      }
    }

    /// <summary>
    /// Search order is this threat, then the vulnerabilities through the base list search, then the
    /// investigation compared by Guid only, then the threat tree's own FindObject. STRIDE and DREAD
    /// are not searched, and null comes back when nothing matches.
    /// </summary>
    public override TMBaseDocumentObject FindObject(Guid g)
    {
      if(g == _Guid)
        return this;

      TMBaseDocumentObject tdo = null;
      tdo = FindObject(_Vulnerabilities,g);
      if( tdo != null )
        return tdo;

      if( (_MitigationInvestigation != null) && (_MitigationInvestigation.Guid == g) )
        return _MitigationInvestigation;

      if( _ThreatTree != null )
      {
	tdo = (_ThreatTree as TT.ThreatTree).FindObject(g);
        if( tdo != null )
          return tdo;
      }
      
      return tdo;
    }

    #endregion

    #endregion

    #region Members

    #region Fields

    /// <summary>
    /// The delegates are created once and kept, so the same instances are attached to every list
    /// and child.
    /// </summary>
    protected EventHandler cHandler;
    protected ChangeListenerAddRemoveEventHandler aHandler;
    protected ChangeListenerAddRemoveEventHandler rHandler;

    protected string _Name = "";
    protected string _Description = "";

    protected string _History = "";

    /// <summary>
    /// Created along with the threat so StrideString and the constructor's subscription have an
    /// object to use.
    /// </summary>
    protected STRIDE _StrideInfo = new STRIDE();
    protected DREAD _DreadInfo = new DREAD();

    protected bool _Mitigated = false;
    protected string _MitigationExplanation = "";
    protected Investigation _MitigationInvestigation = null;

    /// <summary>
    /// Live reference lists use ChangeListenerArrayList so removals reach RemoveHandler; the plain
    /// Guid lists beside them hold what is serialized.
    /// </summary>
    protected ArrayList _ThreatTargets = new ChangeListenerArrayList();
    protected ArrayList _EntryPoints = new ChangeListenerArrayList();
    protected ArrayList _MitigatingUseScenarios = new ChangeListenerArrayList();
    protected ArrayList _MitigatingExternalDependencies = new ChangeListenerArrayList();
    protected ArrayList _MitigatingExternalSecurityNotes = new ChangeListenerArrayList();
    protected ArrayList _ThreatTargetGuids = new ArrayList();
    protected ArrayList _EntryPointGuids = new ArrayList();
    protected ArrayList _MitigatingUseScenarioGuids = new ArrayList();
    protected ArrayList _MitigatingExternalDependencyGuids = new ArrayList();
    protected ArrayList _MitigatingExternalSecurityNoteGuids = new ArrayList();

    protected ThreatModeling.TT.ThreatTree _ThreatTree = null;

    protected ArrayList _Vulnerabilities = new ChangeListenerArrayList();

    #endregion

    #region Protected Methods

    /// <summary>
    /// A new vulnerability receives this threat's STRIDE object itself, so flag edits made through
    /// either are seen by both, plus a back reference to this threat. Its DREAD is replaced by the
    /// threat's only when its Rating is exactly 0; a vulnerability rated 4.5 keeps its own.
    /// </summary>
    protected void AddHandler(object sender, ChangeListenerArrayListEventArgs e)
    {
      if( e.Tag is Vulnerability )
      {
        (e.Tag as Vulnerability).Stride = _StrideInfo;
        (e.Tag as Vulnerability).CorrespondingThreat = this;

        Vulnerability v = (e.Tag as Vulnerability);
        if ( v.Dread.Rating == (decimal)0 ) // if vuln's got no dread, use ours
            v.Dread = _DreadInfo;
      }
    }

    /// <summary>
    /// Picks the Guid list that matches the removed object's type and drops its Guid, keeping the
    /// serialized Guids in step with the live lists; any other type changes nothing. Without this
    /// the Guid merged in by the getter would survive, and ResolveLinks would add the object back.
    /// </summary>
    protected void RemoveHandler(object sender, ChangeListenerArrayListEventArgs e)
    {
      Guid g = Guid.Empty;
      ArrayList a = new ArrayList();
      if( e.Tag is ThreatTarget )
      {
        g = (e.Tag as ThreatTarget).Guid;
	a = _ThreatTargetGuids;
      }
      else if( e.Tag is EntryPoint )
      {
        g = (e.Tag as EntryPoint).Guid;
	a = _EntryPointGuids;
      }
      else if( e.Tag is UseScenario )
      {
        g = (e.Tag as UseScenario).Guid;
	a = _MitigatingUseScenarioGuids;
      }
      else if( e.Tag is ExternalDependency )
      {
        g = (e.Tag as ExternalDependency).Guid;
	a = _MitigatingExternalDependencyGuids;
      }
      else if( e.Tag is ExternalSecurityNote )
      {
        g = (e.Tag as ExternalSecurityNote).Guid;
	a = _MitigatingExternalSecurityNoteGuids;
      }
      else
      {
        return;
      }

      if( a.Contains(g) )
        a.Remove(g);
    }

    /// <summary>
    /// Pushes the given DREAD and the five flags, unchanged, to every vulnerability and, if
    /// present, to the threat tree, whose InitialDread is set first.
    /// </summary>
    public void UpdateChildDread( DREAD Dread, bool bD, bool bR, bool bE, bool bA, bool bDi )
    {
      foreach( Vulnerability v in _Vulnerabilities )
      {
        v.UpdateDread( Dread, bD, bR, bE, bA, bDi ) ;
      }

      if( _ThreatTree != null )
      {
        _ThreatTree.InitialDread = Dread;
        _ThreatTree.UpdateDread( Dread, bD, bR, bE, bA, bDi ) ;
      }
    }

    /// <summary>
    /// Relays any child's change as this threat's Changed, passing the original EventArgs on.
    /// </summary>
    protected void ChangeHandler(object sender, EventArgs e)
    {
      OnChanged(e);
    }

    /// <summary>
    /// Runs when the owning model removes an object. For an entry point it drops that point and
    /// every point in this threat's list that the removed point's FindChildEntryPoint returns;
    /// threat targets follow the same pattern.
    /// </summary>
    private void ObjectRemoved(TMBaseDocumentObject o)
    {
 	if( o is EntryPoint )
       	   {
		ArrayList l = new ArrayList();
		EntryPoint s = o as EntryPoint;
		if( _EntryPoints.Contains(o) )
			_EntryPoints.Remove(o);
		// Matches are gathered in a separate list and removed afterwards, because removing from an
		// ArrayList while enumerating it makes the enumerator throw InvalidOperationException.
		foreach( EntryPoint e in _EntryPoints)
            	{
			EntryPoint t = s.FindChildEntryPoint(e.Guid);
			if( t != null )
			l.Add(t);
            	}
		foreach(EntryPoint e in l )
		{

			_EntryPoints.Remove(e);    		 
		}
       	   }
	    
       	if( o is ThreatTarget )
       	   {
		ArrayList l = new ArrayList();
		ThreatTarget s = o as ThreatTarget;
		if( _ThreatTargets.Contains(o) )
			_ThreatTargets.Remove(o);
		foreach( ThreatTarget e in _ThreatTargets)
           	{
			ThreatTarget t = s.FindChildThreatTarget(e.Guid);
			if( t != null )
				l.Add(t);
            	}
		foreach(ThreatTarget e in l)
		{
			 _ThreatTargets.Remove(e);    		 
		}
       	   }
	    
      // Use scenarios, security notes and dependencies have no child lookup, so only the object
      // itself is removed.
      if( o is UseScenario )
        if( _MitigatingUseScenarios.Contains(o) )
          _MitigatingUseScenarios.Remove(o);
      if( o is ExternalSecurityNote )
        if( _MitigatingExternalSecurityNotes.Contains(o) )
          _MitigatingExternalSecurityNotes.Remove(o);
      if( o is ExternalDependency )
        if( _MitigatingExternalDependencies.Contains(o) )
          _MitigatingExternalDependencies.Remove(o);
    }


    private void OwningThreatModel_ObjectEvent(object sender, TMObjectEventArgs e)
    {
      // Only ObjectRemoved is acted on; all other model actions are ignored.
      switch( e.Action )
      {
        case TMObjectAction.ObjectRemoved:
          ObjectRemoved(e.ChangedObject);
        break;
        default:break;
      }
    }
   

    /// <summary>
    /// Items other than o are asked to remove o from their own children, while items equal to o are
    /// collected and removed after the loop, for the same enumeration reason.
    /// </summary>
    private void RemoveObject(object o, ArrayList al, bool Recurse)
    {
      ArrayList t = new ArrayList();
      foreach( TMBaseDocumentObject x in al )
      {
        if( x != o )
          x.RemoveObject(o, Recurse);
        else
          t.Add(o);
      }

      foreach( TMBaseDocumentObject x in t )
      {
        al.Remove(x);
      }
    }

    /// <summary>
    /// Removes o from the vulnerabilities and their children, then from the threat tree and
    /// investigation. When o is the tree or the investigation itself, the property is set to null,
    /// which raises Changed. The reference lists are not touched here; ObjectRemoved handles them.
    /// </summary>
    public override void RemoveObject (object o, bool Recurse)
    {
      ArrayList al = null;
      
      al = _Vulnerabilities;
      RemoveObject(o,al,Recurse);

      if( o == _ThreatTree )
        AssociatedThreatTree = null;
      else if( _ThreatTree != null )
        _ThreatTree.RemoveObject(o,Recurse);

      if( o == _MitigationInvestigation )
        MitigationInvestigation = null;
      else if( _MitigationInvestigation != null )
        _MitigationInvestigation.RemoveObject(o,Recurse);
    }

    #endregion
 
    #endregion
  }
}

/*
 * Holds one threat model document: its title, version, ownership and signoff data, plus ten
 * change-tracking lists of child items, including entry points, threats and data flow diagrams.
 * Both constructors hook every list's change, add and remove events, so edits anywhere below this
 * object come back up as OnChanged and OnObjectEvent notifications. Property setters also raise
 * ObjectChanged and set a dirty flag. Database rows come in through CreateFromRow or FillFromRow,
 * and saves go out as parameter arrays from GetAsAdd and GetAsUpdate. AddNew and RemoveObject pick
 * the target list by the object's exact type, hand out the lowest free numeric Id, and only mark
 * inactive any object that is already in the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

using ThreatModeling.DataFlowDiagram;
using ThreatModeling.Info;
using ThreatModeling.TypeConverters;

namespace ThreatModeling
{
	/// <summary>
	/// A threat model document with its background information, entry points,
	/// assets, threats and data flow diagrams.
	/// </summary>
	[TmTreeViewInclude ( NodeImageIndex.ThreatModel, NodeType.Object, typeof(ThreatModel) )]
	[TmDgTableName( "Threat Models" )]
	[XmlInclude (typeof(ThreatModeling.Info.Product))]
	[XmlInclude (typeof(User))]
	[XmlInclude (typeof(Threat))]
	[XmlInclude (typeof(GuidIdPair))]
	[XmlInclude (typeof(ThreatModeling.Info.FeatureArea))]
	[XmlInclude (typeof(EntryPoint))]
	[XmlInclude (typeof(TrustLevel))]
	[XmlInclude (typeof(ThreatTarget))]
	[XmlInclude (typeof(ExternalDependency))]
	[XmlInclude (typeof(ImplementationAssumption))]
	[XmlInclude (typeof(UseScenario))]
	[XmlInclude (typeof(ExternalSecurityNote))]
	[XmlInclude (typeof(InternalSecurityNote))]
	[XmlInclude (typeof(ThreatModeling.DataFlowDiagram.DFD))]
	[XmlInclude (typeof(IThreatModelConfig))]
	[TypeConverter(typeof(ThreatModelSummaryTypeConverter))]
	public class ThreatModel : TMBaseSignoffDocumentObject, ITMChangeableObject
	{		
		/// <summary>
		/// One delegate wrapping ChangeHandler, created in each constructor and given to all ten
		/// child lists both as a Changed subscriber and as their Handler, so a change in any list
		/// reaches OnChanged on this model.
		/// </summary>
		protected EventHandler cHandler;

		protected string _Name = "";
		[Category("Properties"), Description("The title of this threat model")]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				// String.Copy throws ArgumentNullException on null, so Name cannot be set to null;
				// after storing, the setter raises the general Changed notification and then
				// ObjectChanged with the property name and new value, which also marks the model
				// dirty.
				_Name = String.Copy(value);
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Name", _Name));
			}
		}

		/// <summary>
		/// _Description backs the Description property further down; the Product property right
		/// below is backed by _Product, declared after it.
		/// </summary>
		protected string _Description = "";
		[Category("Properties"), Description("The product this threat model is attached to")]
		public string Product
		{
			get
			{
				return _Product;
			}
			set
			{
				// Unlike Name, Product is stored without String.Copy, so a null value is accepted
				// here, although the two-argument constructor copies it and so rejects null.
				_Product = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Product", _Product));
			}
		}

		protected string _History = "";
		protected string _Product = "";
		[TmDgColumn("Signed Off", 70, true)]
		[XmlIgnore]
		public string SignedOffString
		{
			get
			{
				// _SignedOff and _SignedOffBy are not declared in this class and come from the
				// signoff base class; the grid shows the signer's database name when signed off,
				// and the literal "No" otherwise.
				if ( _SignedOff )
					return _SignedOffBy.NameInDb;
				else
					return "No";
			}
			// Assignments are discarded: the column text comes only from the signoff state, and
			// XmlIgnore keeps it out of serialized output.
			set
			{
			}
		}
		protected string _Participants = "";
		protected DateTime _SignedOfDate;

		protected ThreatModeling.Info.Milestone _Milestone = null;
		protected ThreatModeling.Info.FeatureArea _Feature = null;
		protected int _SqlIdOfFeature = 0;

		[Category("Properties"), Description("The feature area this threat model is attached to")]
		[BrowsableAttribute ( false )]
		public string FeatureArea
		{
			get
			{
				return _Feature.Name;
			}
		}

		[Category("Properties"), Description("An optional description of this threat model")]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				// Same pattern as Name: null is rejected by String.Copy, then Changed and
				// ObjectChanged fire in that order.
				_Description = String.Copy(value);
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Description", _Description));
			}
		}
		[Category("Properties"), Description("The milestone that this threat model is attached to")]
		public ThreatModeling.Info.Milestone Milestone
		{
			get
			{
				return _Milestone;
			}
			set
			{
				// Milestone holds a live object that GetAsAdd and GetAsUpdate read; the row
				// loaders record only MilestoneGuid, so after a database load this stays null
				// until something assigns it.
				_Milestone = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Milestone", _Milestone));
			}
		}
		[TmDgColumn("Milestone", 50, true)]
		[XmlIgnore]
		public string MilestoneString
		{
			get
			{
				// Grid text: the milestone's name, or "undefined" when no milestone object is
				// attached, which is the case right after a database load.
				if ( _Milestone != null )
					return _Milestone.Name;
				else
					return "undefined";
			}
			set
			{
			}
		}

		[Category("Properties"), Description("The people that participated in creating this threat model")]
		public string Participants
		{
			get
			{
				return _Participants;
			}
			set
			{
				_Participants = String.Copy(value);
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Participants", _Participants));
			}
		}
		/// <summary>
		/// Defaults to 1.00: this decimal constructor takes the low, mid and high 32-bit words, a
		/// sign flag and a scale, so 100 with scale 2 means 100 / 10^2.
		/// </summary>
		protected decimal _Version = new decimal( 100, 0, 0, false, 2 );
		/// <summary>
		/// Owner and Reviewer are live user objects whose NameInDb goes into the save parameters;
		/// rows loaded from the database fill only OwnerNameInDb and ReviewerNameInDb.
		/// </summary>
		protected User _Owner = null;
		protected User _Reviewer = null;
		[Category("Properties"), Description("The person who is the owner and main contact for this threat model")]
		public User Owner
		{
			get
			{
				return _Owner;
			}
			set
			{
				_Owner = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Owner", _Owner));
			}
		}
		[Category("Properties"), Description("The person who is primary reviewer for this threat model")]
		public User Reviewer
		{
			get
			{
				return _Reviewer;
			}
			set
			{
				_Reviewer = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Reviewer", _Reviewer));
			}
		}
		[Category("Properties"), Description("The version of this threat model")]
		public decimal Version
		{
			get
			{
				return _Version;
			}
			set
			{
				_Version = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Version", _Version));
			}
		}

		[TmDgColumn("ID", 50, true)]
		[XmlIgnore]
		public string IdString
		{
			get
			{
				// Grid ID column text: the numeric Id once the model is tied to a database row,
				// otherwise "undefined", even when _Id already holds a number.
				if ( _HasValidSqlId )
					return _Id.ToString();
				else
					return "undefined";
			}
			set
			{
			}
		}

    /// <summary>
    /// The ID as it appears in the database for this entry
    /// </summary>
    [BrowsableAttribute ( false )]
		public override int Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// Id is the short number shown to users, separate from the Guid that identifies
				// the row; GetAsAdd and GetAsUpdate send it as @myid.
				_Id = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Id", _Id));
			}
		}
    /// <summary>
    /// Records if this object is using an actual database ID or just the default generated one
    /// </summary>
    [BrowsableAttribute ( false )]
		public override bool HasValidSqlId
		{
			get
			{
				return _HasValidSqlId;
			}
			set
			{
				// RemoveObject checks this flag on child objects to decide between setting
				// Inactive and removing from the list; for the model itself, the row loaders set
				// the backing field directly.
				_HasValidSqlId = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "HasValidSqlId", _HasValidSqlId));
			}
		}

		/// <summary>
		/// The GUID for this object. Used internally to relate ojects together
		/// in a database enviroment.
		/// </summary>
		[BrowsableAttribute ( false )]
		public override Guid Guid
		{
			get
			{
				return _Guid;
			}
			set
			{
				// Changing the Guid changes which row an update targets, because GetAsUpdate sends
				// _Guid as @id.
				_Guid = value;
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "Guid", _Guid));
			}
		}

		[BrowsableAttribute ( false )]
		public string History
		{
			get
			{
				return _History;
			}
			set
			{
				_History = String.Copy(value);
				OnChanged(new EventArgs());
				OnObjectChanged(new ObjectChangeEventArgs(this, "History", _History));
			}
		}

		[XmlIgnore]
		public string OwnerNameInDb
		{
			get
			{
				// Owner name as read from the OwnedBy column; it is read-only, left out of XML,
				// and stays empty for models not built from a row.
				return _OwnerNameInDb;
			}
		}

		[XmlIgnore]
		public string ReviewerNameInDb
		{
			get
			{
				return _ReviewerNameInDb;
			}
		}

		[XmlIgnore]
		public Guid MilestoneGuid
		{
			get
			{
				// Milestone Guid from the row; Guid.Empty when the Milestone column was null or
				// the model was not loaded from the database.
				return _MilestoneGuid;
			}
		}

		protected string _OwnerNameInDb = "";
		protected string _ReviewerNameInDb = "";
		protected Guid _MilestoneGuid = Guid.Empty;

    /// <summary>
    /// All use scenarios used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(UseScenario))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Background Information", NodeType.Array, typeof(UseScenario), "Use Scenarios" )]
    public IList UseScenarios
    {
      // Each child list has only a getter, so callers add and remove through the returned live
      // list; XmlSerializer fills such get-only IList properties by calling Add on the existing
      // instance, which keeps the event wiring set up in the constructor.
      get
      {
        return _UseScenarios;
      }
    }
    /// <summary>
    /// All external dependencies used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(ExternalDependency))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Background Information", NodeType.Array, typeof(ExternalDependency), "External Dependencies" )]
    public IList ExternalDependencies
    {
      get
      {
        return _ExternalDependencies;
      }
    }
    /// <summary>
    /// All implementation assumptions used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(ImplementationAssumption))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Background Information", NodeType.Array, typeof(ImplementationAssumption), "Implementation Assumptions" )]
    public IList ImplementationAssumptions
    {
      get
      {
        return _ImplementationAssumptions;
      }
    }
    /// <summary>
    /// All external security notes used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(ExternalSecurityNote))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Background Information", NodeType.Array, typeof(ExternalSecurityNote), "External Security Notes" )]
    public IList ExternalSecurityNotes
    {
      get
      {
        return _ExternalSecurityNotes;
      }
    }
    /// <summary>
    /// All internal security notes used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(InternalSecurityNote))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Background Information", NodeType.Array, typeof(InternalSecurityNote), "Internal Security Notes" )]
    public IList InternalSecurityNotes
    {
      get
      {
        return _InternalSecurityNotes;
      }
    }
    /// <summary>
    /// All entry points used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(EntryPoint))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Entry Points and Assets", NodeType.Array, typeof(EntryPoint), "Entry Points" )]
    public IList EntryPoints
    {
      get
      {
        return _EntryPoints;
      }
    }
    /// <summary>
    /// Private function used to collapse entry points
    /// </summary>
    /// <param name="EntryPoints"></param>
    /// <param name="Collapsed"></param>
    /// <param name="ParentId"></param>
    private void RecurseCollapseEntryPoints ( ArrayList EntryPoints, ArrayList Collapsed, string ParentId )
    {
      // Depth-first: each entry point is recorded before its children, with a dotted path built
      // from the parent's path. With ParentId "3", an entry point with Id 1 becomes "3.1" and its
      // child with Id 2 becomes "3.1.2".
      foreach ( EntryPoint e in EntryPoints )
      {
        GuidIdPair p = new GuidIdPair();
        p.Guid = e.Guid;
        p.Id = ParentId + "." + e.Id.ToString();
        Collapsed.Add ( p );
        RecurseCollapseEntryPoints ( e.ChildEntryPoints as ArrayList, Collapsed, p.Id );
      }
    }
    /// <summary>
    /// All trust levels used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(TrustLevel))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Entry Points and Assets", NodeType.Array, typeof(TrustLevel), "Trust Levels" )]
    public IList TrustLevels
    {
      get
      {
        return _TrustLevels;
      }
    }
    /// <summary>
    /// All threat targets used in context by this threat model
    /// </summary>
    [XmlArrayItem(typeof(ThreatTarget))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Entry Points and Assets", NodeType.Array, typeof(ThreatTarget), "Protected Resources" )]
    public IList ThreatTargets
    {
      get
      {
        return _ThreatTargets;
      }
    }
    /// <summary>
    /// All DFDs attached to this threat model
    /// </summary>
    [XmlArrayItem(typeof(ThreatModeling.DataFlowDiagram.DFD))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, "Entry Points and Assets", NodeType.Array, typeof(ThreatModeling.DataFlowDiagram.DFD), "Data Flow Diagrams" )]
    public IList DFDs
    {
      get
      {
        return _DFDs;
      }
    }

    /// <summary>
    /// All the threats in this threat model
    /// </summary>
    [XmlArrayItem(typeof(Threat))]
    [TmTreeViewInclude ( NodeImageIndex.Multi, NodeType.Array, typeof(Threat), "Threats" )]
    public IList Threats
    {
      get
      {
        return _Threats;
      }
    }

    /// <summary>
    /// Each list is created once per instance; the constructors subscribe to its events and the
    /// properties hand out this same instance, and no code here replaces it.
    /// </summary>
    protected ChangeListenerArrayList _EntryPoints = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _TrustLevels = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _ThreatTargets = new ChangeListenerArrayList ();

    protected ChangeListenerArrayList _ExternalDependencies = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _ImplementationAssumptions = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _UseScenarios = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _InternalSecurityNotes = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _ExternalSecurityNotes = new ChangeListenerArrayList ();

    protected ChangeListenerArrayList _Threats = new ChangeListenerArrayList ();
    protected ChangeListenerArrayList _DFDs = new ChangeListenerArrayList ();

    protected IThreatModelConfig _Config = null;
    public IThreatModelConfig Configuration
    {
      get
      {
        return _Config;
      }
    }

    /// <summary>
    /// Dirty flag behind ITMChangeableObject.Changed: set by OnObjectChanged on any property
    /// change, cleared by RecursiveUnchanged or the interface setter. Changes inside child lists go
    /// through ChangeHandler to OnChanged and do not set it.
    /// </summary>
    private bool _Changed = false;
		
		///
		/// Construction
		///
		public ThreatModel()
		{
			// cHandler must exist before it is attached; each list gets it both as an event
			// subscriber and through its Handler property.
			cHandler = new EventHandler(this.ChangeHandler);
			_InternalSecurityNotes.Changed += cHandler;
			_InternalSecurityNotes.Handler = cHandler;
			_EntryPoints.Changed += cHandler;
			_EntryPoints.Handler = cHandler;
			_TrustLevels.Changed += cHandler;
			_TrustLevels.Handler = cHandler;
			_ThreatTargets.Changed += cHandler;
			_ThreatTargets.Handler = cHandler;
			_ExternalDependencies.Changed += cHandler;
			_ExternalDependencies.Handler = cHandler;
			_ImplementationAssumptions.Changed += cHandler;
			_ImplementationAssumptions.Handler = cHandler;
			_UseScenarios.Changed += cHandler;
			_UseScenarios.Handler = cHandler;
			_ExternalSecurityNotes.Changed += cHandler;
			_ExternalSecurityNotes.Handler = cHandler;
			_Threats.Changed += cHandler;
			_Threats.Handler = cHandler;
			_DFDs.Changed += cHandler;
			_DFDs.Handler = cHandler;

			// Remove and add events from every list are forwarded as TMObjectEventArgs that carry
			// the sending list, so listeners learn which collection changed.
			_EntryPoints.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_TrustLevels.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ThreatTargets.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ExternalDependencies.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ImplementationAssumptions.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_UseScenarios.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_InternalSecurityNotes.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ExternalSecurityNotes.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_Threats.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_DFDs.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );

			// On add, entry points and threat targets also get their IdPath reset to their own Id.
			_EntryPoints.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_TrustLevels.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ThreatTargets.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ExternalDependencies.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ImplementationAssumptions.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_UseScenarios.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_InternalSecurityNotes.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ExternalSecurityNotes.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_Threats.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_DFDs.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
		}

		/// <summary>
		/// Neither constructor calls the other, so this one repeats the full wiring after copying
		/// the name and product, and any change to the wiring must be made in both; String.Copy
		/// throws ArgumentNullException if either argument is null.
		/// </summary>
		public ThreatModel ( string Name, string Product )
		{
			_Name = String.Copy(Name);
			_Product = String.Copy(Product);

			cHandler = new EventHandler(this.ChangeHandler);
			_InternalSecurityNotes.Changed += cHandler;
			_InternalSecurityNotes.Handler = cHandler;
			_EntryPoints.Changed += cHandler;
			_EntryPoints.Handler = cHandler;
			_TrustLevels.Changed += cHandler;
			_TrustLevels.Handler = cHandler;
			_ThreatTargets.Changed += cHandler;
			_ThreatTargets.Handler = cHandler;
			_ExternalDependencies.Changed += cHandler;
			_ExternalDependencies.Handler = cHandler;
			_ImplementationAssumptions.Changed += cHandler;
			_ImplementationAssumptions.Handler = cHandler;
			_UseScenarios.Changed += cHandler;
			_UseScenarios.Handler = cHandler;
			_ExternalSecurityNotes.Changed += cHandler;
			_ExternalSecurityNotes.Handler = cHandler;
			_Threats.Changed += cHandler;
			_Threats.Handler = cHandler;
			_DFDs.Changed += cHandler;
			_DFDs.Handler = cHandler;

			_EntryPoints.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_TrustLevels.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ThreatTargets.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ExternalDependencies.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ImplementationAssumptions.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_UseScenarios.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_InternalSecurityNotes.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_ExternalSecurityNotes.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_Threats.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );
			_DFDs.ObjectRemoved += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectRemoved );

			_EntryPoints.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_TrustLevels.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ThreatTargets.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ExternalDependencies.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ImplementationAssumptions.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_UseScenarios.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_InternalSecurityNotes.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_ExternalSecurityNotes.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_Threats.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
			_DFDs.ObjectAdded += new ChangeListenerAddRemoveEventHandler ( ThreatModel_ObjectAdded );
		}

		/// <summary>
		/// Called as part of the interface used by SqlEase to parameterize an Add
		/// operation of an object. See SqlEase documentation for details.
		/// </summary>
		/// <param name="fk"></param>
		/// <returns></returns>
		public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
		{
			// Parameters bind by name to the insert command, so these names must match it; the
			// model's Guid goes in as @guid, and @id is a UniqueIdentifier output parameter added
			// last.
			ArrayList l = new ArrayList();
			l.Add( new SqlParameter("@guid", _Guid ));
			
			l.Add( new SqlParameter("@name", _Name ));
			l.Add( new SqlParameter("@description", _Description ));
			l.Add( new SqlParameter("@product", _Product ));
			// Version is sent as text, for example "1.00" for the default, and the row loaders
			// read it back through double.Parse.
			l.Add( new SqlParameter("@version", _Version.ToString() ));
			l.Add( new SqlParameter("@myid", _Id ));
			l.Add( new SqlParameter("@inactive", _Inactive ));
			
			// The milestone, owner and reviewer parameters are added only when those objects are
			// set, so the parameter count varies; with none set, the command gets no @milestone,
			// @owner or @reviewer at all.
			if ( _Milestone != null )
				l.Add( new SqlParameter("@milestone", _Milestone.Guid ));
			
			l.Add( new SqlParameter("@participants", _Participants ));

			if ( _Owner != null )
				l.Add( new SqlParameter("@owner", _Owner.NameInDb ));
			if ( _Reviewer != null )
				l.Add( new SqlParameter("@reviewer", _Reviewer.NameInDb ));
			
			// Output parameter for the identifier the database returns; CreateOutputParameter
			// comes from the base class.
			l.Add( CreateOutputParameter ( "@id", SqlDbType.UniqueIdentifier ) );

			return (SqlParameter[]) l.ToArray(typeof(SqlParameter));

		}
		/// <summary>
		/// Take a datarow representation of a ThreatModel and create a live object
		/// of it. This is a convenience method that is not reentrant.
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		static public ThreatModel CreateFromRow ( System.Data.DataRow r )
		{
			// Built through the parameterless constructor so the list events are wired; the fields
			// below are then written directly, which raises no Changed or ObjectChanged events.
			ThreatModel tm1 = new ThreatModel();

			tm1._Name = String.Copy((string)r["Name"]);
			tm1._Description = String.Copy((string)r["Description"]);
			tm1._Product = String.Copy((string)r["Product"]);
			// The ID column holds the row Guid and MyId holds the short numeric Id; HasValidSqlId
			// is set because the object now matches a stored row.
			tm1._Guid = (Guid) r["ID"];
			tm1._HasValidSqlId = true;
			tm1._SignedOff = (bool) r["SignedOff"];
			tm1._History = String.Copy((string)r["History"]);
			// Version passes through its text and double.Parse before becoming decimal, so a
			// stored 1.5 reads as "1.5", then 1.5, then 1.5m. Only Version, MyId and Milestone are
			// checked for DBNull; the other columns are cast directly and must hold values of the
			// expected types.
			if ( r["Version"] is System.DBNull == false )
				tm1._Version = (decimal) double.Parse(r["Version"].ToString());
			if ( r["MyId"] is System.DBNull == false )
				tm1._Id = (int) r["MyId"];
			tm1._Inactive = (bool) r["Inactive"];
			tm1._Participants = (string) r["Participants"];
			// Owner, reviewer and milestone are kept only as two names and a Guid; the Owner,
			// Reviewer and Milestone properties stay null after loading.
			tm1._OwnerNameInDb = (string) r["OwnedBy"];
			tm1._ReviewerNameInDb = (string) r["ReviewedBy"];
			if ( r["Milestone"] is System.DBNull == false )
				tm1._MilestoneGuid = (Guid) r["Milestone"];

			return tm1;
		}
		/// <summary>
		/// Called as part of the interface used by SqlEase to parameterize an
		/// update operation on the database. See SqlEase documentation for 
		/// details.
		/// </summary>
		/// <param name="fk"></param>
		/// <returns></returns>
		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			// Same parameters as GetAsAdd, except that the Guid is sent as @id to pick the row and
			// no output parameter is added.
			ArrayList l = new ArrayList();
			l.Add( new SqlParameter("@id", _Guid ));
			
			l.Add( new SqlParameter("@name", _Name ));
			l.Add( new SqlParameter("@description", _Description ));
			l.Add( new SqlParameter("@product", _Product ));
			l.Add( new SqlParameter("@version", _Version.ToString() ));
			l.Add( new SqlParameter("@myid", _Id ));
			l.Add( new SqlParameter("@inactive", _Inactive ));

			if ( _Milestone != null )
				l.Add( new SqlParameter("@milestone", _Milestone.Guid ));

			l.Add( new SqlParameter("@participants", _Participants ));
			
			if ( _Owner != null )
				l.Add( new SqlParameter("@owner", _Owner.NameInDb ));
			if ( _Reviewer != null )
				l.Add( new SqlParameter("@reviewer", _Reviewer.NameInDb ));

			return (SqlParameter[]) l.ToArray(typeof(SqlParameter));
		}
		/// <summary>
		/// Used by SqlEase to construct objects from an existing SQL database.
		/// See SqlEase documentation for details.
		/// </summary>
		/// <param name="r"></param>
		public void FillFromRow ( System.Data.DataRow r )
		{
			// Makes the same field assignments as CreateFromRow on an existing instance, so both
			// must change together when columns change; list contents and any Owner, Reviewer or
			// Milestone objects already set are left as they are.
			_Name = String.Copy((string)r["Name"]);
			_Description = String.Copy((string)r["Description"]);
			_Product = String.Copy((string)r["Product"]);
			_Guid = (Guid) r["ID"];
			_HasValidSqlId = true;
			_SignedOff = (bool) r["SignedOff"];
			_History = String.Copy((string)r["History"]);
			if ( r["Version"] is System.DBNull == false )
				_Version = (decimal) double.Parse(r["Version"].ToString());
			if ( r["MyId"] is System.DBNull == false )
				_Id = (int) r["MyId"];
			_Inactive = (bool) r["Inactive"];
			_Participants = (string) r["Participants"];
			_OwnerNameInDb = (string) r["OwnedBy"];
			_ReviewerNameInDb = (string) r["ReviewedBy"];
			if ( r["Milestone"] is System.DBNull == false )
				_MilestoneGuid = (Guid) r["Milestone"];
		}
		/// <summary>
		/// Duplicate one existing threat model into another.
		/// </summary>
		/// <param name="tm">The source threat model</param>
		public void Copy ( ThreatModel tm )
		{
			// Copies scalar fields and references only. Owner, Reviewer and Milestone end up
			// shared with the source, the Guid is copied so both models name the same row until
			// ResetGuid is called, and no child list is copied. Fields are written directly, so no
			// change events fire.
			_Name = String.Copy(tm._Name);
			_Description = String.Copy(tm._Description);
			_Product = String.Copy(tm._Product);
			_Id = tm._Id;
			_SignedOff = tm._SignedOff;
			_History = String.Copy(tm._History);
			_Version = tm._Version;
			_Guid = tm._Guid;
			_Inactive = tm._Inactive;
			_Participants = tm._Participants;
			_Owner = tm._Owner;
			_Reviewer = tm._Reviewer;
			_Milestone = tm._Milestone;
		}
    /// <summary>
    /// Used when enumerating through all the threats
    /// </summary>
    /// <returns></returns>
    public IList GetThreatsList()
		{
      // Returns the live threat list, the same instance as Threats, so changes made through it
      // change the model directly.
      return _Threats;
    }

    /// <summary>
    /// Removes the object from the given list, or passes the removal on
    /// to every other object in that list.
    /// </summary>
    /// <param name="o"></param>
    /// <param name="al"></param>
    private void RemoveObject ( object o, ArrayList al, bool Recurse )
    {
      // Matches are collected first and removed after the loop, because removing from an ArrayList
      // while foreach enumerates it throws InvalidOperationException. Items that are not the
      // target get the request through their own RemoveObject, so nested children are searched
      // too; this path removes outright and does not call OnObjectEvent itself.
      ArrayList r = new ArrayList();
      foreach ( TMBaseDocumentObject to in al )
      {
        // The comparison is by reference, so an equal but distinct object is not matched.
        if ( to == o )
          r.Add ( o );
        else
          to.RemoveObject ( o, Recurse );
      }
      foreach ( TMBaseDocumentObject to in r )
      {
        al.Remove ( to );
      }
    }
    /// <summary>
    /// Recursively called RemoveObject operation to traverse
    /// the entire threat model for an object.
    /// </summary>
    /// <param name="o"></param>
    public override void RemoveObject ( object o, bool Recurse )
    {
      // Visits every child list in a fixed order, so an object that sits in several lists is taken
      // out of each one it appears in.
      ArrayList al = null;

      al = _UseScenarios;
      RemoveObject ( o, al, Recurse );

      al = _ExternalDependencies;
      RemoveObject ( o, al, Recurse );

      al = _ExternalSecurityNotes;
      RemoveObject ( o, al, Recurse );

      al = _InternalSecurityNotes;
      RemoveObject ( o, al, Recurse );

      al = _ImplementationAssumptions;
      RemoveObject ( o, al, Recurse );

      al = _TrustLevels;
      RemoveObject ( o, al, Recurse );

      al = _EntryPoints;
      RemoveObject ( o, al, Recurse );

      al = _ThreatTargets;
      RemoveObject ( o, al, Recurse );

      al = _Threats;
      RemoveObject ( o, al, Recurse );

      al = _DFDs;
      RemoveObject ( o, al, Recurse );
    } 
    /// <summary>
    /// Use non-recursive remove operation to delete a subtype from this
    /// ThreatModel. Called from any GUI section that does not want to 
    /// recursively find the subtype and wishes to send a parent pointer
    /// to get to their array.
    /// </summary>
    /// <param name="o">Object to remove</param>
    /// <param name="il">The array where the object should reside, typically
    /// a subitem of this object</param>
    /// <returns></returns>
    public bool RemoveObject ( object o, IList il )
    {
      ArrayList al = null;

      // The list is chosen by exact runtime type, so a subclass of any listed type matches no
      // branch and the call returns false. Vulnerabilities and investigations have no list on the
      // model and depend on il, so a null il yields false for them.
      if ( o.GetType() == typeof(UseScenario )) 
        al = _UseScenarios;
      else if ( o.GetType() == typeof(ExternalDependency )) 
        al = _ExternalDependencies;
      else if ( o.GetType() == typeof(ExternalSecurityNote )) 
        al = _ExternalSecurityNotes;
      else if ( o.GetType() == typeof(InternalSecurityNote )) 
        al = _InternalSecurityNotes;
      else if ( o.GetType() == typeof(ImplementationAssumption )) 
        al = _ImplementationAssumptions;
      else if ( o.GetType() == typeof(TrustLevel )) 
        al = _TrustLevels;
      else if ( o.GetType() == typeof(EntryPoint ) )
      {
        // For entry points an explicit il wins; otherwise the top-level list is checked, then each
        // top-level entry point is asked for the parent holding the Guid. The loop does not stop
        // at the first hit, so the last top-level branch that reports a parent decides the list.
        if ( il != null )
          al = il as ArrayList;
        else
        {
          if ( _EntryPoints.Contains ( o ) )
            al = _EntryPoints;
          else
            foreach ( EntryPoint ep in _EntryPoints )
            {
              EntryPoint pep = ep.FindParentEntryPoint( ( o as TMBaseDocumentObject ) .Guid );
              if ( pep != null )
                al = pep.ChildEntryPoints as ArrayList;
            }
        }
      }
      else if ( o.GetType() == typeof(ThreatTarget ) )
      {
        // Same search as for entry points, using FindParentThreatTarget on each top-level threat
        // target.
        if ( il != null )
          al = il as ArrayList;
        else
        {
          if ( _ThreatTargets.Contains ( o ) )
            al = _ThreatTargets;
          else
            foreach ( ThreatTarget tt in _ThreatTargets )
            {
              ThreatTarget ptt = tt.FindParentThreatTarget( ( o as TMBaseDocumentObject ) .Guid );
              if ( ptt != null )
                al = ptt.ChildThreatTargets as ArrayList;
            }
        }
      }
      else if ( o.GetType() == typeof(Threat )) 
        al = _Threats;
      else if ( o.GetType() == typeof(Vulnerability )) 
        al = il as ArrayList;
      else if ( o.GetType() == typeof(Investigation )) 
        al = il as ArrayList;
      else if ( o.GetType() == typeof(ThreatModeling.DataFlowDiagram.DFD )) 
        al = _DFDs;

      // Contains makes sure the object really is in the chosen list, whether that list came from
      // the caller or from the parent search.
      if ( ( al != null )
        && ( al.Contains ( o ) ) )
      {
        TMBaseDocumentObject to = ( TMBaseDocumentObject ) o;
        // Objects already stored in the database stay in the list with Inactive set, and objects
        // never saved are removed outright; either way an ObjectRemoved event carrying the list is
        // raised and true is returned.
        if ( to.HasValidSqlId )
          to.Inactive = true;
        else
          al.Remove ( o );

        this.OnObjectEvent ( new TMObjectEventArgs ( TMObjectAction.ObjectRemoved, this, o as TMBaseDocumentObject, al ) );

        return true;
      }
      
      return false;
    }
    /// <summary>
    /// Default non-recursive IList based version of RemoveObject
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public bool RemoveObject(object o)
    {
      // A null list makes each type fall back to its default list or, for entry points and threat
      // targets, to the parent search.
      return RemoveObject ( o, null as IList );
    }
    /// <summary>
    /// Returns the lowest positive Id not yet used in the list, trying 1 up to Count; if all of
    /// those are taken, the loop ends at Count + 1. Ids 1, 2, 4 give 3; Ids 1, 2, 3 give 4;
    /// duplicates such as 1, 1, 2 give 3; an empty list gives 1. Each candidate scans the whole
    /// list, so the cost grows with the square of its length.
    /// </summary>
    public int GetNextId(ArrayList al)
    {
      int cntr = 0;
      for ( cntr = 1; cntr < al.Count + 1; cntr++ )
      {
        bool found = false;
        foreach ( TMBaseDocumentObject to in al )
        {
          if ( cntr == to.Id )
          {
            found = true;
            break;
          }
        }
        if ( !found )
          break;
      }
      return cntr;
    }
    public int GetNextVulnerabilityId()
    {
      // Vulnerabilities are numbered across all threats, so the candidates are the Vulnerabilities
      // of every threat flattened into one list.
      ArrayList al = new ArrayList();
      foreach ( Threat t2 in _Threats )
      {
        foreach ( Vulnerability v2 in t2.Vulnerabilities )
        {
          al.Add(v2);
        }
      }
      return GetNextId(al);
    }
    /// <summary>
    /// Private worker function that will renumber an ArrayList of objects.
    /// </summary>
    /// <param name="al"></param>
    /// <param name="start"></param>
    /// <returns></returns>
    private int RenumberIds(ArrayList al, int start)
    {
      // Gives consecutive Ids in list order starting at start and returns the next unused number,
      // which lets callers chain several lists into one sequence.
      int cntr = start;
      foreach ( TMBaseDocumentObject tmobj in al )
      {
        tmobj.Id = cntr;
        cntr++;
      }
      return cntr;
    }
    /// <summary>
    /// Renumbers the ids in the threat model, starting each list at 1.
    /// Vulnerabilities are numbered across all threats.
    /// </summary>
    public void RenumberIds( )
    {
      // Each list restarts at 1, so Ids are unique only within their own list.
      RenumberIds ( _UseScenarios, 1 );
      RenumberIds ( _ExternalDependencies, 1 );
      RenumberIds ( _ExternalSecurityNotes, 1 );
      RenumberIds ( _ImplementationAssumptions, 1 );
      RenumberIds ( _TrustLevels, 1 );
      RenumberIds ( _EntryPoints, 1 );
      RenumberIds ( _ThreatTargets, 1 );
      RenumberIds ( _Threats, 1 );
      RenumberIds ( _DFDs, 1 );
      // Vulnerability numbering runs on from threat to threat: if the first threat has two
      // vulnerabilities they get 1 and 2, and the second threat's first vulnerability gets 3.
      int i = 1;
      foreach ( Threat t in this.Threats )
      {
        i = RenumberIds ( t.Vulnerabilities as ArrayList, i );
      }
    }
    /// <summary>
    /// Creates a new object of the given type and adds it to the matching list.
    /// </summary>
    /// <param name="t"></param>
    /// <param name="il"></param>
    /// <returns></returns>
    public object AddNew ( System.Type t, IList il )
    {
      ArrayList objlist = null;
      TMBaseDocumentObject tmobj = null;

      // Picks the new object's type and its target list by exact match on t; an unlisted type
      // leaves tmobj null, and the method returns null without touching any list.
      if ( t == typeof(UseScenario )) 
      {
        tmobj = new UseScenario ( );
        objlist = _UseScenarios;
      }
      else if ( t == typeof(ExternalDependency) )
      {
        tmobj = new ExternalDependency ( );
        objlist = _ExternalDependencies;
      }
      else if ( t == typeof(ExternalSecurityNote))
      {
        tmobj = new ExternalSecurityNote ( );
        objlist = _ExternalSecurityNotes;
      }
      else if ( t == typeof(InternalSecurityNote))
      {
        tmobj = new InternalSecurityNote ( );
        objlist = _InternalSecurityNotes;
      }
      else if ( t == typeof(ImplementationAssumption))
      {
        tmobj = new ImplementationAssumption ( );
        objlist = _ImplementationAssumptions;
      }
      else if ( t == typeof(TrustLevel))
      {
        tmobj = new TrustLevel ( );
        objlist = _TrustLevels;
      }
      else if ( t == typeof(EntryPoint)) 
      {
        tmobj = new EntryPoint ( );
        // Entry points and threat targets go to the top-level list unless il names the child list
        // of a parent item.
        if ( il == null )
          objlist = _EntryPoints;
        else
          objlist = il as ArrayList;
      }
      else if ( t == typeof(ThreatTarget)) 
      {
        tmobj = new ThreatTarget ( );
        if ( il == null )
          objlist = _ThreatTargets;
        else
          objlist = il as ArrayList;
      }
      else if ( t == typeof(Threat)) 
      {
        tmobj = new Threat ( );
        objlist = _Threats;
      }
      else if ( t == typeof(Vulnerability)) 
      {
        tmobj = new Vulnerability ( );
        // Vulnerabilities and investigations have no list on the model, so il must be the owning
        // collection supplied by the caller.
        objlist = il as ArrayList;
      }
      else if ( t == typeof(Investigation)) 
      {
        tmobj = new Investigation ( );
        objlist = il as ArrayList;
      }
      else if ( t == typeof(ThreatModeling.DataFlowDiagram.DFD)) 
      {
        tmobj = new ThreatModeling.DataFlowDiagram.DFD ( );
        objlist = _DFDs;
      }
      if ( tmobj != null )
      {
        // The owner link is set before numbering and adding, so the object already refers to this
        // model when it is added and announced.
        tmobj.OwningThreatModel = this;
        // Vulnerability Ids come from GetNextVulnerabilityId across all threats; other types take
        // the lowest free Id in their own list, found by the same search as GetNextId.
        if ( tmobj is Vulnerability )
          tmobj.Id = this.GetNextVulnerabilityId();
        else
        {
          int cntr = 0;
          for ( cntr = 1; cntr < objlist.Count + 1; cntr++ )
          {
            bool found = false;
            foreach ( TMBaseDocumentObject to in objlist )
            {
              if ( cntr == to.Id )
              {
                found = true;
                break;
              }
            }
            if ( !found )
              break;
          }
          tmobj.Id = cntr;
        }
        // The object is added before the ObjectAdded event fires, so listeners already find it in
        // the list.
        objlist.Add( tmobj );
        this.OnObjectEvent ( new TMObjectEventArgs ( TMObjectAction.ObjectAdded, this, tmobj, objlist ) );
        return tmobj;
      }
      return null;
    }
    /// <summary>
    /// Shorthand with a null list, so entry points and threat targets go to the top level;
    /// Vulnerability and Investigation need the overload that takes il.
    /// </summary>
    public object AddNew(System.Type t)
    {
      return AddNew ( t, null );
    }
    /// <summary>
    /// Recursively call the FindObject operation to find an object by its
    /// guid. Useful if one knows the guid and wants to resolve some other
    /// reference into a live object.
    /// </summary>
    /// <param name="g"></param>
    /// <returns></returns>
    public override TMBaseDocumentObject FindObject ( Guid g )
    {
      // Checks the model's own Guid first, then searches each child list in a fixed order through
      // the list overload and returns the first hit, or null when nothing matches; the order
      // matters only if a Guid appears in more than one list.
      if ( g == _Guid )
        return this;
      TMBaseDocumentObject o = null;

      o = FindObject ( _UseScenarios, g );
      if ( o != null )
        return o;

      o = FindObject ( _ExternalDependencies, g );
      if ( o != null )
        return o;

      o = FindObject ( _ExternalSecurityNotes, g );
      if ( o != null )
        return o;

      o = FindObject ( _InternalSecurityNotes, g );
      if ( o != null )
        return o;

      o = FindObject ( _ImplementationAssumptions, g );
      if ( o != null )
        return o;

      o = FindObject ( _TrustLevels, g );
      if ( o != null )
        return o;

      o = FindObject ( _EntryPoints, g );
      if ( o != null )
        return o;

      o = FindObject ( _ThreatTargets, g );
      if ( o != null )
        return o;

      o = FindObject ( _Threats, g );
      if ( o != null )
        return o;

      o = FindObject ( _DFDs, g );
      if ( o != null )
        return o;

      return o;
    }

    /// <summary>
    /// Called if any of our child objects change (this is a multicast from
    /// a ChangeListenerArrayList
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ChangeHandler(object sender, EventArgs e)
    {
      // Passes a change from any child list unchanged to OnChanged; it does not set the _Changed
      // flag.
      OnChanged(e);
    }

    /// <summary>
    /// Reset the GUID for this object and all its child objects. Useful
    /// when duplicating objects.
    /// </summary>
    /// <param name="Recurse">Should the resetting be recursive</param>
    public override void ResetGuid(bool Recurse)
    {
      // The base class renews the model's own Guid; with Recurse, each child in every list is
      // asked to renew its own, with the flag passed on.
      base.ResetGuid (Recurse);
      if ( Recurse )
      {
        foreach ( TMBaseDocumentObject tb in _DFDs )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _EntryPoints )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _ThreatTargets )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _ExternalDependencies )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _ExternalSecurityNotes )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _InternalSecurityNotes )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _ImplementationAssumptions )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _TrustLevels )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _UseScenarios )
        {
          tb.ResetGuid ( Recurse );
        }
        foreach ( TMBaseDocumentObject tb in _Threats )
        {
          tb.ResetGuid ( Recurse );
        }
      }
    }

    /// <summary>
    /// Resolves the guid links of this threat model and its child objects
    /// into live object references, for instance after loading from XML.
    /// </summary>
    public void Fixup()
    {
      // ResolveLinks gets this model as the context in which children look up the Guids they refer
      // to.
      ResolveLinks ( this );
    }

		public override string GetSingleLineDisplayName ( int maxlen )
		{
			// Returns the name unchanged whatever maxlen is.
			return _Name;
		}

    public override bool ResolveLinks(ThreatModel tm)
    {
      // Base links are resolved first, then each child list in turn, always with the same model so
      // lookups run against the whole document; the result is true in every case.
      base.ResolveLinks (tm);

      foreach ( TMBaseDocumentObject tb in this.EntryPoints )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.ExternalDependencies )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.ExternalSecurityNotes )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.InternalSecurityNotes )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.ImplementationAssumptions )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.Threats )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.ThreatTargets )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.TrustLevels )
      {
        tb.ResolveLinks ( tm );
      }
      foreach ( TMBaseDocumentObject tb in this.UseScenarios )
      {
        tb.ResolveLinks ( tm );
      }

      return true;
    }
    /// <summary>
    /// Raised by OnObjectChanged after each property setter, with the property name and its new
    /// value.
    /// </summary>
    public event ObjectChangedEventHandler ObjectChanged;
    /// <summary>
    /// Explicit interface implementation, reachable only through an ITMChangeableObject reference.
    /// </summary>
    bool ITMChangeableObject.Changed
    {
      get
      {
        return _Changed;
      }
      set
      {
        _Changed = value;
      }
    }
    protected void OnObjectChanged(ObjectChangeEventArgs e)
    {
      // The flag is set before the event fires, so handlers already see the model as changed.
      _Changed = true;
      if(ObjectChanged != null) ObjectChanged(this, e);
    }
    public void RecursiveUnchanged()
    {
      // Clears only this model's flag; child objects are not visited here.
      _Changed = false;
    }

    private void ThreatModel_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
    {
      // For entry points and threat targets added to a list, IdPath is reset to the object's own
      // Id as text, so Id 3 gives "3"; the event is then passed on with the sending list.
      if ( ( e.Tag as TMBaseDocumentObject ) is EntryPoint )
      {
        EntryPoint ep = ( e.Tag as EntryPoint );
        ep.IdPath = ep.Id.ToString();
      }
      if ( ( e.Tag as TMBaseDocumentObject ) is ThreatTarget )
      {
        ThreatTarget tt = ( e.Tag as ThreatTarget );
        tt.IdPath = tt.Id.ToString();
      }
      this.OnObjectEvent ( new TMObjectEventArgs ( TMObjectAction.ObjectAdded, this, e.Tag as TMBaseDocumentObject, sender as IList ) );
    }

    private void ThreatModel_ObjectRemoved(object sender, ChangeListenerArrayListEventArgs e)
    {
      // Passes the removal on with the sending list as context, in the same form RemoveObject uses
      // for its own removals.
      this.OnObjectEvent ( new TMObjectEventArgs ( TMObjectAction.ObjectRemoved, this, e.Tag as TMBaseDocumentObject, sender as IList ) );
    }
  }
}

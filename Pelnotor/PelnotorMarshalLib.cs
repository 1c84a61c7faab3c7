/*
 * Declares the managed view of an event interface defined in COM, along with delegate types for
 * handling those events in .NET. EDocuments is reached through IDispatch, so a sender calls each
 * member by its dispatch id. The affected document, style, master, page, shape, selection, cell or
 * connects object is passed as a COM interface pointer. Most members are notifications that return
 * nothing; each QueryCancel member returns a bool to the sender and has a matching Canceled member
 * on the next id. The delegates below copy the shapes of these members, so .NET handler methods
 * can have the same signatures.
 */
namespace Pelnotor
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with the Guid means the runtime does not define this interface itself but binds it
    /// to the existing COM interface with that id, so the Guid must stay exactly as written.
    /// InterfaceIsIDispatch sends every call through IDispatch::Invoke, so members are found by
    /// DispId, not by their position. Reordering members does no harm, but changing an id cuts the
    /// link to what the sender invokes. The TypeLibType flags mark the interface hidden and
    /// dispatchable in any exported type library.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("000D0B03-0000-0000-C000-000000000046")]
    public interface EDocuments
    {
        /// <summary>
        /// PreserveSig keeps the declared signature as written instead of turning it into an
        /// HRESULT-returning call. In with MarshalAs(Interface) passes the document one way, from
        /// sender to receiver, as an interface pointer. Every member below carries the same
        /// attributes.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DocumentCreated([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void DocumentOpened([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void DocumentSaved([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DocumentSavedAs([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        /// <summary>
        /// From here the ids switch to hex and share a bit layout across kinds. Changed events use
        /// 0x2000, before-delete events 0x4000 and added events 0x8000, each combined with a low
        /// bit fixed per kind. For pages that gives 0x8010, 0x2010 and 0x4010; for shapes it gives
        /// 0x8040, 0x2040 and 0x4040.
        /// </summary>
        [DispId(0x2002), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DocumentChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [DispId(0x4002), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeDocumentClose([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x8004)]
        void StyleAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2004)]
        void StyleChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);
        [DispId(0x4004), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeStyleDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);
        [DispId(0x8008), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MasterAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2008)]
        void MasterChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x4008)]
        void BeforeMasterDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);
        [DispId(0x8010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PageAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x2010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PageChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x4010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforePageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x8040), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ShapeAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        /// <summary>
        /// Selection events use the small range 0x385 to 0x38c rather than the bit layout. They are
        /// interleaved here with the shape events, which does not matter because IDispatch matches
        /// on id alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x385)]
        void BeforeSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2040)]
        void ShapeChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x386)]
        void SelectionAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x4040)]
        void BeforeShapeDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        /// <summary>
        /// Takes a Shape rather than a text object, and uses 0x2080: the changed bit with its own
        /// low bit instead of the shape bit 0x40.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2080)]
        void TextChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        /// <summary>
        /// CellChanged (0x2800) and FormulaChanged (0x3000) both receive only the Cell, with no old
        /// or new value passed separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2800)]
        void CellChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        /// <summary>
        /// Ids 5 to 8 continue the small numbering of the document members after DocumentSavedAs at
        /// 4, even though they are declared after the cell events.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void RunModeEntered([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DesignModeEntered([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        void BeforeDocumentSave([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void BeforeDocumentSaveAs([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3000)]
        void FormulaChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        /// <summary>
        /// Take a Connects object and use 0x8100 and 0x4100: the added and delete bits with a low
        /// bit of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x8100)]
        void ConnectionsAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        [DispId(0x4100), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ConnectionsDeleted([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        /// <summary>
        /// The QueryCancel members are the only ones that return a value, and the bool goes back to
        /// the sender through IDispatch. Each is paired with a Canceled member on the next id: 9
        /// with 10 here, 300 with 0x12d (301), 400 with 0x191 (401), 500 with 0x1f5 (501), and
        /// 0x387, 0x389 and 0x38b with 0x388, 0x38a and 0x38c.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
        bool QueryCancelDocumentClose([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DocumentCloseCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
        /// <summary>
        /// The query ids 300, 400 and 500 are written in decimal while their partners are written
        /// in hex. Each pair is consecutive, so a change to one id must be matched on its partner.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(300)]
        bool QueryCancelStyleDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12d)]
        void StyleDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);
        [DispId(400), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool QueryCancelMasterDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);
        [DispId(0x191), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MasterDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(500)]
        bool QueryCancelPageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x1f5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PageDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        /// <summary>
        /// Ids 0x322 to 0x324 form their own range for the shape parent and text-edit
        /// notifications, just below the selection range at 0x385.
        /// </summary>
        [DispId(0x322), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ShapeParentChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x323)]
        void BeforeShapeTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x324), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ShapeExitedTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x387)]
        bool QueryCancelSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [DispId(0x388), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SelectionDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x389)]
        bool QueryCancelUngroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [DispId(0x38a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void UngroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [DispId(0x38b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool QueryCancelConvertToGroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38c)]
        void ConvertToGroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegate types out of what COM sees. Each has the same
    /// parameter, marshaling attributes and return type as the EDocuments member whose name follows
    /// the prefix. A handler can therefore be passed the received argument unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void EDocuments_BeforeDocumentCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Document doc);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeDocumentSaveAsEventHandler([In, MarshalAs(UnmanagedType.Interface)] Document doc);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeDocumentSaveEventHandler([In, MarshalAs(UnmanagedType.Interface)] Document doc);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeMasterDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Master Master);
    [ComVisible(false)]
    public delegate void EDocuments_BeforePageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Page Page);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeSelectionDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Selection Selection);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeShapeDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Shape Shape);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeShapeTextEditEventHandler([In, MarshalAs(UnmanagedType.Interface)] Shape Shape);
    [ComVisible(false)]
    public delegate void EDocuments_BeforeStyleDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Style Style);
    [ComVisible(false)]
    public delegate void EDocuments_CellChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Cell Cell);
    [ComVisible(false)]
    public delegate void EDocuments_ConnectionsAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Connects Connects);
    /// <summary>
    /// Last delegate with the EDocuments_ prefix. The ones after it use EDocument_, still matching
    /// like-named EDocuments members by signature.
    /// </summary>
    [ComVisible(false)]
    public delegate void EDocuments_ConnectionsDeletedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Connects Connects);

    /// <summary>
    /// Handlers of the QueryCancel delegates return bool, the same type the matching EDocuments
    /// member hands back to the sender. Writing MarshalAs before In changes nothing.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EDocument_QueryCancelMasterDeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] Master Master);

    [ComVisible(false)]
    public delegate bool EDocument_QueryCancelPageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Page Page);
    [ComVisible(false)]
    public delegate bool EDocument_QueryCancelUngroupEventHandler([In, MarshalAs(UnmanagedType.Interface)] Selection Selection);

    [ComVisible(false)]
    public delegate bool EDocument_QueryCancelSelectionDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Selection Selection);
    [ComVisible(false)]
    public delegate bool EDocument_QueryCancelStyleDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Style Style);

    /// <summary>
    /// Takes a Document, matching EDocuments.RunModeEntered at id 5.
    /// </summary>
    [ComVisible(false)]
    public delegate void EDocument_RunModeEnteredEventHandler([In, MarshalAs(UnmanagedType.Interface)] Document doc);
    [ComVisible(false)]
    public delegate void EDocument_SelectionDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Selection Selection);
    [ComVisible(false)]
    public delegate void EDocument_ShapeAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Shape Shape);
    [ComVisible(false)]
    public delegate void EDocument_ShapeExitedTextEditEventHandler([In, MarshalAs(UnmanagedType.Interface)] Shape Shape);
    [ComVisible(false)]
    public delegate void EDocument_ShapeParentChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Shape Shape);
    [ComVisible(false)]
    public delegate void EDocument_StyleAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Style Style);
    [ComVisible(false)]
    public delegate void EDocument_StyleChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Style Style);
    [ComVisible(false)]
    public delegate void EDocument_StyleDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Style Style);
    /// <summary>
    /// Pairs with the QueryCancelUngroup delegate above, just as ids 0x389 and 0x38a pair in
    /// EDocuments.
    /// </summary>
    [ComVisible(false)]
    public delegate void EDocument_UngroupCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Selection Selection);
}

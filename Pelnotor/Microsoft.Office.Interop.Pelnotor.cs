/*
 * Declares the managed side of COM event interfaces for a document application: dispatch-only sink
 * interfaces whose methods carry fixed DispIds, and delegates that repeat those method signatures
 * one-for-one as typed shapes for handler code. A COM source delivers an event by invoking a
 * DispId on a sink of one of these interfaces, passing a Window, Cell, Shape, Document, Style,
 * Master, Page or Selection object as an interface reference. Nothing here holds state or enforces
 * a call order, and only the QueryCancel members return a value.
 */
namespace Pelnotor {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	#pragma warning disable 1591
	/// <summary>
	/// ComVisible(false) keeps the delegate out of any type library exported from this assembly, so
	/// only managed code uses it; the window argument arrives as a COM interface reference, only
	/// inbound because of In.
	/// </summary>
	[ComVisible(false)]
	public delegate void EApplication_WindowChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Window Window);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Same single-window signature as the other window delegates here, so one handler method can
	/// serve any of them.
	/// </summary>
	[ComVisible(false)]
	public delegate void EApplication_WindowCloseCanceledEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Window Window);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Takes the window object itself as its only argument; no event arguments object is involved.
	/// </summary>
	[ComVisible(false)]
	public delegate void EApplication_WindowOpenedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Window Window);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Like its siblings it returns void, so a handler cannot report anything back to the source.
	/// </summary>
	[ComVisible(false)]
	public delegate void EApplication_WindowTurnedToPageEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Window Window);
	#pragma warning restore 1591
	#pragma warning disable 1591
	#pragma warning disable 1591
	/// <summary>
	/// ComImport means the GUID defines the interface and no managed implementation is generated;
	/// InterfaceType 2 makes it IDispatch-only, so the source reaches a sink through Invoke with
	/// the DispIds below rather than vtable slots, and member order here does not affect delivery.
	/// Changing the Guid or a DispId would stop events from arriving.
	/// </summary>
	[ComImport, TypeLibType((short)4112), Guid("000D0B0D-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface ECell
	{
		/// <summary>
		/// InternalCall marks the body as supplied by the runtime, which is why none is written;
		/// PreserveSig keeps the signature exactly as declared instead of rewriting it around an
		/// HRESULT. DispId 10240 must equal the id the source fires.
		/// </summary>
		[DispId(10240), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void CellChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Cell Cell); 

		/// <summary>
		/// Separate DispId 12288 from CellChanged, so a sink can tell a formula change from a value
		/// change on the same Cell argument.
		/// </summary>
		[DispId(12288), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void FormulaChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Cell Cell); 
	}
	#pragma warning restore 1591

	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Mirrors ECell.CellChanged exactly, including the interface marshaling of the Cell parameter.
	/// </summary>
	[ComVisible(false)]
	public delegate void ECell_CellChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Cell Cell);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Mirrors ECell.FormulaChanged; it is hidden from COM like every delegate in this namespace.
	/// </summary>
	[ComVisible(false)]
	public delegate void ECell_FormulaChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Cell Cell);
	#pragma warning restore 1591

	#pragma warning disable 1591
	#pragma warning disable 1591
	/// <summary>
	/// A single-event sink with the same ComImport and IDispatch setup as ECell, so only its Guid
	/// and one DispId identify it to the source.
	/// </summary>
	[ComImport, TypeLibType((short)4112), Guid("000D0B0C-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface ECharacters
	{
		/// <summary>
		/// The argument is the Shape whose text changed, not a characters object, so a handler
		/// reads the new text from that shape.
		/// </summary>
		[DispId(8320), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void TextChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape); 
	}
	#pragma warning restore 1591

	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Mirrors ECharacters.TextChanged one-for-one.
	/// </summary>
	[ComVisible(false)]
	public delegate void ECharacters_TextChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape);
	#pragma warning restore 1591

	#pragma warning disable 1591
	#pragma warning disable 1591
	/// <summary>
	/// The largest sink here; its DispIds are not in member order, which is harmless because
	/// dispatch matches by id. Several groups follow a pattern of a Before notification, a bool
	/// QueryCancel method and a Canceled notification for the same kind of object.
	/// </summary>
	[ComImport, Guid("000D0750-0000-0000-C000-000000000046"), TypeLibType((short)4112), InterfaceType((short)2)]
	public interface EDocument
	{
		/// <summary>
		/// DispId 2 is declared ahead of DocumentCreated with DispId 1; only the ids, not this
		/// order, decide which method the source calls.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentOpened([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentCreated([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentSaved([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentSavedAs([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		/// <summary>
		/// DispId 8194 belongs to the same family of larger ids as StyleChanged, MasterChanged and
		/// PageChanged, each carrying the changed object itself.
		/// </summary>
		[DispId(8194), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		/// <summary>
		/// Fired with the document still available as an interface reference, since the argument is
		/// passed In before the close completes.
		/// </summary>
		[DispId(16386), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeDocumentClose([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(32772), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void StyleAdded([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style); 

		[DispId(8196), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void StyleChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style); 

		[DispId(16388), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeStyleDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style); 

		[DispId(32776), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void MasterAdded([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master); 

		[DispId(8200), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void MasterChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master); 

		[DispId(16392), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeMasterDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master); 

		[DispId(32784), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void PageAdded([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page); 

		[DispId(8208), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void PageChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page); 

		[DispId(16400), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforePageDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page); 

		/// <summary>
		/// Only ShapeAdded is declared for shapes in this group; other shape events below carry the
		/// Shape for parent or text-edit changes.
		/// </summary>
		[DispId(32832), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void ShapeAdded([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape); 

		/// <summary>
		/// Receives a Selection rather than a single Shape, so a handler must inspect the selection
		/// to see what is being removed.
		/// </summary>
		[DispId(901), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeSelectionDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		/// <summary>
		/// RunModeEntered and DesignModeEntered use neighboring DispIds 5 and 6 and both pass the
		/// document, letting one handler watch mode switches.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void RunModeEntered([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DesignModeEntered([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		/// <summary>
		/// BeforeDocumentSave (7) and BeforeDocumentSaveAs (8) are distinct ids, so a sink
		/// subscribed to one does not receive the other.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeDocumentSave([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeDocumentSaveAs([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		/// <summary>
		/// Returns bool under PreserveSig, so the sink's value travels back to the source as the
		/// result of the Invoke call; it pairs with DocumentCloseCanceled at DispId 10.
		/// </summary>
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelDocumentClose([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		[DispId(10), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void DocumentCloseCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc); 

		/// <summary>
		/// Same pattern as the document query: the bool answer goes back to the source, and
		/// StyleDeleteCanceled at 301 is the matching notification.
		/// </summary>
		[DispId(300), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelStyleDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style); 

		[DispId(301), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void StyleDeleteCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style); 

		[DispId(400), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelMasterDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master); 

		[DispId(401), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void MasterDeleteCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master); 

		/// <summary>
		/// PageDelete follows the 500/501 pairing, parallel to the style (300/301) and master
		/// (400/401) pairs.
		/// </summary>
		[DispId(500), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelPageDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page); 

		[DispId(501), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void PageDeleteCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page); 

		[DispId(802), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void ShapeParentChanged([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape); 

		[DispId(803), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void BeforeShapeTextEdit([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape); 

		[DispId(804), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void ShapeExitedTextEdit([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape); 

		/// <summary>
		/// Selection queries use the 903 to 908 range: delete, ungroup and convert-to-group each
		/// have a bool query followed by its canceled notification.
		/// </summary>
		[DispId(903), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelSelectionDelete([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		[DispId(904), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void SelectionDeleteCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		/// <summary>
		/// Ungroup is checked through a Selection, not a Shape, because the query covers whatever
		/// is currently selected.
		/// </summary>
		[DispId(905), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelUngroup([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		[DispId(906), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void UngroupCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		[DispId(907), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		bool QueryCancelConvertToGroup([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 

		/// <summary>
		/// Last member of the sink; adding members is safe for dispatch only if their DispIds do
		/// not collide with the ones above.
		/// </summary>
		[DispId(908), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] 
		void ConvertToGroupCanceled([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection); 
	}
	#pragma warning restore 1591

	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Mirrors EDocument.BeforeDocumentClose; like all delegates here it returns void because the
	/// matching interface method does.
	/// </summary>
	[ComVisible(false)]
	public delegate void EDocument_BeforeDocumentCloseEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforeDocumentSaveAsEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforeDocumentSaveEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforeMasterDeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforePageDeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Takes a Selection, matching EDocument.BeforeSelectionDelete, so handlers see the whole set
	/// of shapes about to be deleted.
	/// </summary>
	[ComVisible(false)]
	public delegate void EDocument_BeforeSelectionDeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforeShapeTextEditEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Shape Shape);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_BeforeStyleDeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Style Style);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Mirrors ConvertToGroupCanceled; it pairs with the bool query delegate further down.
	/// </summary>
	[ComVisible(false)]
	public delegate void EDocument_ConvertToGroupCanceledEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DesignModeEnteredEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentCloseCanceledEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentCreatedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentOpenedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentSavedAsEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_DocumentSavedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_MasterAddedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_MasterChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_MasterDeleteCanceledEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Master Master);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_PageAddedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_PageChangedEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page);
	#pragma warning restore 1591
	#pragma warning disable 1591
	[ComVisible(false)]
	public delegate void EDocument_PageDeleteCanceledEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Page Page);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// Returns bool because EDocument.QueryCancelConvertToGroup does; a handler written against
	/// this delegate supplies the answer that the query method returns.
	/// </summary>
	[ComVisible(false)]
	public delegate bool EDocument_QueryCancelConvertToGroupEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Selection Selection);
	#pragma warning restore 1591
	#pragma warning disable 1591
	/// <summary>
	/// The only document-level delegate here with a bool result, matching
	/// EDocument.QueryCancelDocumentClose.
	/// </summary>
	[ComVisible(false)]
	public delegate bool EDocument_QueryCancelDocumentCloseEventHandler([MarshalAs(UnmanagedType.Interface), In] Pelnotor.Document doc);
	#pragma warning restore 1591
}

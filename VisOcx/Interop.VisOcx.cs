/*
 * Declares the managed shape of a COM dispatch event interface, followed by delegate types that
 * each describe a handler for one of its events. An object that implements EVisOcx can act as an
 * event sink: the source calls it through IDispatch, and each call is matched to a method by its
 * DispId, not by name or by the order the methods appear in. The DispIds, parameter types and
 * marshalling attributes must therefore agree exactly with what the event source sends, or calls
 * will reach the wrong method or fail to bind. Notifications return nothing. The Query methods
 * hand a bool back to the raiser, and the mouse and key methods pass a CancelDefault flag in both
 * directions. Nothing here keeps state. The order in which events arrive is decided entirely by
 * the source that raises them.
 */
using Pelnotor;

namespace VisOcx
{
	/// <summary>
	/// ComImport marks the interface as defined in COM, so the runtime treats its Guid as the
	/// interface ID rather than generating one. Anything that looks up or hands out this sink by
	/// interface ID depends on that exact Guid. InterfaceType(2) is
	/// ComInterfaceType.InterfaceIsIDispatch, so calls come in through IDispatch::Invoke with a
	/// DispId rather than through vtable slots. Reordering members is harmless; editing any DispId
	/// is not.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.TypeLibType(4112)]
	[global::System.Runtime.InteropServices.Guid("BD086122-F160-436A-BE7B-6B1D58D14703")]
	[global::System.Runtime.InteropServices.InterfaceType(2)]
	public interface EVisOcx
	{
		/// <summary>
		/// DocumentOpened carries DispId 2, while DocumentCreated just below carries 1. Because
		/// dispatch matches on the id, the listing order has no effect, but every id must stay
		/// unique within the interface. PreserveSig keeps the declared signature as written, with
		/// no HRESULT-to-exception rewriting. InternalCall means the body comes from the runtime's
		/// COM binding, not from managed code.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(2)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentOpened([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// DocumentCreated uses the lowest id in the interface, 1. Its Document argument is marked
		/// In only and marshalled as an interface pointer, so the sink receives a COM reference to
		/// the document rather than a copy of its data.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(1)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentCreated([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// DocumentSaved (id 3) and DocumentSavedAs (id 4) are separate from BeforeDocumentSave (id
		/// 7) and BeforeDocumentSaveAs (id 8) further down. A sink that wants both the before and
		/// the after notice has to implement all four members.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(3)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentSaved([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		[global::System.Runtime.InteropServices.DispId(4)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentSavedAs([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// DocumentChanged takes the id 8194, far outside the small range used by the document
		/// members above. Ids need not be contiguous; the value is matched exactly as written and
		/// must not be renumbered to tidy the sequence.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(8194)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// BeforeDocumentClose is a void notice and gives the sink no way to answer. The
		/// cancellable step for closing is QueryCancelDocumentClose (id 9), which returns a bool
		/// instead.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16386)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeDocumentClose([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// The style group has StyleAdded, StyleChanged and BeforeStyleDelete, each taking a single
		/// Style as an interface pointer. The bool-returning QueryCancelStyleDelete and its
		/// StyleDeleteCanceled partner sit separately at ids 300 and 301.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32772)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void StyleAdded([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);

		/// <summary>
		/// StyleChanged (8196) and MasterChanged (8200) follow the same pattern of large ids as
		/// DocumentChanged. Each value is taken verbatim by dispatch.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(8196)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void StyleChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);

		/// <summary>
		/// BeforeStyleDelete is void, like the other Before members. Only the QueryCancel members
		/// defined later let the sink return a value.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16388)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeStyleDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);

		/// <summary>
		/// The master group mirrors the style group exactly: Added, Changed and BeforeDelete here,
		/// then QueryCancelMasterDelete and MasterDeleteCanceled at ids 400 and 401. Each member
		/// takes one Master.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32776)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MasterAdded([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);

		[global::System.Runtime.InteropServices.DispId(8200)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MasterChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);

		/// <summary>
		/// BeforeMasterDelete is a plain notification. The sink's answer for the same delete, if it
		/// gives one, goes through QueryCancelMasterDelete instead.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16392)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeMasterDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);

		/// <summary>
		/// The page group repeats the same pattern with a Page argument. Its query and cancel pair
		/// sits at ids 500 and 501.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32784)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PageAdded([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);

		[global::System.Runtime.InteropServices.DispId(8208)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PageChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);

		/// <summary>
		/// BeforePageDelete is a void notice and has no bool result.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16400)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforePageDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);

		/// <summary>
		/// ShapeAdded is the only add event for shapes. The remaining shape members,
		/// ShapeParentChanged, BeforeShapeTextEdit and ShapeExitedTextEdit, take ids 802 to 804.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32832)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShapeAdded([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Shape shape);

		/// <summary>
		/// BeforeSelectionDelete uses id 901. The other selection members run from 903 to 908, so
		/// 902 is not used anywhere in this interface, and 901 must not be shifted to close the
		/// gap.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(901)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeSelectionDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		/// <summary>
		/// RunModeEntered (id 5) and DesignModeEntered (id 6) both take the Document whose mode has
		/// switched. Neither returns a value.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(5)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunModeEntered([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		[global::System.Runtime.InteropServices.DispId(6)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DesignModeEntered([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// BeforeDocumentSave and BeforeDocumentSaveAs (ids 7 and 8) are separate from the
		/// DocumentSaved and DocumentSavedAs members above. They are void, so they report the save
		/// without being able to stop it.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(7)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeDocumentSave([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		[global::System.Runtime.InteropServices.DispId(8)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeDocumentSaveAs([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// This member returns bool, unlike the void notices. With PreserveSig, the sink's value
		/// travels back as the dispatch result to whoever raised the event. What the raiser does
		/// with true or false is not decided here. DocumentCloseCanceled, at the next id, is
		/// declared as its companion.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(9)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelDocumentClose([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// DocumentCloseCanceled is void and uses the id directly after QueryCancelDocumentClose (9
		/// and 10). The same query-then-canceled pairing recurs for style, master and page deletes,
		/// for selection deletes, for ungroup and for group conversion, and for window close.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(10)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DocumentCloseCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);

		/// <summary>
		/// QueryCancelStyleDelete (300) and StyleDeleteCanceled (301) form the style pair. The bool
		/// returned by the first is the sink's only way to answer the raiser.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(300)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelStyleDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);

		[global::System.Runtime.InteropServices.DispId(301)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void StyleDeleteCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);

		/// <summary>
		/// QueryCancelMasterDelete (400) and MasterDeleteCanceled (401) form the master pair and
		/// follow the same rules as the style pair.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(400)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelMasterDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);

		[global::System.Runtime.InteropServices.DispId(401)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MasterDeleteCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);

		/// <summary>
		/// QueryCancelPageDelete (500) and PageDeleteCanceled (501) form the page pair.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(500)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelPageDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);

		[global::System.Runtime.InteropServices.DispId(501)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PageDeleteCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);

		/// <summary>
		/// ShapeParentChanged, BeforeShapeTextEdit and ShapeExitedTextEdit share the 800 range and
		/// each take one Shape. All three are void, so text editing cannot be refused through these
		/// members.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(802)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShapeParentChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Shape shape);

		[global::System.Runtime.InteropServices.DispId(803)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeShapeTextEdit([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Shape shape);

		[global::System.Runtime.InteropServices.DispId(804)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShapeExitedTextEdit([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Shape shape);

		/// <summary>
		/// The selection queries run in pairs: delete (903/904), ungroup (905/906) and
		/// convert-to-group (907/908). Each bool-returning query is immediately followed by its
		/// void Canceled partner, and every member in these pairs takes a Selection.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(903)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelSelectionDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		[global::System.Runtime.InteropServices.DispId(904)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SelectionDeleteCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		/// <summary>
		/// QueryCancelUngroup returns bool just as the delete queries do. Its partner
		/// UngroupCanceled is at the next id.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(905)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelUngroup([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		[global::System.Runtime.InteropServices.DispId(906)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void UngroupCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		/// <summary>
		/// QueryCancelConvertToGroup and ConvertToGroupCanceled finish the selection pairs. Only
		/// ConvertToGroupCanceled has a matching delegate declared at the end of the namespace.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(907)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelConvertToGroup([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		[global::System.Runtime.InteropServices.DispId(908)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ConvertToGroupCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);

		/// <summary>
		/// From here on, the window members name their parameter Window, the same as its type.
		/// Inside any method body that name would refer to the parameter, so the type itself would
		/// need qualifying there.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(701)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SelectionChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		/// <summary>
		/// BeforeWindowClosed (16385) and WindowActivated (4224) use large ids, as the Changed
		/// members do. These numbers must be kept exactly as they are.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16385)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeWindowClosed([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		[global::System.Runtime.InteropServices.DispId(4224)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WindowActivated([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		/// <summary>
		/// BeforeWindowSelDelete, BeforeWindowPageTurn and WindowTurnedToPage take ids 702 to 704.
		/// Each passes only the Window, so the sink has to query that window for any further
		/// detail.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(702)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeWindowSelDelete([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		[global::System.Runtime.InteropServices.DispId(703)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void BeforeWindowPageTurn([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		[global::System.Runtime.InteropServices.DispId(704)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WindowTurnedToPage([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		/// <summary>
		/// WindowChanged (8193) and ViewChanged (705) are separate members with different ids, even
		/// though both report a change on a Window.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(8193)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WindowChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		[global::System.Runtime.InteropServices.DispId(705)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ViewChanged([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		/// <summary>
		/// QueryCancelWindowClose returns bool and is paired with WindowCloseCanceled at 707. This
		/// is the same arrangement as the document and delete queries.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(706)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool QueryCancelWindowClose([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		[global::System.Runtime.InteropServices.DispId(707)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WindowCloseCanceled([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);

		/// <summary>
		/// OnKeystrokeMessageForAddon receives an MSGWrap marshalled as an interface pointer and
		/// returns bool to the raiser. It is the only keyboard member that answers through a return
		/// value rather than a CancelDefault flag.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(708)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool OnKeystrokeMessageForAddon([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] MSGWrap MSG);

		/// <summary>
		/// CancelDefault is marked both In and Out and passed by ref. The raiser's value is copied
		/// in, and whatever the sink leaves in it is copied back after return. For example, if the
		/// raiser passes false and the handler sets it to true, the raiser reads true; if the
		/// handler never touches it, the raiser reads back false. X and Y arrive as doubles, and
		/// Button and KeyButtonState as ints.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(709)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MouseDown([global::System.Runtime.InteropServices.In] int Button, [global::System.Runtime.InteropServices.In] int KeyButtonState, [global::System.Runtime.InteropServices.In] double X, [global::System.Runtime.InteropServices.In] double Y, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);

		/// <summary>
		/// MouseMove has the same five parameters as MouseDown and MouseUp. A sink can share one
		/// routine across all three, provided it writes CancelDefault deliberately on every path.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(710)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MouseMove([global::System.Runtime.InteropServices.In] int Button, [global::System.Runtime.InteropServices.In] int KeyButtonState, [global::System.Runtime.InteropServices.In] double X, [global::System.Runtime.InteropServices.In] double Y, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);

		/// <summary>
		/// MouseUp (id 711) completes the mouse members. Ids 709 to 714 are consecutive across the
		/// mouse and key events.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(711)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MouseUp([global::System.Runtime.InteropServices.In] int Button, [global::System.Runtime.InteropServices.In] int KeyButtonState, [global::System.Runtime.InteropServices.In] double X, [global::System.Runtime.InteropServices.In] double Y, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);

		/// <summary>
		/// KeyDown and KeyUp take a KeyCode plus KeyButtonState. KeyPress, below, takes only
		/// KeyAscii. All three return the in/out CancelDefault flag to the raiser.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(712)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void KeyDown([global::System.Runtime.InteropServices.In] int KeyCode, [global::System.Runtime.InteropServices.In] int KeyButtonState, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);

		/// <summary>
		/// KeyPress has no KeyButtonState parameter, so a handler cannot read modifier state from
		/// this call alone.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(713)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void KeyPress([global::System.Runtime.InteropServices.In] int KeyAscii, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);

		/// <summary>
		/// KeyUp is the last member and uses the highest id in the 700 range, 714.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(714)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void KeyUp([global::System.Runtime.InteropServices.In] int KeyCode, [global::System.Runtime.InteropServices.In] int KeyButtonState, [global::System.Runtime.InteropServices.Out][global::System.Runtime.InteropServices.In] ref bool CancelDefault);
	}
	/// <summary>
	/// These delegate types describe handlers for single events. ComVisible false keeps them out of
	/// COM registration. Their parameter lists must
	/// match the interface member of the same name, or a handler cannot be used for that event.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeDocumentCloseEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);
	/// <summary>
	/// Matches BeforeDocumentSaveAs (id 8): a single Document passed In as an interface pointer.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeDocumentSaveAsEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);
	/// <summary>
	/// Matches BeforeDocumentSave (id 7), with the same single Document parameter as the SaveAs
	/// delegate above.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeDocumentSaveEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Document doc);
	/// <summary>
	/// Matches BeforeMasterDelete, taking one Master. It mirrors the void interface member rather
	/// than the bool-returning QueryCancelMasterDelete.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeMasterDeleteEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Master master);
	/// <summary>
	/// Matches BeforePageDelete with one Page. Because it returns void, a handler of this type
	/// cannot answer the raiser.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforePageDeleteEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Page page);
	/// <summary>
	/// Matches BeforeSelectionDelete (id 901), taking a Selection.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeSelectionDeleteEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);
	/// <summary>
	/// Matches BeforeShapeTextEdit (id 803), taking a Shape.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeShapeTextEditEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Shape shape);
	/// <summary>
	/// Matches BeforeStyleDelete, taking a Style.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeStyleDeleteEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Style style);
	/// <summary>
	/// Matches BeforeWindowClosed. It keeps the parameter name Window used by the interface member.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeWindowClosedEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);
	/// <summary>
	/// Matches BeforeWindowPageTurn (id 703), taking a Window.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeWindowPageTurnEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);
	/// <summary>
	/// Matches BeforeWindowSelDelete (id 702), taking a Window.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_BeforeWindowSelDeleteEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Window Window);
	/// <summary>
	/// Matches ConvertToGroupCanceled (id 908), taking a Selection. It is the only delegate here
	/// for one of the Canceled members.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public delegate void EVisOcx_ConvertToGroupCanceledEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Selection selection);
}

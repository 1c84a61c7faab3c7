/*
 * Declares the delegate signatures that managed code uses to handle events, and none of them holds
 * state. Most take one object as a COM interface parameter: an Application, Document, Master,
 * Page, Selection, Shape, Style, Window, Cell or Connects. The keyboard and mouse delegates
 * instead take plain numbers and a by-reference flag that the handler may change. Only the
 * QueryCancel delegates and the keystroke delegate return bool. All the others return nothing.
 * Each parameter list, including its order and marshaling attributes, must match what the event
 * source passes, so changing one breaks binding to that event.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using stdole;

    /// <summary>
    /// ComVisible(false) keeps this delegate from being exposed to COM clients. Every delegate in
    /// this namespace carries it.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_AfterModalEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// Has the same one-argument form as AfterModal. The [In] attribute makes the Application
    /// interface flow one way only, so nothing the handler does to the parameter variable is passed
    /// back.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_AfterResumeEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_AppActivatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_AppDeactivatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_AppObjActivatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_AppObjDeactivatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// Document-based handlers start here. The Document arrives as an interface pointer to an
    /// object the handler does not create.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_BeforeDocumentCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_BeforeDocumentSaveAsEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_BeforeDocumentSaveEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    /// <summary>
    /// The parameter name Master is the same as its type name, so the type is written in full as
    /// Pelnotor.Master.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_BeforeMasterDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);

    [ComVisible(false)]
    public delegate void EApplication_BeforeModalEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// Page-based handlers reach the page only through the interface they are given.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_BeforePageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);

    [ComVisible(false)]
    public delegate void EApplication_BeforeQuitEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// The Selection is passed in only; the handler has no way to replace the object the caller
    /// holds.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_BeforeSelectionDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    [ComVisible(false)]
    public delegate void EApplication_BeforeShapeDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_BeforeShapeTextEditEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_BeforeStyleDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);

    [ComVisible(false)]
    public delegate void EApplication_BeforeSuspendEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_BeforeWindowClosedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    [ComVisible(false)]
    public delegate void EApplication_BeforeWindowPageTurnEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    [ComVisible(false)]
    public delegate void EApplication_BeforeWindowSelDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    /// <summary>
    /// CellChanged and FormulaChanged both pass only the Cell, so a handler tells the two apart by
    /// which delegate it is attached to.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_CellChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);

    /// <summary>
    /// ConnectionsAdded and ConnectionsDeleted both carry a Connects interface in the same
    /// single-parameter form.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_ConnectionsAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);

    [ComVisible(false)]
    public delegate void EApplication_ConnectionsDeletedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);

    [ComVisible(false)]
    public delegate void EApplication_ConvertToGroupCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    [ComVisible(false)]
    public delegate void EApplication_DesignModeEnteredEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentCloseCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentCreatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentOpenedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentSavedAsEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_DocumentSavedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    /// <summary>
    /// The parameters are app, an int nScopeID and a string marshaled as BSTR, in that order.
    /// ExitScope repeats the first three and adds one bool.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_EnterScopeEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app, [In] int nScopeID, [In, MarshalAs(UnmanagedType.BStr)] string bstrDescription);

    /// <summary>
    /// bErrOrCancelled is input only. Unlike the CancelDefault flags of the keyboard and mouse
    /// delegates, a handler cannot change it.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_ExitScopeEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app, [In] int nScopeID, [In, MarshalAs(UnmanagedType.BStr)] string bstrDescription, [In] bool bErrOrCancelled);

    [ComVisible(false)]
    public delegate void EApplication_FormulaChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);

    /// <summary>
    /// CancelDefault is [In, Out] ref, so the handler receives the caller's current value and any
    /// value it assigns is copied back when it returns. For example, setting it to true leaves true
    /// in the caller's variable. When several handlers are combined into one multicast delegate,
    /// each sees the value left by the one before.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_KeyDownEventHandler([In] int KeyCode, [In] int KeyButtonState, [In, Out] ref bool CancelDefault);

    /// <summary>
    /// KeyPress has no KeyButtonState parameter, only KeyAscii and the same ref flag, so code
    /// shared with KeyDown and KeyUp cannot assume three arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_KeyPressEventHandler([In] int KeyAscii, [In, Out] ref bool CancelDefault);

    /// <summary>
    /// Has the same three-parameter shape as KeyDown, so one method with matching parameters can
    /// handle both.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_KeyUpEventHandler([In] int KeyCode, [In] int KeyButtonState, [In, Out] ref bool CancelDefault);

    /// <summary>
    /// The int and BSTR string here are input only, as in the scope delegates, but they are named
    /// SequenceNum and ContextString.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_MarkerEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app, [In] int SequenceNum, [In, MarshalAs(UnmanagedType.BStr)] string ContextString);

    [ComVisible(false)]
    public delegate void EApplication_MasterAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);

    [ComVisible(false)]
    public delegate void EApplication_MasterChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);

    [ComVisible(false)]
    public delegate void EApplication_MasterDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);

    /// <summary>
    /// The mouse delegates take five parameters: Button, KeyButtonState, then x and y as doubles,
    /// then the ref flag last. Reordering them in a handler method would stop it matching this
    /// delegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_MouseDownEventHandler([In] int Button, [In] int KeyButtonState, [In] double x, [In] double y, [In, Out] ref bool CancelDefault);

    /// <summary>
    /// MouseMove has the same shape as MouseDown, including the ref flag, so the same rules for
    /// multicast order apply.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_MouseMoveEventHandler([In] int Button, [In] int KeyButtonState, [In] double x, [In] double y, [In, Out] ref bool CancelDefault);

    [ComVisible(false)]
    public delegate void EApplication_MouseUpEventHandler([In] int Button, [In] int KeyButtonState, [In] double x, [In] double y, [In, Out] ref bool CancelDefault);

    /// <summary>
    /// MustFlushScopeBeginning and MustFlushScopeEnded take only the Application, with no scope id,
    /// unlike EnterScope and ExitScope.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_MustFlushScopeBeginningEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_MustFlushScopeEndedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// Takes just the Application, so the handler gets no detail beyond which application raised
    /// it.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_NoEventsPendingEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// This is the first delegate to return a value. If several handlers are combined, invoking the
    /// delegate returns only the last handler's bool and discards the earlier results.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EApplication_OnKeystrokeMessageForAddonEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.MSGWrap MSG);

    [ComVisible(false)]
    public delegate void EApplication_PageAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);

    [ComVisible(false)]
    public delegate void EApplication_PageChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);

    [ComVisible(false)]
    public delegate void EApplication_PageDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);

    /// <summary>
    /// The QueryCancel delegates return bool, so with several handlers attached only the result of
    /// the last one invoked reaches the caller. A handler whose answer must count should not depend
    /// on being combined with others.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelConvertToGroupEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelDocumentCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelMasterDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Master Master);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelPageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);

    /// <summary>
    /// Has the same bool-returning form as the other QueryCancel delegates, applied to the
    /// Application.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelQuitEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelSelectionDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelStyleDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);

    /// <summary>
    /// The Application is passed in only, and the handler's answer goes back through the return
    /// value rather than a ref parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelSuspendEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelUngroupEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    /// <summary>
    /// This is the last delegate that returns bool. Every delegate after it returns void.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EApplication_QueryCancelWindowCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    /// <summary>
    /// Returns void, so a handler attached here has no way to report back to the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_QuitCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    [ComVisible(false)]
    public delegate void EApplication_RunModeEnteredEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);

    [ComVisible(false)]
    public delegate void EApplication_SelectionAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    /// <summary>
    /// SelectionChanged takes a Window, not a Selection as SelectionAdded does, so a handler must
    /// get the selection from that window itself.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_SelectionChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    [ComVisible(false)]
    public delegate void EApplication_SelectionDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    [ComVisible(false)]
    public delegate void EApplication_ShapeAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    /// <summary>
    /// ShapeAdded, ShapeChanged, ShapeExitedTextEdit and ShapeParentChanged share the Shape-only
    /// form. One handler method can serve all four.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_ShapeChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_ShapeExitedTextEditEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_ShapeParentChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_StyleAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);

    /// <summary>
    /// The Style is passed in only, as in StyleAdded and StyleDeleteCanceled.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_StyleChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);

    [ComVisible(false)]
    public delegate void EApplication_StyleDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Style Style);

    [ComVisible(false)]
    public delegate void EApplication_SuspendCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// TextChanged passes the Shape, not the text itself, so a handler reads any new text through
    /// that interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_TextChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);

    [ComVisible(false)]
    public delegate void EApplication_UngroupCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);

    /// <summary>
    /// ViewChanged passes the Window, in the same form as SelectionChanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_ViewChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);

    /// <summary>
    /// PelnotorIsIdle passes the Application in the same form as NoEventsPending.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_PelnotorIsIdleEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Application app);

    /// <summary>
    /// WindowActivated takes a Window, while AppActivated takes the Application, so the two cannot
    /// share a handler method.
    /// </summary>
    [ComVisible(false)]
    public delegate void EApplication_WindowActivatedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);
}

/*
 * Forwards each callback from the contained control to the owning AxDrawingControl. Every method
 * wraps its arguments in a matching event-argument object and passes it to the parent's
 * corresponding Raise method, with the parent as the sender. There are three kinds of method. Key
 * and mouse methods carry cancelDefault by ref in both directions. Query methods and the keystroke
 * method return the parent's bool result. The rest only notify. The only state is the parent
 * reference set at construction, which every method uses.
 */
using System.Windows.Forms;

namespace AxVisOcx
{
    /// <summary>
    /// Handles event multicasting for the AxDrawingControl. Events raised by the contained control are
    /// handled here and multicast to the attached event handlers.
    /// </summary>
    public class AxDrawingControlEventMulticaster : VisOcx.EVisOcx
    {
        /// <summary>
        /// The control whose Raise methods receive every event. It is assigned only in the
        /// constructor. Each handler method dereferences it, so a null value makes any callback
        /// throw NullReferenceException.
        /// </summary>
        AxDrawingControl parent;

        /// <summary>
        /// Stores the parent without checking it, so the instance must be built with the control it
        /// reports to before any callback can arrive.
        /// </summary>
        public AxDrawingControlEventMulticaster(AxDrawingControl parent) : base()
        {
            this.parent = parent;

        }

        /// <summary>
        /// Key callbacks pass cancelDefault in and out. The incoming value seeds the event object,
        /// and whatever the event object holds after raising is written back to the caller.
        /// </summary>
        public virtual void KeyUp(int keyCode, int keyButtonState, ref bool cancelDefault)
        {
            // The event object takes a copy of cancelDefault, because a ref parameter cannot be
            // kept for handlers to change later.
            EVisOcx_KeyUpEvent e = new EVisOcx_KeyUpEvent(keyCode, keyButtonState, cancelDefault);
            parent.RaiseOnKeyUpEvent(parent, e);
            // Copies the result back after the raise. For example, if the caller passes false and
            // a handler sets e.cancelDefault to true, the caller sees true. If this line is
            // removed, handler choices are lost and the caller keeps its original value.
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Follows the same copy-in, raise, copy-back order as KeyUp, but carries only the
        /// character code and no button state.
        /// </summary>
        public virtual void KeyPress(int keyAscii, ref bool cancelDefault)
        {
            EVisOcx_KeyPressEvent e = new EVisOcx_KeyPressEvent(keyAscii, cancelDefault);
            parent.RaiseOnKeyPressEvent(parent, e);
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Follows the same order as KeyUp. The write-back must stay after the raise so that it
        /// reads what handlers left.
        /// </summary>
        public virtual void KeyDown(int keyCode, int keyButtonState, ref bool cancelDefault)
        {
            EVisOcx_KeyDownEvent e = new EVisOcx_KeyDownEvent(keyCode, keyButtonState, cancelDefault);
            parent.RaiseOnKeyDownEvent(parent, e);
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Mouse callbacks add the button and the x and y coordinates as doubles, passed on
        /// unchanged. cancelDefault makes the same round trip through the event object as in the
        /// key methods.
        /// </summary>
        public virtual void MouseUp(int button, int keyButtonState, double x, double y, ref bool cancelDefault)
        {
            EVisOcx_MouseUpEvent e = new EVisOcx_MouseUpEvent(button, keyButtonState, x, y, cancelDefault);
            parent.RaiseOnMouseUpEvent(parent, e);
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Shares the MouseUp pattern. Every handler on the parent runs for each move callback
        /// before the caller reads cancelDefault back.
        /// </summary>
        public virtual void MouseMove(int button, int keyButtonState, double x, double y, ref bool cancelDefault)
        {
            EVisOcx_MouseMoveEvent e = new EVisOcx_MouseMoveEvent(button, keyButtonState, x, y, cancelDefault);
            parent.RaiseOnMouseMoveEvent(parent, e);
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Shares the MouseUp pattern. cancelDefault is read back from the event object only after
        /// the raise returns.
        /// </summary>
        public virtual void MouseDown(int button, int keyButtonState, double x, double y, ref bool cancelDefault)
        {
            EVisOcx_MouseDownEvent e = new EVisOcx_MouseDownEvent(button, keyButtonState, x, y, cancelDefault);
            parent.RaiseOnMouseDownEvent(parent, e);
            cancelDefault = e.cancelDefault;
        }

        /// <summary>
        /// Returns the bool produced by the parent's Raise method unchanged. The message wrapper is
        /// passed through without being examined here.
        /// </summary>
        public virtual bool OnKeystrokeMessageForAddon(Pelnotor.MSGWrap mSG)
        {
            EVisOcx_OnKeystrokeMessageForAddonEvent e = new EVisOcx_OnKeystrokeMessageForAddonEvent(mSG);
            // The parent method is named RaiseOnOnKeystrokeMessageForAddon, with On repeated, and
            // must be called by that exact name.
            bool retval = parent.RaiseOnOnKeystrokeMessageForAddon(parent, e);
            return retval;
        }

        /// <summary>
        /// Notification only: nothing is returned and no value flows back to the caller.
        /// </summary>
        public virtual void WindowCloseCanceled(Pelnotor.Window window)
        {
            EVisOcx_WindowCloseCanceledEvent e = new EVisOcx_WindowCloseCanceledEvent(window);
            parent.RaiseOnWindowCloseCanceled(parent, e);
        }

        /// <summary>
        /// Query callbacks return the parent's answer as is. No value is computed or defaulted
        /// here, so the caller receives exactly what RaiseOnQueryCancelWindowClose yields.
        /// </summary>
        public virtual bool QueryCancelWindowClose(Pelnotor.Window window)
        {
            EVisOcx_QueryCancelWindowCloseEvent e = new EVisOcx_QueryCancelWindowCloseEvent(window);
            // The value passes through a local only to be returned. Adding logic between the raise
            // and the return would change what the caller receives.
            bool retval = parent.RaiseOnQueryCancelWindowClose(parent, e);
            return retval;
        }

        /// <summary>
        /// Window notifications from here to SelectionChanged each wrap only the window and return
        /// nothing.
        /// </summary>
        public virtual void ViewChanged(Pelnotor.Window window)
        {
            EVisOcx_ViewChangedEvent e = new EVisOcx_ViewChangedEvent(window);
            parent.RaiseOnViewChanged(parent, e);
        }

        public virtual void WindowChanged(Pelnotor.Window window)
        {
            EVisOcx_WindowChangedEvent e = new EVisOcx_WindowChangedEvent(window);
            parent.RaiseOnWindowChanged(parent, e);
        }

        public virtual void WindowTurnedToPage(Pelnotor.Window window)
        {
            EVisOcx_WindowTurnedToPageEvent e = new EVisOcx_WindowTurnedToPageEvent(window);
            parent.RaiseOnWindowTurnedToPage(parent, e);
        }

        /// <summary>
        /// Raised before the page turn, with only the window passed. No cancel flag or return value
        /// goes back to the caller.
        /// </summary>
        public virtual void BeforeWindowPageTurn(Pelnotor.Window window)
        {
            EVisOcx_BeforeWindowPageTurnEvent e = new EVisOcx_BeforeWindowPageTurnEvent(window);
            parent.RaiseOnBeforeWindowPageTurn(parent, e);
        }

        /// <summary>
        /// Carries the window, not the selection. Handlers that need the selection must obtain it
        /// from that window.
        /// </summary>
        public virtual void BeforeWindowSelDelete(Pelnotor.Window window)
        {
            EVisOcx_BeforeWindowSelDeleteEvent e = new EVisOcx_BeforeWindowSelDeleteEvent(window);
            parent.RaiseOnBeforeWindowSelDelete(parent, e);
        }

        public virtual void WindowActivated(Pelnotor.Window window)
        {
            EVisOcx_WindowActivatedEvent e = new EVisOcx_WindowActivatedEvent(window);
            parent.RaiseOnWindowActivated(parent, e);
        }

        /// <summary>
        /// Notification only. Any cancellation of a window close travels through
        /// QueryCancelWindowClose, not through this method.
        /// </summary>
        public virtual void BeforeWindowClosed(Pelnotor.Window window)
        {
            EVisOcx_BeforeWindowClosedEvent e = new EVisOcx_BeforeWindowClosedEvent(window);
            parent.RaiseOnBeforeWindowClosed(parent, e);
        }

        public virtual void SelectionChanged(Pelnotor.Window window)
        {
            EVisOcx_SelectionChangedEvent e = new EVisOcx_SelectionChangedEvent(window);
            parent.RaiseOnSelectionChanged(parent, e);
        }

        /// <summary>
        /// Selection-based callbacks follow the same pairs as the window ones: a Query method
        /// returns the parent's bool, and a Canceled method only notifies.
        /// </summary>
        public virtual void ConvertToGroupCanceled(Pelnotor.Selection selection)
        {
            EVisOcx_ConvertToGroupCanceledEvent e = new EVisOcx_ConvertToGroupCanceledEvent(selection);
            parent.RaiseOnConvertToGroupCanceled(parent, e);
        }

        /// <summary>
        /// Returns the parent's bool from RaiseOnQueryCancelConvertToGroup without change.
        /// </summary>
        public virtual bool QueryCancelConvertToGroup(Pelnotor.Selection selection)
        {
            EVisOcx_QueryCancelConvertToGroupEvent e = new EVisOcx_QueryCancelConvertToGroupEvent(selection);
            bool retval = parent.RaiseOnQueryCancelConvertToGroup(parent, e);
            return retval;
        }

        /// <summary>
        /// Notification paired with QueryCancelUngroup. It returns nothing.
        /// </summary>
        public virtual void UngroupCanceled(Pelnotor.Selection selection)
        {
            EVisOcx_UngroupCanceledEvent e = new EVisOcx_UngroupCanceledEvent(selection);
            parent.RaiseOnUngroupCanceled(parent, e);
        }

        /// <summary>
        /// Passes the parent's bool straight back to the caller.
        /// </summary>
        public virtual bool QueryCancelUngroup(Pelnotor.Selection selection)
        {
            EVisOcx_QueryCancelUngroupEvent e = new EVisOcx_QueryCancelUngroupEvent(selection);
            bool retval = parent.RaiseOnQueryCancelUngroup(parent, e);
            return retval;
        }

        public virtual void SelectionDeleteCanceled(Pelnotor.Selection selection)
        {
            EVisOcx_SelectionDeleteCanceledEvent e = new EVisOcx_SelectionDeleteCanceledEvent(selection);
            parent.RaiseOnSelectionDeleteCanceled(parent, e);
        }

        /// <summary>
        /// Passes the parent's bool straight back. This method is the counterpart of the
        /// notification-only SelectionDeleteCanceled above.
        /// </summary>
        public virtual bool QueryCancelSelectionDelete(Pelnotor.Selection selection)
        {
            EVisOcx_QueryCancelSelectionDeleteEvent e = new EVisOcx_QueryCancelSelectionDeleteEvent(selection);
            bool retval = parent.RaiseOnQueryCancelSelectionDelete(parent, e);
            return retval;
        }

        /// <summary>
        /// Shape callbacks from here to ShapeParentChanged carry only the shape and return nothing.
        /// </summary>
        public virtual void ShapeExitedTextEdit(Pelnotor.Shape shape)
        {
            EVisOcx_ShapeExitedTextEditEvent e = new EVisOcx_ShapeExitedTextEditEvent(shape);
            parent.RaiseOnShapeExitedTextEdit(parent, e);
        }

        public virtual void BeforeShapeTextEdit(Pelnotor.Shape shape)
        {
            EVisOcx_BeforeShapeTextEditEvent e = new EVisOcx_BeforeShapeTextEditEvent(shape);
            parent.RaiseOnBeforeShapeTextEdit(parent, e);
        }

        public virtual void ShapeParentChanged(Pelnotor.Shape shape)
        {
            EVisOcx_ShapeParentChangedEvent e = new EVisOcx_ShapeParentChangedEvent(shape);
            parent.RaiseOnShapeParentChanged(parent, e);
        }

        /// <summary>
        /// Page, master, style and document callbacks repeat the pairing: a Canceled method only
        /// notifies, and a QueryCancel method returns the parent's result.
        /// </summary>
        public virtual void PageDeleteCanceled(Pelnotor.Page page)
        {
            EVisOcx_PageDeleteCanceledEvent e = new EVisOcx_PageDeleteCanceledEvent(page);
            parent.RaiseOnPageDeleteCanceled(parent, e);
        }

        /// <summary>
        /// Returns the parent's bool for the page unchanged.
        /// </summary>
        public virtual bool QueryCancelPageDelete(Pelnotor.Page page)
        {
            EVisOcx_QueryCancelPageDeleteEvent e = new EVisOcx_QueryCancelPageDeleteEvent(page);
            bool retval = parent.RaiseOnQueryCancelPageDelete(parent, e);
            return retval;
        }

        /// <summary>
        /// Notification only, carrying the master.
        /// </summary>
        public virtual void MasterDeleteCanceled(Pelnotor.Master master)
        {
            EVisOcx_MasterDeleteCanceledEvent e = new EVisOcx_MasterDeleteCanceledEvent(master);
            parent.RaiseOnMasterDeleteCanceled(parent, e);
        }

        /// <summary>
        /// Returns the parent's bool for the master unchanged.
        /// </summary>
        public virtual bool QueryCancelMasterDelete(Pelnotor.Master master)
        {
            EVisOcx_QueryCancelMasterDeleteEvent e = new EVisOcx_QueryCancelMasterDeleteEvent(master);
            bool retval = parent.RaiseOnQueryCancelMasterDelete(parent, e);
            return retval;
        }

        /// <summary>
        /// Notification only, carrying the style.
        /// </summary>
        public virtual void StyleDeleteCanceled(Pelnotor.Style style)
        {
            EVisOcx_StyleDeleteCanceledEvent e = new EVisOcx_StyleDeleteCanceledEvent(style);
            parent.RaiseOnStyleDeleteCanceled(parent, e);
        }

        /// <summary>
        /// Returns the parent's bool for the style unchanged.
        /// </summary>
        public virtual bool QueryCancelStyleDelete(Pelnotor.Style style)
        {
            EVisOcx_QueryCancelStyleDeleteEvent e = new EVisOcx_QueryCancelStyleDeleteEvent(style);
            bool retval = parent.RaiseOnQueryCancelStyleDelete(parent, e);
            return retval;
        }

        /// <summary>
        /// Notification only, carrying the document.
        /// </summary>
        public virtual void DocumentCloseCanceled(Pelnotor.Document doc)
        {
            EVisOcx_DocumentCloseCanceledEvent e = new EVisOcx_DocumentCloseCanceledEvent(doc);
            parent.RaiseOnDocumentCloseCanceled(parent, e);
        }

        /// <summary>
        /// Returns the parent's bool for the document unchanged.
        /// </summary>
        public virtual bool QueryCancelDocumentClose(Pelnotor.Document doc)
        {
            EVisOcx_QueryCancelDocumentCloseEvent e = new EVisOcx_QueryCancelDocumentCloseEvent(doc);
            bool retval = parent.RaiseOnQueryCancelDocumentClose(parent, e);
            return retval;
        }

        /// <summary>
        /// Document notifications from here on each wrap only the document and return nothing. That
        /// includes the before-save methods, which cannot veto anything through this class.
        /// </summary>
        public virtual void BeforeDocumentSaveAs(Pelnotor.Document doc)
        {
            EVisOcx_BeforeDocumentSaveAsEvent e = new EVisOcx_BeforeDocumentSaveAsEvent(doc);
            parent.RaiseOnBeforeDocumentSaveAs(parent, e);
        }

        public virtual void BeforeDocumentSave(Pelnotor.Document doc)
        {
            EVisOcx_BeforeDocumentSaveEvent e = new EVisOcx_BeforeDocumentSaveEvent(doc);
            parent.RaiseOnBeforeDocumentSave(parent, e);
        }

        /// <summary>
        /// Mode-change notifications carry the document and return nothing.
        /// </summary>
        public virtual void DesignModeEntered(Pelnotor.Document doc)
        {
            EVisOcx_DesignModeEnteredEvent e = new EVisOcx_DesignModeEnteredEvent(doc);
            parent.RaiseOnDesignModeEntered(parent, e);
        }

        public virtual void RunModeEntered(Pelnotor.Document doc)
        {
            EVisOcx_RunModeEnteredEvent e = new EVisOcx_RunModeEnteredEvent(doc);
            parent.RaiseOnRunModeEntered(parent, e);
        }

        /// <summary>
        /// Carries the selection rather than the window, unlike BeforeWindowSelDelete.
        /// </summary>
        public virtual void BeforeSelectionDelete(Pelnotor.Selection selection)
        {
            EVisOcx_BeforeSelectionDeleteEvent e = new EVisOcx_BeforeSelectionDeleteEvent(selection);
            parent.RaiseOnBeforeSelectionDelete(parent, e);
        }

        /// <summary>
        /// Notification only, carrying the added shape.
        /// </summary>
        public virtual void ShapeAdded(Pelnotor.Shape shape)
        {
            EVisOcx_ShapeAddedEvent e = new EVisOcx_ShapeAddedEvent(shape);
            parent.RaiseOnShapeAdded(parent, e);
        }

        /// <summary>
        /// Notification only. Any veto of a page delete goes through QueryCancelPageDelete.
        /// </summary>
        public virtual void BeforePageDelete(Pelnotor.Page page)
        {
            EVisOcx_BeforePageDeleteEvent e = new EVisOcx_BeforePageDeleteEvent(page);
            parent.RaiseOnBeforePageDelete(parent, e);
        }

        public virtual void PageChanged(Pelnotor.Page page)
        {
            EVisOcx_PageChangedEvent e = new EVisOcx_PageChangedEvent(page);
            parent.RaiseOnPageChanged(parent, e);
        }

        public virtual void PageAdded(Pelnotor.Page page)
        {
            EVisOcx_PageAddedEvent e = new EVisOcx_PageAddedEvent(page);
            parent.RaiseOnPageAdded(parent, e);
        }

        /// <summary>
        /// Notification only. Any veto of a master delete goes through QueryCancelMasterDelete.
        /// </summary>
        public virtual void BeforeMasterDelete(Pelnotor.Master master)
        {
            EVisOcx_BeforeMasterDeleteEvent e = new EVisOcx_BeforeMasterDeleteEvent(master);
            parent.RaiseOnBeforeMasterDelete(parent, e);
        }

        public virtual void MasterChanged(Pelnotor.Master master)
        {
            EVisOcx_MasterChangedEvent e = new EVisOcx_MasterChangedEvent(master);
            parent.RaiseOnMasterChanged(parent, e);
        }

        public virtual void MasterAdded(Pelnotor.Master master)
        {
            EVisOcx_MasterAddedEvent e = new EVisOcx_MasterAddedEvent(master);
            parent.RaiseOnMasterAdded(parent, e);
        }

        public virtual void BeforeStyleDelete(Pelnotor.Style style)
        {
            EVisOcx_BeforeStyleDeleteEvent e = new EVisOcx_BeforeStyleDeleteEvent(style);
            parent.RaiseOnBeforeStyleDelete(parent, e);
        }

        /// <summary>
        /// Notification only, carrying the style.
        /// </summary>
        public virtual void StyleChanged(Pelnotor.Style style)
        {
            EVisOcx_StyleChangedEvent e = new EVisOcx_StyleChangedEvent(style);
            // The parent method is named RaiseOnStyleChangedEvent, with an Event suffix that its
            // sibling style methods lack.
            parent.RaiseOnStyleChangedEvent(parent, e);
        }

        public virtual void StyleAdded(Pelnotor.Style style)
        {
            EVisOcx_StyleAddedEvent e = new EVisOcx_StyleAddedEvent(style);
            parent.RaiseOnStyleAdded(parent, e);
        }

        /// <summary>
        /// Notification only. Any veto of a document close goes through QueryCancelDocumentClose.
        /// </summary>
        public virtual void BeforeDocumentClose(Pelnotor.Document doc)
        {
            EVisOcx_BeforeDocumentCloseEvent e = new EVisOcx_BeforeDocumentCloseEvent(doc);
            parent.RaiseOnBeforeDocumentClose(parent, e);
        }

        public virtual void DocumentChanged(Pelnotor.Document doc)
        {
            EVisOcx_DocumentChangedEvent e = new EVisOcx_DocumentChangedEvent(doc);
            parent.RaiseOnDocumentChanged(parent, e);
        }

        public virtual void DocumentSavedAs(Pelnotor.Document doc)
        {
            EVisOcx_DocumentSavedAsEvent e = new EVisOcx_DocumentSavedAsEvent(doc);
            parent.RaiseOnDocumentSavedAs(parent, e);
        }

        /// <summary>
        /// Notification only, carrying the saved document.
        /// </summary>
        public virtual void DocumentSaved(Pelnotor.Document doc)
        {
            EVisOcx_DocumentSavedEvent e = new EVisOcx_DocumentSavedEvent(doc);
            parent.RaiseOnDocumentSaved(parent, e);
        }

        public virtual void DocumentCreated(Pelnotor.Document doc)
        {
            EVisOcx_DocumentCreatedEvent e = new EVisOcx_DocumentCreatedEvent(doc);
            parent.RaiseOnDocumentCreated(parent, e);
        }

        /// <summary>
        /// The last document notification: it wraps the opened document and returns nothing.
        /// </summary>
        public virtual void DocumentOpened(Pelnotor.Document doc)
        {
            EVisOcx_DocumentOpenedEvent e = new EVisOcx_DocumentOpenedEvent(doc);
            parent.RaiseOnDocumentOpened(parent, e);
        }
    }
}

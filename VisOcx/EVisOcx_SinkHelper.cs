#pragma warning disable CS1591

namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// 标识 _SinkHelper 类。此类提供具有指定 CLSID 和 IID 的源接口所公开的事件的连接点支持，该 CLSID 和 IID 由属性转换为 .NET Framework 类型。
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class EVisOcx_SinkHelper : VisOcx.EVisOcx
    {
        /// <summary>
        /// 用于注册要接收的 "KeyUp" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_KeyUpEventHandler m_KeyUpDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "KeyPress" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_KeyPressEventHandler m_KeyPressDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "KeyDown" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_KeyDownEventHandler m_KeyDownDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MouseUp" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MouseUpEventHandler m_MouseUpDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MouseMove" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MouseMoveEventHandler m_MouseMoveDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MouseDown" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MouseDownEventHandler m_MouseDownDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "OnKeystrokeMessageForAddon" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_OnKeystrokeMessageForAddonEventHandler m_OnKeystrokeMessageForAddonDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "WindowCloseCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_WindowCloseCanceledEventHandler m_WindowCloseCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelWindowClose" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelWindowCloseEventHandler m_QueryCancelWindowCloseDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "ViewChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_ViewChangedEventHandler m_ViewChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "WindowChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_WindowChangedEventHandler m_WindowChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "WindowTurnedToPage" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_WindowTurnedToPageEventHandler m_WindowTurnedToPageDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeWindowPageTurn" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeWindowPageTurnEventHandler m_BeforeWindowPageTurnDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeWindowSelDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeWindowSelDeleteEventHandler m_BeforeWindowSelDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "WindowActivated" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_WindowActivatedEventHandler m_WindowActivatedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeWindowClosed" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeWindowClosedEventHandler m_BeforeWindowClosedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "SelectionChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_SelectionChangedEventHandler m_SelectionChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "ConvertToGroupCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_ConvertToGroupCanceledEventHandler m_ConvertToGroupCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelConvertToGroup" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelConvertToGroupEventHandler m_QueryCancelConvertToGroupDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "UngroupCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_UngroupCanceledEventHandler m_UngroupCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelUngroup" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelUngroupEventHandler m_QueryCancelUngroupDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "SelectionDeleteCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_SelectionDeleteCanceledEventHandler m_SelectionDeleteCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelSelectionDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelSelectionDeleteEventHandler m_QueryCancelSelectionDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "ShapeExitedTextEdit" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_ShapeExitedTextEditEventHandler m_ShapeExitedTextEditDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeShapeTextEdit" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeShapeTextEditEventHandler m_BeforeShapeTextEditDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "ShapeParentChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_ShapeParentChangedEventHandler m_ShapeParentChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "PageDeleteCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_PageDeleteCanceledEventHandler m_PageDeleteCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelPageDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelPageDeleteEventHandler m_QueryCancelPageDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MasterDeleteCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MasterDeleteCanceledEventHandler m_MasterDeleteCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelMasterDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelMasterDeleteEventHandler m_QueryCancelMasterDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "StyleDeleteCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_StyleDeleteCanceledEventHandler m_StyleDeleteCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelStyleDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelStyleDeleteEventHandler m_QueryCancelStyleDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentCloseCanceled" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentCloseCanceledEventHandler m_DocumentCloseCanceledDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "QueryCancelDocumentClose" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_QueryCancelDocumentCloseEventHandler m_QueryCancelDocumentCloseDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeDocumentSaveAs" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeDocumentSaveAsEventHandler m_BeforeDocumentSaveAsDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeDocumentSave" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeDocumentSaveEventHandler m_BeforeDocumentSaveDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DesignModeEntered" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DesignModeEnteredEventHandler m_DesignModeEnteredDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "RunModeEntered" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_RunModeEnteredEventHandler m_RunModeEnteredDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeSelectionDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeSelectionDeleteEventHandler m_BeforeSelectionDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "ShapeAdded" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_ShapeAddedEventHandler m_ShapeAddedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforePageDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforePageDeleteEventHandler m_BeforePageDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "PageChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_PageChangedEventHandler m_PageChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "PageAdded" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_PageAddedEventHandler m_PageAddedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeMasterDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeMasterDeleteEventHandler m_BeforeMasterDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MasterChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MasterChangedEventHandler m_MasterChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "MasterAdded" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_MasterAddedEventHandler m_MasterAddedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeStyleDelete" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeStyleDeleteEventHandler m_BeforeStyleDeleteDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "StyleChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_StyleChangedEventHandler m_StyleChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "StyleAdded" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_StyleAddedEventHandler m_StyleAddedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "BeforeDocumentClose" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_BeforeDocumentCloseEventHandler m_BeforeDocumentCloseDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentChanged" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentChangedEventHandler m_DocumentChangedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentSavedAs" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentSavedAsEventHandler m_DocumentSavedAsDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentSaved" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentSavedEventHandler m_DocumentSavedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentCreated" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentCreatedEventHandler m_DocumentCreatedDelegate;
        
        /// <summary>
        /// 用于注册要接收的 "DocumentOpened" 事件的委托。
        /// </summary>
        public VisOcx.EVisOcx_DocumentOpenedEventHandler m_DocumentOpenedDelegate;
        
        /// <summary>
        /// 控件的 .NET Framework 代理提供的 COM 连接点 Cookie（由 System.Runtime.InteropServices.UCOMIConnectionPoint.Advise 返回）。
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards a key-release notification. The key code and flag values reach the handler
        /// unchanged. Cancel is passed by reference, so a value the handler sets is what the caller
        /// sees after this method returns. With no handler set, Cancel keeps whatever value the
        /// caller passed in.
        /// </summary>
        public void KeyUp(int pKeyCode, int pKeyFlags, ref bool Cancel)
        {
            // Checking for null first makes an unregistered event a no-op; invoking a null
            // delegate would throw NullReferenceException back to whatever raised the event.
            if ((this.m_KeyUpDelegate != null))
            {
                // If several handlers are combined into this delegate, they run in invocation-list
                // order and share one Cancel variable, so a later handler sees and can overwrite
                // what an earlier one set. For example, true from the first and false from the
                // second leaves Cancel false.
                this.m_KeyUpDelegate(pKeyCode, pKeyFlags, ref Cancel);
            }
        }
        
        /// <summary>
        /// Same pattern as KeyUp, but with a single KeyAscii value instead of a key code and flags;
        /// the integer reaches the handler without any conversion.
        /// </summary>
        public void KeyPress(int KeyAscii, ref bool Cancel)
        {
            if ((this.m_KeyPressDelegate != null))
            {
                this.m_KeyPressDelegate(KeyAscii, ref Cancel);
            }
        }
        
        /// <summary>
        /// Key-down counterpart of KeyUp with the same argument list, forwarded in the same order;
        /// Cancel again travels by reference through every combined handler.
        /// </summary>
        public void KeyDown(int pKeyCode, int pKeyFlags, ref bool Cancel)
        {
            if ((this.m_KeyDownDelegate != null))
            {
                this.m_KeyDownDelegate(pKeyCode, pKeyFlags, ref Cancel);
            }
        }
        
        /// <summary>
        /// Passes the button value, the key/button state and the x and y coordinates through
        /// exactly as received. No scaling or unit conversion happens here, so any coordinate
        /// translation is up to the handler.
        /// </summary>
        public void MouseUp(int Button, int KeyButtonState, double x, double y, ref bool Cancel)
        {
            if ((this.m_MouseUpDelegate != null))
            {
                // Argument order at this call must match the order the delegate declares; swapping
                // x and y would still compile because both are double.
                this.m_MouseUpDelegate(Button, KeyButtonState, x, y, ref Cancel);
            }
        }
        
        /// <summary>
        /// Takes the same five arguments as MouseUp and forwards them in the same order, with
        /// Cancel shared by reference across combined handlers.
        /// </summary>
        public void MouseMove(int Button, int KeyButtonState, double x, double y, ref bool Cancel)
        {
            if ((this.m_MouseMoveDelegate != null))
            {
                this.m_MouseMoveDelegate(Button, KeyButtonState, x, y, ref Cancel);
            }
        }
        
        /// <summary>
        /// The three mouse methods differ only in which delegate field they read, so a change to
        /// argument handling in one should be mirrored in the other two.
        /// </summary>
        public void MouseDown(int Button, int KeyButtonState, double x, double y, ref bool Cancel)
        {
            if ((this.m_MouseDownDelegate != null))
            {
                this.m_MouseDownDelegate(Button, KeyButtonState, x, y, ref Cancel);
            }
        }
        
        /// <summary>
        /// Returns a value: the handler's bool goes back to the caller, and Message is handed to
        /// the handler as is, without being inspected here.
        /// </summary>
        public bool OnKeystrokeMessageForAddon(Pelnotor.MSGWrap Message)
        {
            // Starting from default(bool), which is false, makes the result false whenever no
            // handler is registered. For example, with m_OnKeystrokeMessageForAddonDelegate null,
            // the method returns false without calling anything.
            bool value = default(bool);
            if ((this.m_OnKeystrokeMessageForAddonDelegate != null))
            {
                // With a multicast delegate, every handler runs but only the last one's return
                // value is kept; handlers returning true then false yield false.
                value = this.m_OnKeystrokeMessageForAddonDelegate(Message);
            }
            // The single exit returns either the handler's answer or the false default.
            return value;
        }
        
        /// <summary>
        /// Only passes the Window on. There is no result and no Cancel flag, so handlers cannot
        /// influence the caller through this method.
        /// </summary>
        public void WindowCloseCanceled(Pelnotor.Window Window)
        {
            if ((this.m_WindowCloseCanceledDelegate != null))
            {
                this.m_WindowCloseCanceledDelegate(Window);
            }
        }
        
        /// <summary>
        /// Returns the registered handler's answer for the given Window. A caller that gets false
        /// cannot tell "no handler registered" apart from a handler that answered false.
        /// </summary>
        public bool QueryCancelWindowClose(Pelnotor.Window Window)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelWindowCloseDelegate != null))
            {
                // Nothing here catches exceptions, so a handler that throws sends the exception
                // straight out of this method and no value is returned.
                value = this.m_QueryCancelWindowCloseDelegate(Window);
            }
            return value;
        }
        
        /// <summary>
        /// The window methods from here through SelectionChanged share one shape: a single Window
        /// argument, no return value and no Cancel flag, forwarded only when the matching field is
        /// set.
        /// </summary>
        public void ViewChanged(Pelnotor.Window Window)
        {
            if ((this.m_ViewChangedDelegate != null))
            {
                this.m_ViewChangedDelegate(Window);
            }
        }
        
        public void WindowChanged(Pelnotor.Window Window)
        {
            if ((this.m_WindowChangedDelegate != null))
            {
                this.m_WindowChangedDelegate(Window);
            }
        }
        
        /// <summary>
        /// Reads m_WindowTurnedToPageDelegate, not m_BeforeWindowPageTurnDelegate, so the handlers
        /// for before and after a page turn are registered separately.
        /// </summary>
        public void WindowTurnedToPage(Pelnotor.Window Window)
        {
            if ((this.m_WindowTurnedToPageDelegate != null))
            {
                this.m_WindowTurnedToPageDelegate(Window);
            }
        }
        
        /// <summary>
        /// Assigning only this before-turn handler does not make WindowTurnedToPage call anything,
        /// since each method checks its own field.
        /// </summary>
        public void BeforeWindowPageTurn(Pelnotor.Window Window)
        {
            if ((this.m_BeforeWindowPageTurnDelegate != null))
            {
                this.m_BeforeWindowPageTurnDelegate(Window);
            }
        }
        
        /// <summary>
        /// Despite the selection-related name, this method receives a Window rather than a
        /// Selection and forwards that Window to its handler.
        /// </summary>
        public void BeforeWindowSelDelete(Pelnotor.Window Window)
        {
            if ((this.m_BeforeWindowSelDeleteDelegate != null))
            {
                this.m_BeforeWindowSelDeleteDelegate(Window);
            }
        }
        
        public void WindowActivated(Pelnotor.Window Window)
        {
            if ((this.m_WindowActivatedDelegate != null))
            {
                this.m_WindowActivatedDelegate(Window);
            }
        }
        
        /// <summary>
        /// Reports only the Window. With no Cancel flag or return value, a handler has no way
        /// through this method to affect what the caller does next.
        /// </summary>
        public void BeforeWindowClosed(Pelnotor.Window Window)
        {
            if ((this.m_BeforeWindowClosedDelegate != null))
            {
                this.m_BeforeWindowClosedDelegate(Window);
            }
        }
        
        /// <summary>
        /// Passes the Window rather than a Selection object, unlike the group, ungroup and delete
        /// methods that follow.
        /// </summary>
        public void SelectionChanged(Pelnotor.Window Window)
        {
            if ((this.m_SelectionChangedDelegate != null))
            {
                this.m_SelectionChangedDelegate(Window);
            }
        }
        
        /// <summary>
        /// The selection events pass the Pelnotor.Selection that the operation applies to.
        /// </summary>
        public void ConvertToGroupCanceled(Pelnotor.Selection Selection)
        {
            if ((this.m_ConvertToGroupCanceledDelegate != null))
            {
                this.m_ConvertToGroupCanceledDelegate(Selection);
            }
        }
        
        /// <summary>
        /// Paired with ConvertToGroupCanceled. This one returns the handler's bool, false by
        /// default, while the Canceled method returns nothing; the two read different delegate
        /// fields.
        /// </summary>
        public bool QueryCancelConvertToGroup(Pelnotor.Selection Selection)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelConvertToGroupDelegate != null))
            {
                value = this.m_QueryCancelConvertToGroupDelegate(Selection);
            }
            return value;
        }
        
        /// <summary>
        /// Notify-only half of the ungroup pair; it forwards the Selection and returns nothing.
        /// </summary>
        public void UngroupCanceled(Pelnotor.Selection Selection)
        {
            if ((this.m_UngroupCanceledDelegate != null))
            {
                this.m_UngroupCanceledDelegate(Selection);
            }
        }
        
        /// <summary>
        /// Returns the handler's answer for an ungroup of Selection. When several handlers are
        /// combined, only the last one's bool comes back.
        /// </summary>
        public bool QueryCancelUngroup(Pelnotor.Selection Selection)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelUngroupDelegate != null))
            {
                value = this.m_QueryCancelUngroupDelegate(Selection);
            }
            return value;
        }
        
        /// <summary>
        /// The selection-delete pair splits the same way: this method only notifies, and
        /// QueryCancelSelectionDelete below returns a bool.
        /// </summary>
        public void SelectionDeleteCanceled(Pelnotor.Selection Selection)
        {
            if ((this.m_SelectionDeleteCanceledDelegate != null))
            {
                this.m_SelectionDeleteCanceledDelegate(Selection);
            }
        }
        
        /// <summary>
        /// As with the other query methods, the result is false unless
        /// m_QueryCancelSelectionDeleteDelegate is set and its last handler returns true.
        /// </summary>
        public bool QueryCancelSelectionDelete(Pelnotor.Selection Selection)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelSelectionDeleteDelegate != null))
            {
                value = this.m_QueryCancelSelectionDeleteDelegate(Selection);
            }
            return value;
        }
        
        /// <summary>
        /// The shape events pass the affected Pelnotor.Shape.
        /// </summary>
        public void ShapeExitedTextEdit(Pelnotor.Shape Shape)
        {
            if ((this.m_ShapeExitedTextEditDelegate != null))
            {
                this.m_ShapeExitedTextEditDelegate(Shape);
            }
        }
        
        /// <summary>
        /// Has no Cancel flag and returns nothing, so handlers cannot stop a text edit through this
        /// method.
        /// </summary>
        public void BeforeShapeTextEdit(Pelnotor.Shape Shape)
        {
            if ((this.m_BeforeShapeTextEditDelegate != null))
            {
                this.m_BeforeShapeTextEditDelegate(Shape);
            }
        }
        
        /// <summary>
        /// Forwards only the Shape. Any details of the parent change must come from that Shape
        /// object, since nothing else is passed.
        /// </summary>
        public void ShapeParentChanged(Pelnotor.Shape Shape)
        {
            if ((this.m_ShapeParentChangedDelegate != null))
            {
                this.m_ShapeParentChangedDelegate(Shape);
            }
        }
        
        /// <summary>
        /// Notify-only member of the page pair; it returns nothing regardless of what the handler
        /// does.
        /// </summary>
        public void PageDeleteCanceled(Pelnotor.Page Page)
        {
            if ((this.m_PageDeleteCanceledDelegate != null))
            {
                this.m_PageDeleteCanceledDelegate(Page);
            }
        }
        
        /// <summary>
        /// The false default applies here too: with m_QueryCancelPageDeleteDelegate unset, a query
        /// about any Page returns false.
        /// </summary>
        public bool QueryCancelPageDelete(Pelnotor.Page Page)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelPageDeleteDelegate != null))
            {
                value = this.m_QueryCancelPageDeleteDelegate(Page);
            }
            return value;
        }
        
        /// <summary>
        /// Master pair, notify side: forwards the Master and returns nothing.
        /// </summary>
        public void MasterDeleteCanceled(Pelnotor.Master Master)
        {
            if ((this.m_MasterDeleteCanceledDelegate != null))
            {
                this.m_MasterDeleteCanceledDelegate(Master);
            }
        }
        
        /// <summary>
        /// Master pair, query side: returns the handler's bool or false, using the same
        /// default-then-assign steps as the other query methods.
        /// </summary>
        public bool QueryCancelMasterDelete(Pelnotor.Master Master)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelMasterDeleteDelegate != null))
            {
                value = this.m_QueryCancelMasterDeleteDelegate(Master);
            }
            return value;
        }
        
        /// <summary>
        /// Style pair, notify side; it reads m_StyleDeleteCanceledDelegate only.
        /// </summary>
        public void StyleDeleteCanceled(Pelnotor.Style Style)
        {
            if ((this.m_StyleDeleteCanceledDelegate != null))
            {
                this.m_StyleDeleteCanceledDelegate(Style);
            }
        }
        
        /// <summary>
        /// Style pair, query side; an unset m_QueryCancelStyleDeleteDelegate yields false.
        /// </summary>
        public bool QueryCancelStyleDelete(Pelnotor.Style Style)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelStyleDeleteDelegate != null))
            {
                value = this.m_QueryCancelStyleDeleteDelegate(Style);
            }
            return value;
        }
        
        /// <summary>
        /// Document pair, notify side; it forwards the Document and nothing else.
        /// </summary>
        public void DocumentCloseCanceled(Pelnotor.Document Document)
        {
            if ((this.m_DocumentCloseCanceledDelegate != null))
            {
                this.m_DocumentCloseCanceledDelegate(Document);
            }
        }
        
        /// <summary>
        /// Document pair, query side. It is the only document method that returns a value, so it is
        /// the only one whose handler result reaches the caller.
        /// </summary>
        public bool QueryCancelDocumentClose(Pelnotor.Document Document)
        {
            bool value = default(bool);
            if ((this.m_QueryCancelDocumentCloseDelegate != null))
            {
                value = this.m_QueryCancelDocumentCloseDelegate(Document);
            }
            return value;
        }
        
        /// <summary>
        /// Reads m_BeforeDocumentSaveAsDelegate, separate from m_BeforeDocumentSaveDelegate used by
        /// the next method, so a handler meant for both must be assigned to both fields.
        /// </summary>
        public void BeforeDocumentSaveAs(Pelnotor.Document Document)
        {
            if ((this.m_BeforeDocumentSaveAsDelegate != null))
            {
                this.m_BeforeDocumentSaveAsDelegate(Document);
            }
        }
        
        public void BeforeDocumentSave(Pelnotor.Document Document)
        {
            if ((this.m_BeforeDocumentSaveDelegate != null))
            {
                this.m_BeforeDocumentSaveDelegate(Document);
            }
        }
        
        /// <summary>
        /// Design-mode and run-mode switches each have their own field, and both methods receive
        /// only the Document.
        /// </summary>
        public void DesignModeEntered(Pelnotor.Document Document)
        {
            if ((this.m_DesignModeEnteredDelegate != null))
            {
                this.m_DesignModeEnteredDelegate(Document);
            }
        }
        
        public void RunModeEntered(Pelnotor.Document Document)
        {
            if ((this.m_RunModeEnteredDelegate != null))
            {
                this.m_RunModeEnteredDelegate(Document);
            }
        }
        
        /// <summary>
        /// Unlike BeforeWindowSelDelete, which passes a Window, this method passes the Selection
        /// itself.
        /// </summary>
        public void BeforeSelectionDelete(Pelnotor.Selection Selection)
        {
            if ((this.m_BeforeSelectionDeleteDelegate != null))
            {
                this.m_BeforeSelectionDeleteDelegate(Selection);
            }
        }
        
        /// <summary>
        /// Forwards the added Shape; with no handler set, the call returns without doing anything.
        /// </summary>
        public void ShapeAdded(Pelnotor.Shape Shape)
        {
            if ((this.m_ShapeAddedDelegate != null))
            {
                this.m_ShapeAddedDelegate(Shape);
            }
        }
        
        /// <summary>
        /// Only notifies. The page-delete method whose handler answer reaches the caller is
        /// QueryCancelPageDelete, which reads a different field.
        /// </summary>
        public void BeforePageDelete(Pelnotor.Page Page)
        {
            if ((this.m_BeforePageDeleteDelegate != null))
            {
                this.m_BeforePageDeleteDelegate(Page);
            }
        }
        
        /// <summary>
        /// Page notifications from here on carry only the Page and return nothing.
        /// </summary>
        public void PageChanged(Pelnotor.Page Page)
        {
            if ((this.m_PageChangedDelegate != null))
            {
                this.m_PageChangedDelegate(Page);
            }
        }
        
        public void PageAdded(Pelnotor.Page Page)
        {
            if ((this.m_PageAddedDelegate != null))
            {
                this.m_PageAddedDelegate(Page);
            }
        }
        
        /// <summary>
        /// Only notifies about the Master; QueryCancelMasterDelete is the method that returns a
        /// handler result.
        /// </summary>
        public void BeforeMasterDelete(Pelnotor.Master Master)
        {
            if ((this.m_BeforeMasterDeleteDelegate != null))
            {
                this.m_BeforeMasterDeleteDelegate(Master);
            }
        }
        
        public void MasterChanged(Pelnotor.Master Master)
        {
            if ((this.m_MasterChangedDelegate != null))
            {
                this.m_MasterChangedDelegate(Master);
            }
        }
        
        /// <summary>
        /// Forwards the Master for an addition; each master method reads a distinct field, so
        /// handlers are registered per method.
        /// </summary>
        public void MasterAdded(Pelnotor.Master Master)
        {
            if ((this.m_MasterAddedDelegate != null))
            {
                this.m_MasterAddedDelegate(Master);
            }
        }
        
        /// <summary>
        /// Only notifies about the Style; the returning counterpart is QueryCancelStyleDelete.
        /// </summary>
        public void BeforeStyleDelete(Pelnotor.Style Style)
        {
            if ((this.m_BeforeStyleDeleteDelegate != null))
            {
                this.m_BeforeStyleDeleteDelegate(Style);
            }
        }
        
        public void StyleChanged(Pelnotor.Style Style)
        {
            if ((this.m_StyleChangedDelegate != null))
            {
                this.m_StyleChangedDelegate(Style);
            }
        }
        
        public void StyleAdded(Pelnotor.Style Style)
        {
            if ((this.m_StyleAddedDelegate != null))
            {
                this.m_StyleAddedDelegate(Style);
            }
        }
        
        /// <summary>
        /// Notify-only; compare QueryCancelDocumentClose, which returns the handler's bool for the
        /// same Document.
        /// </summary>
        public void BeforeDocumentClose(Pelnotor.Document Document)
        {
            if ((this.m_BeforeDocumentCloseDelegate != null))
            {
                this.m_BeforeDocumentCloseDelegate(Document);
            }
        }
        
        public void DocumentChanged(Pelnotor.Document Document)
        {
            if ((this.m_DocumentChangedDelegate != null))
            {
                this.m_DocumentChangedDelegate(Document);
            }
        }
        
        /// <summary>
        /// Save-as and plain-save completion each have their own field, so assigning
        /// m_DocumentSavedDelegate alone does not cover this method.
        /// </summary>
        public void DocumentSavedAs(Pelnotor.Document Document)
        {
            if ((this.m_DocumentSavedAsDelegate != null))
            {
                this.m_DocumentSavedAsDelegate(Document);
            }
        }
        
        public void DocumentSaved(Pelnotor.Document Document)
        {
            if ((this.m_DocumentSavedDelegate != null))
            {
                this.m_DocumentSavedDelegate(Document);
            }
        }
        
        /// <summary>
        /// Forwards the Document for a creation notification, reading m_DocumentCreatedDelegate
        /// only.
        /// </summary>
        public void DocumentCreated(Pelnotor.Document Document)
        {
            if ((this.m_DocumentCreatedDelegate != null))
            {
                this.m_DocumentCreatedDelegate(Document);
            }
        }
        
        /// <summary>
        /// The document notifications pass only the Pelnotor.Document involved.
        /// </summary>
        public void DocumentOpened(Pelnotor.Document Document)
        {
            if ((this.m_DocumentOpenedDelegate != null))
            {
                this.m_DocumentOpenedDelegate(Document);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink. The body sets every delegate
        /// field and the cookie to their empty values.
        /// </summary>
        internal EVisOcx_SinkHelper()
        {
            // Starts at 0. Nothing in this class changes it later, so it holds a meaningful cookie
            // only after outside code assigns one.
            this.m_dwCookie = 0;
            // These null assignments match what the runtime already gives new reference fields.
            // They leave every event method on its no-op branch until a handler is assigned.
            this.m_KeyUpDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_OnKeystrokeMessageForAddonDelegate = null;
            this.m_WindowCloseCanceledDelegate = null;
            this.m_QueryCancelWindowCloseDelegate = null;
            this.m_ViewChangedDelegate = null;
            this.m_WindowChangedDelegate = null;
            this.m_WindowTurnedToPageDelegate = null;
            this.m_BeforeWindowPageTurnDelegate = null;
            this.m_BeforeWindowSelDeleteDelegate = null;
            this.m_WindowActivatedDelegate = null;
            this.m_BeforeWindowClosedDelegate = null;
            this.m_SelectionChangedDelegate = null;
            this.m_ConvertToGroupCanceledDelegate = null;
            this.m_QueryCancelConvertToGroupDelegate = null;
            this.m_UngroupCanceledDelegate = null;
            this.m_QueryCancelUngroupDelegate = null;
            this.m_SelectionDeleteCanceledDelegate = null;
            this.m_QueryCancelSelectionDeleteDelegate = null;
            this.m_ShapeExitedTextEditDelegate = null;
            this.m_BeforeShapeTextEditDelegate = null;
            this.m_ShapeParentChangedDelegate = null;
            this.m_PageDeleteCanceledDelegate = null;
            this.m_QueryCancelPageDeleteDelegate = null;
            this.m_MasterDeleteCanceledDelegate = null;
            this.m_QueryCancelMasterDeleteDelegate = null;
            this.m_StyleDeleteCanceledDelegate = null;
            this.m_QueryCancelStyleDeleteDelegate = null;
            this.m_DocumentCloseCanceledDelegate = null;
            this.m_QueryCancelDocumentCloseDelegate = null;
            this.m_BeforeDocumentSaveAsDelegate = null;
            this.m_BeforeDocumentSaveDelegate = null;
            this.m_DesignModeEnteredDelegate = null;
            this.m_RunModeEnteredDelegate = null;
            this.m_BeforeSelectionDeleteDelegate = null;
            this.m_ShapeAddedDelegate = null;
            this.m_BeforePageDeleteDelegate = null;
            this.m_PageChangedDelegate = null;
            this.m_PageAddedDelegate = null;
            this.m_BeforeMasterDeleteDelegate = null;
            this.m_MasterChangedDelegate = null;
            this.m_MasterAddedDelegate = null;
            this.m_BeforeStyleDeleteDelegate = null;
            this.m_StyleChangedDelegate = null;
            this.m_StyleAddedDelegate = null;
            this.m_BeforeDocumentCloseDelegate = null;
            this.m_DocumentChangedDelegate = null;
            this.m_DocumentSavedAsDelegate = null;
            this.m_DocumentSavedDelegate = null;
            this.m_DocumentCreatedDelegate = null;
            // A new event added to this class needs a delegate field and a forwarding method that
            // follows the same null-check pattern as the others.
            this.m_DocumentOpenedDelegate = null;
        }
    }
}

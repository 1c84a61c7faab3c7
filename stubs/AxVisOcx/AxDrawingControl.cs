// Stand-in for the drawing program's (Pelnotor's) drawing ActiveX control, which is not on this machine
// and which Mono's AxHost could not show anyway. A plain Control holding the stand-in's document:
// setting Src to a file opens that drawing (a file that is not a drawing throws and changes nothing),
// setting it to "" only lets go of the file and keeps the document. The control's events are raised
// through the RaiseOn... members that AxDrawingControlEventMulticaster calls.
namespace AxVisOcx
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class AxDrawingControl : Control, ISupportInitialize
    {
        private Pelnotor.Application application = new Pelnotor.Application();
        private Pelnotor.Document document;
        private string src = "";
        private AxHost.State ocxState;

        public AxDrawingControl()
        {
            this.document = this.application.Documents.Add("");
        }

        public virtual string Src
        {
            get { return this.src; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    this.document = this.application.Documents.Open(value);
                this.src = value;
            }
        }

        public virtual Pelnotor.Document Document
        {
            get { return this.document; }
        }

        /// <summary>
        /// Kept and handed back; the stand-in has no saved control state to restore.
        /// </summary>
        public AxHost.State OcxState
        {
            get { return this.ocxState; }
            set { this.ocxState = value; }
        }

        /// <summary>
        /// No ActiveX object stands behind this control.
        /// </summary>
        public object GetOcx()
        {
            // AxHost.GetOcx in a real ActiveX wrapper returns the wrapped control object. Here
            // callers get null, so any cast or call on the result has nothing behind it.
            return null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public event EVisOcx_KeyUpEventHandler KeyUpEvent;
        public event EVisOcx_KeyPressEventHandler KeyPressEvent;
        public event EVisOcx_KeyDownEventHandler KeyDownEvent;
        public event EVisOcx_MouseUpEventHandler MouseUpEvent;
        public event EVisOcx_MouseMoveEventHandler MouseMoveEvent;
        public event EVisOcx_MouseDownEventHandler MouseDownEvent;
        public event EVisOcx_OnKeystrokeMessageForAddonEventHandler OnKeystrokeMessageForAddon;
        public event EVisOcx_WindowCloseCanceledEventHandler WindowCloseCanceled;
        public event EVisOcx_QueryCancelWindowCloseEventHandler QueryCancelWindowClose;
        public event EVisOcx_ViewChangedEventHandler ViewChanged;
        public event EVisOcx_WindowChangedEventHandler WindowChanged;
        public event EVisOcx_WindowTurnedToPageEventHandler WindowTurnedToPage;
        public event EVisOcx_BeforeWindowPageTurnEventHandler BeforeWindowPageTurn;
        public event EVisOcx_BeforeWindowSelDeleteEventHandler BeforeWindowSelDelete;
        public event EVisOcx_WindowActivatedEventHandler WindowActivated;
        public event EVisOcx_BeforeWindowClosedEventHandler BeforeWindowClosed;
        public event EVisOcx_SelectionChangedEventHandler SelectionChanged;
        public event EVisOcx_ConvertToGroupCanceledEventHandler ConvertToGroupCanceled;
        public event EVisOcx_QueryCancelConvertToGroupEventHandler QueryCancelConvertToGroup;
        public event EVisOcx_UngroupCanceledEventHandler UngroupCanceled;
        public event EVisOcx_QueryCancelUngroupEventHandler QueryCancelUngroup;
        public event EVisOcx_SelectionDeleteCanceledEventHandler SelectionDeleteCanceled;
        public event EVisOcx_QueryCancelSelectionDeleteEventHandler QueryCancelSelectionDelete;
        public event EVisOcx_ShapeExitedTextEditEventHandler ShapeExitedTextEdit;
        public event EVisOcx_BeforeShapeTextEditEventHandler BeforeShapeTextEdit;
        public event EVisOcx_ShapeParentChangedEventHandler ShapeParentChanged;
        public event EVisOcx_PageDeleteCanceledEventHandler PageDeleteCanceled;
        public event EVisOcx_QueryCancelPageDeleteEventHandler QueryCancelPageDelete;
        public event EVisOcx_MasterDeleteCanceledEventHandler MasterDeleteCanceled;
        public event EVisOcx_QueryCancelMasterDeleteEventHandler QueryCancelMasterDelete;
        public event EVisOcx_StyleDeleteCanceledEventHandler StyleDeleteCanceled;
        public event EVisOcx_QueryCancelStyleDeleteEventHandler QueryCancelStyleDelete;
        public event EVisOcx_DocumentCloseCanceledEventHandler DocumentCloseCanceled;
        public event EVisOcx_QueryCancelDocumentCloseEventHandler QueryCancelDocumentClose;
        public event EVisOcx_BeforeDocumentSaveAsEventHandler BeforeDocumentSaveAs;
        public event EVisOcx_BeforeDocumentSaveEventHandler BeforeDocumentSave;
        public event EVisOcx_DesignModeEnteredEventHandler DesignModeEntered;
        public event EVisOcx_RunModeEnteredEventHandler RunModeEntered;
        public event EVisOcx_BeforeSelectionDeleteEventHandler BeforeSelectionDelete;
        public event EVisOcx_ShapeAddedEventHandler ShapeAdded;
        public event EVisOcx_BeforePageDeleteEventHandler BeforePageDelete;
        public event EVisOcx_PageChangedEventHandler PageChanged;
        public event EVisOcx_PageAddedEventHandler PageAdded;
        public event EVisOcx_BeforeMasterDeleteEventHandler BeforeMasterDelete;
        public event EVisOcx_MasterChangedEventHandler MasterChanged;
        public event EVisOcx_MasterAddedEventHandler MasterAdded;
        public event EVisOcx_BeforeStyleDeleteEventHandler BeforeStyleDelete;
        public event EVisOcx_StyleChangedEventHandler StyleChangedEvent;
        public event EVisOcx_StyleAddedEventHandler StyleAdded;
        public event EVisOcx_BeforeDocumentCloseEventHandler BeforeDocumentClose;
        public event EVisOcx_DocumentChangedEventHandler DocumentChanged;
        public event EVisOcx_DocumentSavedAsEventHandler DocumentSavedAs;
        public event EVisOcx_DocumentSavedEventHandler DocumentSaved;
        public event EVisOcx_DocumentCreatedEventHandler DocumentCreated;
        public event EVisOcx_DocumentOpenedEventHandler DocumentOpened;

        /// <summary>
        /// Called by AxDrawingControlEventMulticaster: each runs the handlers of its event with the
        /// sender and arguments given. A query with no handler answers false, so nothing is cancelled.
        /// </summary>
        internal void RaiseOnKeyUpEvent(object sender, EVisOcx_KeyUpEvent e)
        {
            if (this.KeyUpEvent != null)
            {
                this.KeyUpEvent(sender, e);
            }
        }

        internal void RaiseOnKeyPressEvent(object sender, EVisOcx_KeyPressEvent e)
        {
            if (this.KeyPressEvent != null)
            {
                this.KeyPressEvent(sender, e);
            }
        }

        internal void RaiseOnKeyDownEvent(object sender, EVisOcx_KeyDownEvent e)
        {
            if (this.KeyDownEvent != null)
            {
                this.KeyDownEvent(sender, e);
            }
        }

        internal void RaiseOnMouseUpEvent(object sender, EVisOcx_MouseUpEvent e)
        {
            if (this.MouseUpEvent != null)
            {
                this.MouseUpEvent(sender, e);
            }
        }

        internal void RaiseOnMouseMoveEvent(object sender, EVisOcx_MouseMoveEvent e)
        {
            if (this.MouseMoveEvent != null)
            {
                this.MouseMoveEvent(sender, e);
            }
        }

        internal void RaiseOnMouseDownEvent(object sender, EVisOcx_MouseDownEvent e)
        {
            if (this.MouseDownEvent != null)
            {
                this.MouseDownEvent(sender, e);
            }
        }

        internal bool RaiseOnOnKeystrokeMessageForAddon(object sender, EVisOcx_OnKeystrokeMessageForAddonEvent e)
        {
            if (this.OnKeystrokeMessageForAddon != null)
            {
                return this.OnKeystrokeMessageForAddon(sender, e);
            }
            return false;
        }

        internal void RaiseOnWindowCloseCanceled(object sender, EVisOcx_WindowCloseCanceledEvent e)
        {
            if (this.WindowCloseCanceled != null)
            {
                this.WindowCloseCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelWindowClose(object sender, EVisOcx_QueryCancelWindowCloseEvent e)
        {
            if (this.QueryCancelWindowClose != null)
            {
                return this.QueryCancelWindowClose(sender, e);
            }
            return false;
        }

        internal void RaiseOnViewChanged(object sender, EVisOcx_ViewChangedEvent e)
        {
            if (this.ViewChanged != null)
            {
                this.ViewChanged(sender, e);
            }
        }

        internal void RaiseOnWindowChanged(object sender, EVisOcx_WindowChangedEvent e)
        {
            if (this.WindowChanged != null)
            {
                this.WindowChanged(sender, e);
            }
        }

        internal void RaiseOnWindowTurnedToPage(object sender, EVisOcx_WindowTurnedToPageEvent e)
        {
            if (this.WindowTurnedToPage != null)
            {
                this.WindowTurnedToPage(sender, e);
            }
        }

        internal void RaiseOnBeforeWindowPageTurn(object sender, EVisOcx_BeforeWindowPageTurnEvent e)
        {
            if (this.BeforeWindowPageTurn != null)
            {
                this.BeforeWindowPageTurn(sender, e);
            }
        }

        internal void RaiseOnBeforeWindowSelDelete(object sender, EVisOcx_BeforeWindowSelDeleteEvent e)
        {
            if (this.BeforeWindowSelDelete != null)
            {
                this.BeforeWindowSelDelete(sender, e);
            }
        }

        internal void RaiseOnWindowActivated(object sender, EVisOcx_WindowActivatedEvent e)
        {
            if (this.WindowActivated != null)
            {
                this.WindowActivated(sender, e);
            }
        }

        internal void RaiseOnBeforeWindowClosed(object sender, EVisOcx_BeforeWindowClosedEvent e)
        {
            if (this.BeforeWindowClosed != null)
            {
                this.BeforeWindowClosed(sender, e);
            }
        }

        internal void RaiseOnSelectionChanged(object sender, EVisOcx_SelectionChangedEvent e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(sender, e);
            }
        }

        internal void RaiseOnConvertToGroupCanceled(object sender, EVisOcx_ConvertToGroupCanceledEvent e)
        {
            if (this.ConvertToGroupCanceled != null)
            {
                this.ConvertToGroupCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelConvertToGroup(object sender, EVisOcx_QueryCancelConvertToGroupEvent e)
        {
            if (this.QueryCancelConvertToGroup != null)
            {
                return this.QueryCancelConvertToGroup(sender, e);
            }
            return false;
        }

        internal void RaiseOnUngroupCanceled(object sender, EVisOcx_UngroupCanceledEvent e)
        {
            if (this.UngroupCanceled != null)
            {
                this.UngroupCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelUngroup(object sender, EVisOcx_QueryCancelUngroupEvent e)
        {
            if (this.QueryCancelUngroup != null)
            {
                return this.QueryCancelUngroup(sender, e);
            }
            return false;
        }

        internal void RaiseOnSelectionDeleteCanceled(object sender, EVisOcx_SelectionDeleteCanceledEvent e)
        {
            if (this.SelectionDeleteCanceled != null)
            {
                this.SelectionDeleteCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelSelectionDelete(object sender, EVisOcx_QueryCancelSelectionDeleteEvent e)
        {
            if (this.QueryCancelSelectionDelete != null)
            {
                return this.QueryCancelSelectionDelete(sender, e);
            }
            return false;
        }

        internal void RaiseOnShapeExitedTextEdit(object sender, EVisOcx_ShapeExitedTextEditEvent e)
        {
            if (this.ShapeExitedTextEdit != null)
            {
                this.ShapeExitedTextEdit(sender, e);
            }
        }

        internal void RaiseOnBeforeShapeTextEdit(object sender, EVisOcx_BeforeShapeTextEditEvent e)
        {
            if (this.BeforeShapeTextEdit != null)
            {
                this.BeforeShapeTextEdit(sender, e);
            }
        }

        internal void RaiseOnShapeParentChanged(object sender, EVisOcx_ShapeParentChangedEvent e)
        {
            if (this.ShapeParentChanged != null)
            {
                this.ShapeParentChanged(sender, e);
            }
        }

        internal void RaiseOnPageDeleteCanceled(object sender, EVisOcx_PageDeleteCanceledEvent e)
        {
            if (this.PageDeleteCanceled != null)
            {
                this.PageDeleteCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelPageDelete(object sender, EVisOcx_QueryCancelPageDeleteEvent e)
        {
            if (this.QueryCancelPageDelete != null)
            {
                return this.QueryCancelPageDelete(sender, e);
            }
            return false;
        }

        internal void RaiseOnMasterDeleteCanceled(object sender, EVisOcx_MasterDeleteCanceledEvent e)
        {
            if (this.MasterDeleteCanceled != null)
            {
                this.MasterDeleteCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelMasterDelete(object sender, EVisOcx_QueryCancelMasterDeleteEvent e)
        {
            if (this.QueryCancelMasterDelete != null)
            {
                return this.QueryCancelMasterDelete(sender, e);
            }
            return false;
        }

        internal void RaiseOnStyleDeleteCanceled(object sender, EVisOcx_StyleDeleteCanceledEvent e)
        {
            if (this.StyleDeleteCanceled != null)
            {
                this.StyleDeleteCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelStyleDelete(object sender, EVisOcx_QueryCancelStyleDeleteEvent e)
        {
            if (this.QueryCancelStyleDelete != null)
            {
                return this.QueryCancelStyleDelete(sender, e);
            }
            return false;
        }

        internal void RaiseOnDocumentCloseCanceled(object sender, EVisOcx_DocumentCloseCanceledEvent e)
        {
            if (this.DocumentCloseCanceled != null)
            {
                this.DocumentCloseCanceled(sender, e);
            }
        }

        internal bool RaiseOnQueryCancelDocumentClose(object sender, EVisOcx_QueryCancelDocumentCloseEvent e)
        {
            if (this.QueryCancelDocumentClose != null)
            {
                return this.QueryCancelDocumentClose(sender, e);
            }
            return false;
        }

        internal void RaiseOnBeforeDocumentSaveAs(object sender, EVisOcx_BeforeDocumentSaveAsEvent e)
        {
            if (this.BeforeDocumentSaveAs != null)
            {
                this.BeforeDocumentSaveAs(sender, e);
            }
        }

        internal void RaiseOnBeforeDocumentSave(object sender, EVisOcx_BeforeDocumentSaveEvent e)
        {
            if (this.BeforeDocumentSave != null)
            {
                this.BeforeDocumentSave(sender, e);
            }
        }

        internal void RaiseOnDesignModeEntered(object sender, EVisOcx_DesignModeEnteredEvent e)
        {
            if (this.DesignModeEntered != null)
            {
                this.DesignModeEntered(sender, e);
            }
        }

        internal void RaiseOnRunModeEntered(object sender, EVisOcx_RunModeEnteredEvent e)
        {
            if (this.RunModeEntered != null)
            {
                this.RunModeEntered(sender, e);
            }
        }

        internal void RaiseOnBeforeSelectionDelete(object sender, EVisOcx_BeforeSelectionDeleteEvent e)
        {
            if (this.BeforeSelectionDelete != null)
            {
                this.BeforeSelectionDelete(sender, e);
            }
        }

        internal void RaiseOnShapeAdded(object sender, EVisOcx_ShapeAddedEvent e)
        {
            if (this.ShapeAdded != null)
            {
                this.ShapeAdded(sender, e);
            }
        }

        internal void RaiseOnBeforePageDelete(object sender, EVisOcx_BeforePageDeleteEvent e)
        {
            if (this.BeforePageDelete != null)
            {
                this.BeforePageDelete(sender, e);
            }
        }

        internal void RaiseOnPageChanged(object sender, EVisOcx_PageChangedEvent e)
        {
            if (this.PageChanged != null)
            {
                this.PageChanged(sender, e);
            }
        }

        internal void RaiseOnPageAdded(object sender, EVisOcx_PageAddedEvent e)
        {
            if (this.PageAdded != null)
            {
                this.PageAdded(sender, e);
            }
        }

        internal void RaiseOnBeforeMasterDelete(object sender, EVisOcx_BeforeMasterDeleteEvent e)
        {
            if (this.BeforeMasterDelete != null)
            {
                this.BeforeMasterDelete(sender, e);
            }
        }

        internal void RaiseOnMasterChanged(object sender, EVisOcx_MasterChangedEvent e)
        {
            if (this.MasterChanged != null)
            {
                this.MasterChanged(sender, e);
            }
        }

        internal void RaiseOnMasterAdded(object sender, EVisOcx_MasterAddedEvent e)
        {
            if (this.MasterAdded != null)
            {
                this.MasterAdded(sender, e);
            }
        }

        internal void RaiseOnBeforeStyleDelete(object sender, EVisOcx_BeforeStyleDeleteEvent e)
        {
            if (this.BeforeStyleDelete != null)
            {
                this.BeforeStyleDelete(sender, e);
            }
        }

        internal void RaiseOnStyleChangedEvent(object sender, EVisOcx_StyleChangedEvent e)
        {
            if (this.StyleChangedEvent != null)
            {
                this.StyleChangedEvent(sender, e);
            }
        }

        internal void RaiseOnStyleAdded(object sender, EVisOcx_StyleAddedEvent e)
        {
            if (this.StyleAdded != null)
            {
                this.StyleAdded(sender, e);
            }
        }

        internal void RaiseOnBeforeDocumentClose(object sender, EVisOcx_BeforeDocumentCloseEvent e)
        {
            if (this.BeforeDocumentClose != null)
            {
                this.BeforeDocumentClose(sender, e);
            }
        }

        internal void RaiseOnDocumentChanged(object sender, EVisOcx_DocumentChangedEvent e)
        {
            if (this.DocumentChanged != null)
            {
                this.DocumentChanged(sender, e);
            }
        }

        internal void RaiseOnDocumentSavedAs(object sender, EVisOcx_DocumentSavedAsEvent e)
        {
            if (this.DocumentSavedAs != null)
            {
                this.DocumentSavedAs(sender, e);
            }
        }

        internal void RaiseOnDocumentSaved(object sender, EVisOcx_DocumentSavedEvent e)
        {
            if (this.DocumentSaved != null)
            {
                this.DocumentSaved(sender, e);
            }
        }

        internal void RaiseOnDocumentCreated(object sender, EVisOcx_DocumentCreatedEvent e)
        {
            if (this.DocumentCreated != null)
            {
                this.DocumentCreated(sender, e);
            }
        }

        internal void RaiseOnDocumentOpened(object sender, EVisOcx_DocumentOpenedEvent e)
        {
            if (this.DocumentOpened != null)
            {
                this.DocumentOpened(sender, e);
            }
        }
    }
}

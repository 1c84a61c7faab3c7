/*
 * Hosts a COM viewer control on a Windows Forms surface. AxHost creates the COM object from the
 * class id, and AttachInterfaces casts it to PelnotorViewer.IViewer and keeps it in ocx. Each
 * property and method checks ocx and forwards the call to it. While ocx is null they throw
 * InvalidActiveXStateException, and members that deal in colors convert between OLE color values
 * and System.Drawing.Color. Events run the other way: CreateSink connects an
 * AxViewerEventMulticaster to the control's event interface, and the internal RaiseOn methods pass
 * each event to the delegates that callers added through the public events.
 */
namespace AxPelnotorViewer {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// OnDocumentLoaded is named as the default event, so the forms designer wires that event when
    /// the control is double-clicked. The ClsidAttribute records the same class id that the
    /// constructor hands to AxHost.
    /// </summary>
    [DefaultEvent("OnDocumentLoaded")]
    [AxHost.ClsidAttribute("{279d6c9a-652e-4833-befc-312ca8887857}")]
    [DesignTimeVisible(true)]
    public class AxViewer : AxHost {

        /// <summary>
        /// Only passes the class id to AxHost, which creates the COM object later. Until
        /// AttachInterfaces runs, ocx stays null, and every forwarding member except BackColor
        /// throws.
        /// </summary>
        public AxViewer() : 
                base("279d6c9a-652e-4833-befc-312ca8887857") {
        }

        /// <summary>
        /// -501 is the standard COM stock dispatch id for the background color. ComAliasName marks
        /// the COM value as a 32-bit unsigned OLE color, which is why the accessors below convert
        /// it instead of passing it through.
        /// </summary>
        [BrowsableAttribute(true)]
        [BindableAttribute(BindableSupport.Yes)]
        [DispId(-501)]
        [ComAliasName("System.UInt32")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor {
            // Unlike the other properties, this getter never throws when the control is missing;
            // it falls back to the value Windows Forms itself holds.
            get {
                // Reads from the control only when ocx exists and PropsValid reports the control's
                // properties usable. Otherwise it returns base.BackColor, so a read during design
                // or teardown still gives a color.
                if ((this.ocx != null && this.PropsValid())) {
                    return GetColorFromOleColor(this.ocx.BackColor);
                }
                return base.BackColor;
            }
            set {
                // The base value is stored first so Windows Forms keeps the color even without a
                // live control. For example, assigning Color.Red before the control is created
                // sets only base.BackColor, and the COM side is left untouched.
                base.BackColor = value;
                if ((this.ocx != null)) {
                    // GetOleColorFromColor turns the managed Color into the unsigned OLE color
                    // form the COM property expects.
                    this.ocx.BackColor = GetOleColorFromColor(value);
                }
            }
        }
        
        /// <summary>
        /// Hidden serialization keeps the designer from writing this property into form setup code.
        /// Reading it there would throw whenever the COM object does not yet exist. The same
        /// attribute set is repeated on the forwarding properties below.
        /// </summary>
        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool AlertsEnabled {
            get {
                // This guard is the pattern every forwarding member follows. With no COM object it
                // throws InvalidActiveXStateException, naming the member and the kind of access
                // (get, set or method call) so the error identifies which use failed.
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("AlertsEnabled", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AlertsEnabled;
            }
            set {
                // The setter names PropertySet rather than PropertyGet in the exception, so a
                // failed assignment can be told apart from a failed read.
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("AlertsEnabled", ActiveXInvokeKind.PropertySet);
                }
                // The value goes straight to the control; nothing is cached here, so a later read
                // asks the control again.
                this.ocx.AlertsEnabled = value;
            }
        }
        
        /// <summary>
        /// Read-only: there is no setter, so code that assigns BuildNumber does not compile.
        /// </summary>
        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int BuildNumber {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("BuildNumber", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BuildNumber;
            }
        }
        
        /// <summary>
        /// A boolean passed both ways to the control without any local copy.
        /// </summary>
        [DispId(3)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool ContextMenuEnabled {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ContextMenuEnabled", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ContextMenuEnabled;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ContextMenuEnabled", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ContextMenuEnabled = value;
            }
        }
        
        /// <summary>
        /// The index is handed to the control unchecked. Whatever range it accepts, and what it
        /// does with a value outside that range, is decided by the control, not here.
        /// </summary>
        [DispId(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int CurrentPageIndex {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("CurrentPageIndex", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentPageIndex;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("CurrentPageIndex", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurrentPageIndex = value;
            }
        }
        
        /// <summary>
        /// Read-only and queried from the control on every access, so it reflects the control's
        /// state at the moment of the call.
        /// </summary>
        [DispId(8)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool DocumentLoaded {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("DocumentLoaded", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DocumentLoaded;
            }
        }
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DispId(9)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool GridVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("GridVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.GridVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("GridVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GridVisible = value;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DispId(10)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool HighQualityRender {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("HighQualityRender", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HighQualityRender;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("HighQualityRender", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HighQualityRender = value;
            }
        }
        
        /// <summary>
        /// Read-only int taken from the control. It has the same type as the errorCode argument of
        /// GetErrorMessage, so the value can be handed there for a message.
        /// </summary>
        [DispId(13)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int LastErrorCode {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("LastErrorCode", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.LastErrorCode;
            }
        }
        
        /// <summary>
        /// Read-only. Together with MinorVersionNumber and BuildNumber, it is read from the control
        /// itself rather than from this wrapper assembly.
        /// </summary>
        [DispId(14)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int MajorVersionNumber {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("MajorVersionNumber", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MajorVersionNumber;
            }
        }
        
        /// <summary>
        /// Read-only int read from the control on each access.
        /// </summary>
        [DispId(15)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int MinorVersionNumber {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("MinorVersionNumber", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MinorVersionNumber;
            }
        }
        
        /// <summary>
        /// A color property that, unlike BackColor, has no base fallback. It throws when the
        /// control is missing, even for reads.
        /// </summary>
        [DispId(16)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        [ComAliasName("System.UInt32")]
        public virtual System.Drawing.Color PageColor {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageColor", ActiveXInvokeKind.PropertyGet);
                }
                // The control returns an unsigned OLE color, which GetColorFromOleColor converts
                // to a managed Color.
                return GetColorFromOleColor(this.ocx.PageColor);
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageColor", ActiveXInvokeKind.PropertySet);
                }
                // Converted back to the OLE form before the assignment, the mirror of the getter.
                this.ocx.PageColor = GetOleColorFromColor(value);
            }
        }
        
        /// <summary>
        /// Read-only count from the control; nothing here ties it to CurrentPageIndex or validates
        /// one against the other.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        [DispId(17)]
        public virtual int PageCount {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageCount", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageCount;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(19)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool PageVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PageVisible = value;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded without local state.
        /// </summary>
        [DispId(20)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool PropertyDialogEnabled {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PropertyDialogEnabled", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PropertyDialogEnabled;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PropertyDialogEnabled", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PropertyDialogEnabled = value;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded without local state.
        /// </summary>
        [DispId(21)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool ScrollbarsVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ScrollbarsVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ScrollbarsVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ScrollbarsVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ScrollbarsVisible = value;
            }
        }
        
        /// <summary>
        /// Read-only here. Changing the selection goes through the SelectShape method instead of a
        /// setter.
        /// </summary>
        [DispId(22)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int SelectedShapeIndex {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("SelectedShapeIndex", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelectedShapeIndex;
            }
        }
        
        /// <summary>
        /// Read-only count returned straight from the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(24)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int ShapeCount {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ShapeCount", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShapeCount;
            }
        }
        
        /// <summary>
        /// Browsable(false) hides this property from the designer's property grid, unlike the other
        /// forwarded properties, although code can still read and write it.
        /// </summary>
        [Browsable(false)]
        [DispId(26)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool SizeGripVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("SizeGripVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SizeGripVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("SizeGripVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SizeGripVisible = value;
            }
        }
        
        /// <summary>
        /// The string passes to and from the control unchanged, so null or an empty string reaches
        /// the control as given. Load is a separate method that returns a success flag.
        /// </summary>
        [DispId(27)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual string SRC {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("SRC", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SRC;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("SRC", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SRC = value;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DispId(28)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool ToolbarVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ToolbarVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ToolbarVisible = value;
            }
        }
        
        /// <summary>
        /// A double passed unchanged. This wrapper applies no scaling or limits.
        /// </summary>
        [DispId(29)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual double Zoom {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("Zoom", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Zoom;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("Zoom", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Zoom = value;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DispId(30)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool PageTabsVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageTabsVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageTabsVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("PageTabsVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PageTabsVisible = value;
            }
        }
        
        /// <summary>
        /// The string's format is defined by the control; this wrapper neither parses nor checks
        /// it.
        /// </summary>
        [DispId(31)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual string ToolbarButtons {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarButtons", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ToolbarButtons;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarButtons", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ToolbarButtons = value;
            }
        }

        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(32)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool ToolbarCustomizable {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarCustomizable", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ToolbarCustomizable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ToolbarCustomizable", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ToolbarCustomizable = value;
            }
        }
        
        /// <summary>
        /// Read-only count from the control, the upper bound a caller would compare layerIndex
        /// arguments against.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        [DispId(38)]
        public virtual int LayerCount {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("LayerCount", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.LayerCount;
            }
        }
        
        /// <summary>
        /// Read-write boolean forwarded directly to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(46)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual bool MarkupOverlaysVisible {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("MarkupOverlaysVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MarkupOverlaysVisible;
            }
            set {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("MarkupOverlaysVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MarkupOverlaysVisible = value;
            }
        }
        
        /// <summary>
        /// Read-only count from the control. The reviewer methods below take a reviewerIndex and
        /// forward it unchecked.
        /// </summary>
        [DispId(47)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BindableAttribute(BindableSupport.Yes)]
        public virtual int ReviewerCount {
            get {
                if ((this.ocx == null)) {
                    throw new InvalidActiveXStateException("ReviewerCount", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ReviewerCount;
            }
        }

        /// <summary>
        /// Synchronized add and remove lock on this instance, so two threads subscribing at once
        /// cannot lose a handler while combining delegates. Handlers land in the private backing
        /// field read by RaiseOnOnReviewerChanged.
        /// </summary>
        public event _IViewerEvents_OnReviewerChangedEventHandler OnReviewerChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnReviewerChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnReviewerChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// Adds to or removes from the backing delegate under the instance lock. Removing a handler
        /// that was never added leaves the delegate as it was.
        /// </summary>
        public event _IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler OnMarkupOverlaysVisibleChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnMarkupOverlaysVisibleChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnMarkupOverlaysVisibleChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// Same locked add and remove as the other events; the matching RaiseOn method reads the
        /// backing field.
        /// </summary>
        public event _IViewerEvents_OnLayerChangedEventHandler OnLayerChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnLayerChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnLayerChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// Uses plain System.EventHandler, so handlers receive only a sender and EventArgs with no
        /// event-specific data.
        /// </summary>
        public event System.EventHandler OnToolbarCustomized {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnToolbarCustomizedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnToolbarCustomizedEvent -= value;
                }
        }
        
        /// <summary>
        /// Locked add and remove around the backing delegate; handlers get a
        /// _IViewerEvents_OnViewChangedEvent argument.
        /// </summary>
        public event _IViewerEvents_OnViewChangedEventHandler OnViewChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnViewChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnViewChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// Plain EventHandler event. The Unload method sits on the same control, but this wrapper
        /// does not raise the event itself.
        /// </summary>
        public event System.EventHandler OnDocumentUnloaded {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnDocumentUnloadedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnDocumentUnloadedEvent -= value;
                }
        }
        
        /// <summary>
        /// Locked add and remove; handlers get a _IViewerEvents_OnSelectionChangedEvent argument.
        /// </summary>
        public event _IViewerEvents_OnSelectionChangedEventHandler OnSelectionChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnSelectionChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnSelectionChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// Locked add and remove; handlers get a _IViewerEvents_OnPageChangedEvent argument.
        /// </summary>
        public event _IViewerEvents_OnPageChangedEventHandler OnPageChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnPageChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnPageChangedEvent -= value;
                }
        }
        
        /// <summary>
        /// This is the event named by the class's DefaultEvent attribute, with the same locked add
        /// and remove as the others.
        /// </summary>
        public event System.EventHandler OnDocumentLoaded {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add                {
                    this._IViewerEvents_OnDocumentLoadedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                    this._IViewerEvents_OnDocumentLoadedEvent -= value;
                }
        }
        
        /// <summary>
        /// An indexed COM property has no named C# equivalent, so it appears as a get_/set_ method
        /// pair. That is also why its guard reports MethodInvoke rather than PropertySet.
        /// </summary>
        public virtual void set_ReviewerMarkupVisible(int reviewerIndex, bool pVisible) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("set_ReviewerMarkupVisible", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_ReviewerMarkupVisible(reviewerIndex, pVisible);

        }

        /// <summary>
        /// The read half of the reviewer markup pair; reviewerIndex is forwarded without a range
        /// check.
        /// </summary>
        public virtual bool get_ReviewerMarkupVisible(int reviewerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ReviewerMarkupVisible", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ReviewerMarkupVisible(reviewerIndex);
        }

        /// <summary>
        /// The control's unsigned OLE color for the reviewer is converted to a managed Color before
        /// it is returned.
        /// </summary>
        public virtual System.Drawing.Color get_ReviewerColor(int reviewerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ReviewerColor", ActiveXInvokeKind.MethodInvoke);
            }
            return GetColorFromOleColor(this.ocx.get_ReviewerColor(reviewerIndex));
        }

        /// <summary>
        /// Returns the control's string as is, with no null or empty handling here.
        /// </summary>
        public virtual string get_ReviewerInitial(int reviewerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ReviewerInitial", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ReviewerInitial(reviewerIndex);
        }

        /// <summary>
        /// Returns the control's string as is, with no null or empty handling here.
        /// </summary>
        public virtual string get_ReviewerName(int reviewerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ReviewerName", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ReviewerName(reviewerIndex);
        }

        /// <summary>
        /// An int passed through from the control, with no caching or mapping in this wrapper.
        /// </summary>
        public virtual int get_ReviewerID(int reviewerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ReviewerID", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ReviewerID(reviewerIndex);
        }

        /// <summary>
        /// The coordinates reach the control unchanged; no conversion from form or screen
        /// coordinates happens here.
        /// </summary>
        public virtual int get_SubShapeAtPoint(int x, int y) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_SubShapeAtPoint", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_SubShapeAtPoint(x, y);
        }

        /// <summary>
        /// A per-layer boolean read; layerIndex is not compared with LayerCount before the call.
        /// </summary>
        public virtual bool get_LayerDeleted(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerDeleted", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_LayerDeleted(layerIndex);
        }

        /// <summary>
        /// Sets a per-layer double through the indexed-property method form; the value is not
        /// clamped here.
        /// </summary>
        public virtual void set_LayerColorTrans(int layerIndex, double pColorTrans) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("set_LayerColorTrans", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_LayerColorTrans(layerIndex, pColorTrans);

        }

        /// <summary>
        /// The read half of the pair above, returning the control's double unchanged.
        /// </summary>
        public virtual double get_LayerColorTrans(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerColorTrans", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_LayerColorTrans(layerIndex);
        }

        /// <summary>
        /// Writes a per-layer boolean through the indexed-property method form.
        /// </summary>
        public virtual void set_LayerColorOverride(int layerIndex, bool pOverride) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("set_LayerColorOverride", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_LayerColorOverride(layerIndex, pOverride);

        }

        /// <summary>
        /// Reads the per-layer boolean written by set_LayerColorOverride.
        /// </summary>
        public virtual bool get_LayerColorOverride(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerColorOverride", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_LayerColorOverride(layerIndex);
        }

        /// <summary>
        /// Takes a raw uint with no conversion, unlike get_LayerColor, which returns a Color.
        /// Callers must pass the control's numeric color form themselves; for example, Color.Red as
        /// an OLE color is 255.
        /// </summary>
        public virtual void set_LayerColor(int layerIndex, uint pColor) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("set_LayerColor", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_LayerColor(layerIndex, pColor);

        }

        /// <summary>
        /// Converts the control's unsigned OLE color to a managed Color. A value read here cannot
        /// be passed back to set_LayerColor without converting it back to a uint.
        /// </summary>
        public virtual System.Drawing.Color get_LayerColor(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerColor", ActiveXInvokeKind.MethodInvoke);
            }
            return GetColorFromOleColor(this.ocx.get_LayerColor(layerIndex));
        }

        /// <summary>
        /// Writes a per-layer boolean through the indexed-property method form.
        /// </summary>
        public virtual void set_LayerVisible(int layerIndex, bool pVisible) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("set_LayerVisible", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_LayerVisible(layerIndex, pVisible);

        }

        /// <summary>
        /// Reads the per-layer boolean written by set_LayerVisible.
        /// </summary>
        public virtual bool get_LayerVisible(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerVisible", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_LayerVisible(layerIndex);
        }

        /// <summary>
        /// The layer's string comes back unchanged from the control.
        /// </summary>
        public virtual string get_LayerName(int layerIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_LayerName", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_LayerName(layerIndex);
        }

        /// <summary>
        /// The shape index in and the result out are both plain ints from the control; this wrapper
        /// does not interpret them.
        /// </summary>
        public virtual int get_ParentShape(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ParentShape", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ParentShape(shapeIndex);
        }

        /// <summary>
        /// One half of an id and index conversion pair with get_ShapeIndexToID. Both sides are
        /// answered by the control, so any round trip depends entirely on it.
        /// </summary>
        public virtual int get_ShapeIDToIndex(int shapeID) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ShapeIDToIndex", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ShapeIDToIndex(shapeID);
        }

        /// <summary>
        /// The reverse of get_ShapeIDToIndex, forwarded as is.
        /// </summary>
        public virtual int get_ShapeIndexToID(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ShapeIndexToID", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ShapeIndexToID(shapeIndex);
        }

        /// <summary>
        /// Converts a page id to an index through the control, the page counterpart of the shape
        /// pair above.
        /// </summary>
        public virtual int get_PageIDToIndex(int pageID) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_PageIDToIndex", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_PageIDToIndex(pageID);
        }

        /// <summary>
        /// The reverse of get_PageIDToIndex, forwarded as is.
        /// </summary>
        public virtual int get_PageIndexToID(int pageIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_PageIndexToID", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_PageIndexToID(pageIndex);
        }

        /// <summary>
        /// The four edges pass to the control unchanged; nothing here checks their order or size.
        /// </summary>
        public virtual void ZoomToRect(int left, int top, int right, int bottom) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("ZoomToRect", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ZoomToRect(left, top, right, bottom);

        }

        /// <summary>
        /// The percentage is a double forwarded unchanged. How it relates to the Zoom property is
        /// up to the control.
        /// </summary>
        public virtual void ZoomToPoint(int x, int y, double percentage) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("ZoomToPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ZoomToPoint(x, y, percentage);

        }

        /// <summary>
        /// Asks the control to unload. Only the guard runs here, and no local state is reset.
        /// </summary>
        public virtual void Unload() {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("Unload", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Unload();

        }

        /// <summary>
        /// Passes a view center and a zoom factor; GetPageView returns the same three values
        /// through out parameters.
        /// </summary>
        public virtual void SetPageView(double pageXAtViewCenter, double pageYAtViewCenter, double zoomFactor) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("SetPageView", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPageView(pageXAtViewCenter, pageYAtViewCenter, zoomFactor);

        }

        /// <summary>
        /// Changes the selection that SelectedShapeIndex reports. The index is not checked against
        /// ShapeCount here.
        /// </summary>
        public virtual void SelectShape(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("SelectShape", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelectShape(shapeIndex);

        }

        /// <summary>
        /// Passes the two sizes unchanged to the control's Render call.
        /// </summary>
        public virtual void Render(int sizeX, int sizeY) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("Render", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Render(sizeX, sizeY);

        }

        /// <summary>
        /// The deltas are forwarded as given; this wrapper does not clamp them to the scrollbar
        /// range.
        /// </summary>
        public virtual void Pan(int deltaX, int deltaY) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("Pan", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Pan(deltaX, deltaY);

        }

        /// <summary>
        /// Named CtlPaint because Control already has a Paint member; the call still goes to the
        /// control's Paint method. The device context handle and the rectangle values travel as
        /// plain ints.
        /// </summary>
        public virtual void CtlPaint(int hDC, int x, int y, int width, int height, int srcX, int srcY) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("CtlPaint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Paint(hDC, x, y, width, height, srcX, srcY);

        }

        /// <summary>
        /// Returns the control's boolean result as is. It does not check the argument or raise
        /// OnDocumentLoaded itself.
        /// </summary>
        public virtual bool Load(string urlOrFilename) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("Load", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Load(urlOrFilename);
        }

        /// <summary>
        /// All six out values are filled by the control's call. If the guard throws, the call never
        /// happens and the caller gets the exception instead of values.
        /// </summary>
        public virtual void GetScrollbarInfo(bool horizontalBar, out int min, out int max, out int page, out int position, out int lineDelta, out int pageDelta) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("GetScrollbarInfo", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetScrollbarInfo(horizontalBar, out min, out max, out page, out position, out lineDelta, out pageDelta);

        }

        /// <summary>
        /// The out counterpart of SetPageView; all three values come straight from the control.
        /// </summary>
        public virtual void GetPageView(out double pageXAtViewCenter, out double pageYAtViewCenter, out double zoomFactor) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("GetPageView", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetPageView(out pageXAtViewCenter, out pageYAtViewCenter, out zoomFactor);

        }

        /// <summary>
        /// Turns an int error code into text through the control, for example the value read from
        /// LastErrorCode.
        /// </summary>
        public virtual string GetErrorMessage(int errorCode) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("GetErrorMessage", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetErrorMessage(errorCode);
        }

        /// <summary>
        /// Both indexes are forwarded unchecked. Valid hyperlink indexes for a shape come from
        /// get_HyperlinkCount.
        /// </summary>
        public virtual void FollowHyperlink(int shapeIndex, int hyperlinkIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("FollowHyperlink", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FollowHyperlink(shapeIndex, hyperlinkIndex);

        }

        /// <summary>
        /// Both arguments are optional objects, so callers may omit either one. Whatever is passed,
        /// or not passed, is handed on as object without any conversion here.
        /// </summary>
        public virtual void DisplayPropertyDialog([Optional] object screenX, [Optional] object screenY) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("DisplayPropertyDialog", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayPropertyDialog(screenX, screenY);

        }

        /// <summary>
        /// The topic id is passed unchanged to the control.
        /// </summary>
        public virtual void DisplayHelp(int topicID) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("DisplayHelp", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayHelp(topicID);

        }

        /// <summary>
        /// Screen coordinates are forwarded unchanged; this wrapper does not read
        /// ContextMenuEnabled first.
        /// </summary>
        public virtual void DisplayContextMenu(int screenX, int screenY) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("DisplayContextMenu", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayContextMenu(screenX, screenY);

        }

        /// <summary>
        /// No arguments and no result, only the guard and the forwarded call.
        /// </summary>
        public virtual void DisplayAbout() {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("DisplayAbout", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayAbout();

        }

        /// <summary>
        /// Returns the shape's string from the control without null handling.
        /// </summary>
        public virtual string get_ShapeName(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ShapeName", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ShapeName(shapeIndex);
        }

        /// <summary>
        /// The whole-shape counterpart of get_SubShapeAtPoint, with the same unchanged coordinates.
        /// </summary>
        public virtual int get_ShapeAtPoint(int x, int y) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_ShapeAtPoint", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ShapeAtPoint(x, y);
        }

        /// <summary>
        /// Returns the page's string from the control; pageIndex is not checked against PageCount.
        /// </summary>
        public virtual string get_PageName(int pageIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_PageName", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_PageName(pageIndex);
        }

        /// <summary>
        /// A per-shape count that bounds the hyperlinkIndex used by get_HyperlinkAddress and
        /// FollowHyperlink.
        /// </summary>
        public virtual int get_HyperlinkCount(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_HyperlinkCount", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_HyperlinkCount(shapeIndex);
        }

        /// <summary>
        /// Both indexes are forwarded and the string comes back unchanged.
        /// </summary>
        public virtual string get_HyperlinkAddress(int shapeIndex, int hyperlinkIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_HyperlinkAddress", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_HyperlinkAddress(shapeIndex, hyperlinkIndex);
        }

        /// <summary>
        /// Reads a value by shape and property index; the property index is bounded by
        /// get_CustomPropertyCount.
        /// </summary>
        public virtual string get_CustomPropertyValue(int shapeIndex, int propertyIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_CustomPropertyValue", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_CustomPropertyValue(shapeIndex, propertyIndex);
        }

        /// <summary>
        /// The name counterpart of get_CustomPropertyValue, taking the same pair of indexes.
        /// </summary>
        public virtual string get_CustomPropertyName(int shapeIndex, int propertyIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_CustomPropertyName", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_CustomPropertyName(shapeIndex, propertyIndex);
        }

        /// <summary>
        /// A per-shape count for use with the two custom property methods above.
        /// </summary>
        public virtual int get_CustomPropertyCount(int shapeIndex) {
            if ((this.ocx == null)) {
                throw new InvalidActiveXStateException("get_CustomPropertyCount", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_CustomPropertyCount(shapeIndex);
        }

        // --------------------------------------- implementation ---------------------------------------------



        private PelnotorViewer.IViewer ocx;

        /// <summary>
        /// Invokes every handler added through OnReviewerChanged with the given sender and
        /// arguments. With no handlers, the field is null and nothing happens.
        /// </summary>
        internal void RaiseOnOnReviewerChanged(object sender, _IViewerEvents_OnReviewerChangedEvent e) {
            if ((this._IViewerEvents_OnReviewerChangedEvent != null)) {
                this._IViewerEvents_OnReviewerChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnMarkupOverlaysVisibleChanged; does nothing if none
        /// are attached.
        /// </summary>
        internal void RaiseOnOnMarkupOverlaysVisibleChanged(object sender, _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent e) {
            if ((this._IViewerEvents_OnMarkupOverlaysVisibleChangedEvent != null)) {
                this._IViewerEvents_OnMarkupOverlaysVisibleChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnLayerChanged; does nothing if none are attached.
        /// </summary>
        internal void RaiseOnOnLayerChanged(object sender, _IViewerEvents_OnLayerChangedEvent e) {
            if ((this._IViewerEvents_OnLayerChangedEvent != null)) {
                this._IViewerEvents_OnLayerChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnToolbarCustomized with plain EventArgs.
        /// </summary>
        internal void RaiseOnOnToolbarCustomized(object sender, System.EventArgs e) {
            if ((this._IViewerEvents_OnToolbarCustomizedEvent != null)) {
                this._IViewerEvents_OnToolbarCustomizedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnViewChanged; does nothing if none are attached.
        /// </summary>
        internal void RaiseOnOnViewChanged(object sender, _IViewerEvents_OnViewChangedEvent e) {
            if ((this._IViewerEvents_OnViewChangedEvent != null)) {
                this._IViewerEvents_OnViewChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnDocumentUnloaded; does nothing if none are
        /// attached.
        /// </summary>
        internal void RaiseOnOnDocumentUnloaded(object sender, System.EventArgs e) {
            if ((this._IViewerEvents_OnDocumentUnloadedEvent != null)) {
                this._IViewerEvents_OnDocumentUnloadedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnSelectionChanged; does nothing if none are
        /// attached.
        /// </summary>
        internal void RaiseOnOnSelectionChanged(object sender, _IViewerEvents_OnSelectionChangedEvent e) {
            if ((this._IViewerEvents_OnSelectionChangedEvent != null)) {
                this._IViewerEvents_OnSelectionChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnPageChanged; does nothing if none are attached.
        /// </summary>
        internal void RaiseOnOnPageChanged(object sender, _IViewerEvents_OnPageChangedEvent e) {
            if ((this._IViewerEvents_OnPageChangedEvent != null)) {
                this._IViewerEvents_OnPageChangedEvent(sender, e);
            }

        }

        /// <summary>
        /// Passes the event to the handlers of OnDocumentLoaded, the class's default event.
        /// </summary>
        internal void RaiseOnOnDocumentLoaded(object sender, System.EventArgs e) {
            if ((this._IViewerEvents_OnDocumentLoadedEvent != null)) {
                this._IViewerEvents_OnDocumentLoadedEvent(sender, e);
            }

        }

        /// <summary>
        /// The sink object handed to the connection point. It is built with a reference to this
        /// wrapper and kept in a field alongside the cookie.
        /// </summary>
        private AxViewerEventMulticaster eventMulticaster;

        /// <summary>
        /// Records the event connection made in CreateSink, so DetachSink can disconnect it later.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost calls this override to connect events. It relies on ocx having been set by
        /// AttachInterfaces. Any exception is caught and dropped, so if the connection fails, the
        /// control works but none of its events reach the handlers.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxViewerEventMulticaster(this);
                // Registers the multicaster with the control for the PelnotorViewer._IViewerEvents
                // interface. The resulting cookie is the handle that breaks the link again.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(PelnotorViewer._IViewerEvents));
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// AxHost calls this override to disconnect events. If CreateSink never stored a cookie,
        /// the call throws, and the empty catch absorbs it.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// AxHost calls this override once the COM object exists. If the object does not support
        /// IViewer, the cast throws, the catch keeps ocx null, and every guarded member then throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((PelnotorViewer.IViewer)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        /// <summary>
        /// Backing delegates for the public events, changed only inside the locked add and remove
        /// accessors. Each stays null until its first handler is added, which is why every RaiseOn
        /// method tests for null.
        /// </summary>
        private _IViewerEvents_OnReviewerChangedEventHandler _IViewerEvents_OnReviewerChangedEvent;
        private _IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent;
        private _IViewerEvents_OnLayerChangedEventHandler _IViewerEvents_OnLayerChangedEvent;
        private System.EventHandler _IViewerEvents_OnToolbarCustomizedEvent;
        private _IViewerEvents_OnViewChangedEventHandler _IViewerEvents_OnViewChangedEvent;
        private System.EventHandler _IViewerEvents_OnDocumentUnloadedEvent;
        private _IViewerEvents_OnSelectionChangedEventHandler _IViewerEvents_OnSelectionChangedEvent;
        private _IViewerEvents_OnPageChangedEventHandler _IViewerEvents_OnPageChangedEvent;
        private System.EventHandler _IViewerEvents_OnDocumentLoadedEvent;
    }
}

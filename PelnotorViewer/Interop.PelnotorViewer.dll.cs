/*
 * Declares the managed view of a COM viewer control: a dispatch-only event interface, one delegate
 * per event and a creatable class whose members are extern stubs that the runtime routes to the
 * COM object. Calls on ViewerClass go through IDispatch by DispId, so each DispId must match the
 * one the component expects, while the order of members and attributes does not matter. Events
 * flow the other way: the component calls the _IViewerEvents methods on a sink, and the delegates
 * repeat those parameter lists for managed handlers. Indexed values such as a layer's color appear
 * as get_/set_ method pairs because C# cannot declare properties that take arguments.
 */
namespace PelnotorViewer
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using stdole;


    /// <summary>
    /// This is the outgoing interface of the viewer. A client implements it as a sink, and the
    /// component calls its methods through IDispatch::Invoke using the DispIds below. The numbers 1
    /// to 9, not the method order, decide which handler runs.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("B32C099E-C5D8-4E7C-9563-3D574C42C2FE"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IViewerEvents
    {
        /// <summary>
        /// PreserveSig makes the runtime use each event signature as written, instead of rewriting
        /// it around an HRESULT return.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        void OnDocumentLoaded();
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        void OnPageChanged([In] int PageIndex);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        void OnSelectionChanged([In] int ShapeIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4), PreserveSig]
        void OnDocumentUnloaded();
        /// <summary>
        /// Reports the view as the page point at the center of the window plus a zoom factor. The
        /// three doubles have the same names and order as those of GetPageView and SetPageView on
        /// ViewerClass, so they can be passed to SetPageView in this order.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        void OnViewChanged([In] double PageXAtViewCenter, [In] double PageYAtViewCenter, [In] double ZoomFactor);
        [DispId(6), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnToolbarCustomized();
        /// <summary>
        /// Carries one layer's whole state in one call. Visible, ColorOverride, Color and
        /// ColorTrans line up by name and type with the LayerVisible, LayerColorOverride,
        /// LayerColor and LayerColorTrans accessors. Color is an OLE_COLOR held as uint, so it
        /// needs a cast to int before System.Drawing.ColorTranslator.FromOle can turn it into a
        /// Color.
        /// </summary>
        [PreserveSig, DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnLayerChanged([In] int LayerIndex, [In] bool Visible, [In] bool ColorOverride, [In, ComAliasName("stdole.OLE_COLOR")] uint Color, [In] double ColorTrans);
        [PreserveSig, DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnMarkupOverlaysVisibleChanged([In] bool MarkupOverlaysVisible);
        /// <summary>
        /// ReviewerVisible has the same bool type as get_ReviewerMarkupVisible and
        /// set_ReviewerMarkupVisible for the same ReviewerIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9), PreserveSig]
        void OnReviewerChanged([In] int ReviewerIndex, [In] bool ReviewerVisible);
    }

    /// <summary>
    /// The delegates mirror the event methods one for one, each with the same parameter list and
    /// marshalling attributes. ComVisible(false) keeps them out of any type library exported from
    /// this assembly.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IViewerEvents_OnDocumentLoadedEventHandler();

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnDocumentUnloadedEventHandler();

    /// <summary>
    /// The OLE_COLOR alias stays on Color here as well, so a handler gets the same uint encoding as
    /// the event method.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IViewerEvents_OnLayerChangedEventHandler([In] int LayerIndex, [In] bool Visible, [In] bool ColorOverride, [In, ComAliasName("stdole.OLE_COLOR")] uint Color, [In] double ColorTrans);

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler([In] bool MarkupOverlaysVisible);

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnPageChangedEventHandler([In] int PageIndex);

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnReviewerChangedEventHandler([In] int ReviewerIndex, [In] bool ReviewerVisible);

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnSelectionChangedEventHandler([In] int ShapeIndex);

    [ComVisible(false)]
    public delegate void _IViewerEvents_OnToolbarCustomizedEventHandler();

    /// <summary>
    /// This is the last of the nine delegates, one for each _IViewerEvents method. An event added
    /// to the interface needs a matching delegate here.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IViewerEvents_OnViewChangedEventHandler([In] double PageXAtViewCenter, [In] double PageYAtViewCenter, [In] double ZoomFactor);

    /// <summary>
    /// ComImport with this Guid makes new ViewerClass() create the component through COM, using the
    /// Guid as its class id, and FCanCreate marks the class as creatable. ClassInterface None means
    /// no class interface is generated, so members are reached through the interfaces listed.
    /// ComSourceInterfaces takes a null-separated list of event interface names, here one name
    /// ending in two null characters.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("279D6C9A-652E-4833-BEFC-312CA8887857"), ComSourceInterfaces("PelnotorViewer._IViewerEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class ViewerClass : IViewer, Viewer, _IViewerEvents_Event
    {
        /// <summary>
        /// Properties that take arguments cannot be C# properties, so they appear as SpecialName
        /// get_ and set_ methods. FBindable and FRequestEdit mark them as bindable properties that
        /// notify on change and ask first. The marshaller converts the returned BSTR into a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(6), SpecialName]
        public virtual extern string get_CustomPropertyName([In] int ShapeIndex, [In] int PropertyIndex);
        [return: MarshalAs(UnmanagedType.BStr)][DispId(7), SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CustomPropertyValue([In] int ShapeIndex, [In] int PropertyIndex);
        [return: MarshalAs(UnmanagedType.BStr)][SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_HyperlinkAddress([In] int ShapeIndex, [In] int HyperlinkIndex);
        /// <summary>
        /// Returns an int for one ShapeIndex. get_HyperlinkAddress and FollowHyperlink take a
        /// HyperlinkIndex together with the same ShapeIndex.
        /// </summary>
        [DispId(12), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern int get_HyperlinkCount([In] int ShapeIndex);
        [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), SpecialName]
        public virtual extern string get_PageName([In] int PageIndex);
        /// <summary>
        /// Takes a point as two ints and returns an int. get_SubShapeAtPoint has the identical
        /// signature, so the two are told apart only by their DispIds, 0x17 and 0x2d.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17), SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern int get_ShapeAtPoint([In] int X, [In] int Y);
        [return: MarshalAs(UnmanagedType.BStr)][TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_ShapeName([In] int ShapeIndex);
        /// <summary>
        /// Plain methods from DisplayAbout through ZoomToRect carry large consecutive DispIds,
        /// unlike the small property ids. Each must keep its exact value because dispatch binds by
        /// number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743852)]
        public virtual extern void DisplayAbout();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743853)]
        public virtual extern void DisplayContextMenu([In] int ScreenX, [In] int ScreenY);
        [DispId(1610743854), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DisplayHelp([In] int TopicID);
        /// <summary>
        /// Both coordinates are optional VARIANTs marshalled as Struct. A C# caller may omit them,
        /// in which case Type.Missing is passed, or pass boxed numbers.
        /// </summary>
        [DispId(1610743855), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DisplayPropertyDialog([In, Optional, MarshalAs(UnmanagedType.Struct)] object ScreenX, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ScreenY);
        [DispId(1610743856), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void FollowHyperlink([In] int ShapeIndex, [In] int HyperlinkIndex);
        [return: MarshalAs(UnmanagedType.BStr)][DispId(1610743857), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetErrorMessage([In] int ErrorCode);
        /// <summary>
        /// Returns the view through three out doubles, named and ordered as SetPageView takes them
        /// and as OnViewChanged reports them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743858)]
        public virtual extern void GetPageView(out double PageXAtViewCenter, out double PageYAtViewCenter, out double ZoomFactor);
        /// <summary>
        /// FHidden hides this method, Paint and Render from type-library browsers without changing
        /// how they are called. All six values come back as out ints for the bar that HorizontalBar
        /// selects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1610743859)]
        public virtual extern void GetScrollbarInfo([In] bool HorizontalBar, out int Min, out int Max, out int Page, out int Position, out int LineDelta, out int PageDelta);
        /// <summary>
        /// Takes a URL or file name as a BSTR and returns a bool. LastErrorCode and GetErrorMessage
        /// are the members that expose an int error code and text for a code.
        /// </summary>
        [DispId(1610743860), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load([MarshalAs(UnmanagedType.BStr), In] string UrlOrFilename);
        /// <summary>
        /// The device context arrives as a plain int, alongside the destination rectangle and a
        /// source offset. Nothing here manages the handle, so the caller must keep the context
        /// valid for the duration of the call.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1610743861), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Paint([In] int HDC, [In] int X, [In] int Y, [In] int Width, [In] int Height, [In] int SrcX, [In] int SrcY);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743862)]
        public virtual extern void Pan([In] int DeltaX, [In] int DeltaY);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743863), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Render([In] int SizeX, [In] int SizeY);
        [DispId(1610743864), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SelectShape([In] int ShapeIndex);
        /// <summary>
        /// Takes the page point and the zoom factor as doubles, while ZoomToPoint and ZoomToRect
        /// below take int coordinates.
        /// </summary>
        [DispId(1610743865), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPageView([In] double PageXAtViewCenter, [In] double PageYAtViewCenter, [In] double ZoomFactor);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743866)]
        public virtual extern void Unload();
        [DispId(1610743867), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ZoomToPoint([In] int X, [In] int Y, [In] double Percentage);
        [DispId(1610743868), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ZoomToRect([In] int Left, [In] int Top, [In] int Right, [In] int Bottom);
        /// <summary>
        /// get_PageIndexToID and get_PageIDToIndex convert between two int numberings of pages, and
        /// the shape pair after them does the same for shapes. The four use DispIds 0x21 to 0x24.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern int get_PageIndexToID([In] int PageIndex);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x22), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern int get_PageIDToIndex([In] int PageID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x23), SpecialName]
        public virtual extern int get_ShapeIndexToID([In] int ShapeIndex);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x24), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern int get_ShapeIDToIndex([In] int ShapeID);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x25)]
        public virtual extern int get_ParentShape([In] int ShapeIndex);
        [return: MarshalAs(UnmanagedType.BStr)][SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x27)]
        public virtual extern string get_LayerName([In] int LayerIndex);
        /// <summary>
        /// A read-write indexed property becomes a getter and a setter that share one DispId, here
        /// 40. COM tells them apart by invoke kind (property get versus put), so changing the id on
        /// only one side breaks the pairing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(40), SpecialName]
        public virtual extern bool get_LayerVisible([In] int LayerIndex);
        [SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_LayerVisible([In] int LayerIndex, [In] bool pVisible);
        /// <summary>
        /// Layer colors use OLE_COLOR as uint in both directions. The same shared-id pairing
        /// applies to LayerColor, LayerColorOverride, LayerColorTrans and ReviewerMarkupVisible,
        /// with ids 0x29, 0x2a, 0x2b and 0x34.
        /// </summary>
        [return: ComAliasName("stdole.OLE_COLOR")][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), SpecialName, DispId(0x29)]
        public virtual extern uint get_LayerColor([In] int LayerIndex);
        [SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_LayerColor([In] int LayerIndex, [In, ComAliasName("stdole.OLE_COLOR")] uint pColor);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), SpecialName]
        public virtual extern bool get_LayerColorOverride([In] int LayerIndex);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x2a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_LayerColorOverride([In] int LayerIndex, [In] bool pOverride);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        public virtual extern double get_LayerColorTrans([In] int LayerIndex);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), SpecialName]
        public virtual extern void set_LayerColorTrans([In] int LayerIndex, [In] double pColorTrans);
        /// <summary>
        /// Only a getter is declared for id 0x2c, so this value can be read but not set from
        /// managed code.
        /// </summary>
        [DispId(0x2c), SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_LayerDeleted([In] int LayerIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x2d), SpecialName]
        public virtual extern int get_SubShapeAtPoint([In] int X, [In] int Y);
        /// <summary>
        /// Reviewer accessors take a ReviewerIndex. The name and initial come back as strings and
        /// the color as an OLE_COLOR uint. Markup visibility is the only reviewer value with a
        /// setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x30), SpecialName]
        public virtual extern int get_ReviewerID([In] int ReviewerIndex);
        [return: MarshalAs(UnmanagedType.BStr)][SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x31)]
        public virtual extern string get_ReviewerName([In] int ReviewerIndex);
        [return: MarshalAs(UnmanagedType.BStr)][DispId(50), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern string get_ReviewerInitial([In] int ReviewerIndex);
        [return: ComAliasName("stdole.OLE_COLOR")][SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        public virtual extern uint get_ReviewerColor([In] int ReviewerIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x34), SpecialName, TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern bool get_ReviewerMarkupVisible([In] int ReviewerIndex);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x34), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern void set_ReviewerMarkupVisible([In] int ReviewerIndex, [In] bool pVisible);
        /// <summary>
        /// get_CustomPropertyCount and the viewer's plain properties; each accessor is forwarded like
        /// the methods above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(5), SpecialName]
        public virtual extern int get_CustomPropertyCount([In] int ShapeIndex);
        /// <summary>
        /// Properties without arguments map to real C# properties, with one DispId covering both
        /// accessors. BackColor's id is negative, unlike the others, and both of its accessors
        /// carry the OLE_COLOR alias.
        /// </summary>
        [DispId(-501)]
        public virtual extern uint BackColor { [return: ComAliasName("stdole.OLE_COLOR")][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("stdole.OLE_COLOR")][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(1)]
        public virtual extern bool AlertsEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Read-only properties like this one declare only a getter, so assigning to them does not
        /// compile.
        /// </summary>
        [DispId(2)]
        public virtual extern int BuildNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(3)]
        public virtual extern bool ContextMenuEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// This index is settable, unlike SelectedShapeIndex further down, which has only a getter.
        /// SelectShape is the method that takes a shape index.
        /// </summary>
        [DispId(4)]
        public virtual extern int CurrentPageIndex { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(8)]
        public virtual extern bool DocumentLoaded { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(9)]
        public virtual extern bool GridVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(10)]
        public virtual extern bool HighQualityRender { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(13)]
        public virtual extern int LastErrorCode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(14)]
        public virtual extern int MajorVersionNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(15)]
        public virtual extern int MinorVersionNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(16)]
        public virtual extern uint PageColor { [return: ComAliasName("stdole.OLE_COLOR")][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("stdole.OLE_COLOR")][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(17)]
        public virtual extern int PageCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(19)]
        public virtual extern bool PageVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(20)]
        public virtual extern bool PropertyDialogEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(21)]
        public virtual extern bool ScrollbarsVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(22)]
        public virtual extern int SelectedShapeIndex { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(24)]
        public virtual extern int ShapeCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(26)]
        public virtual extern bool SizeGripVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// SRC and ToolbarButtons marshal as BSTR for both get and set. Null and empty strings go
        /// straight to the marshaller without any check here.
        /// </summary>
        [DispId(27)]
        public virtual extern string SRC { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(28)]
        public virtual extern bool ToolbarVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(29)]
        public virtual extern double Zoom { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(30)]
        public virtual extern bool PageTabsVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(31)]
        public virtual extern string ToolbarButtons { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(32)]
        public virtual extern bool ToolbarCustomizable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// DispIds 1 to 52 are shared between these properties and the indexed accessors above, for
        /// example 38 here and 39 to 45 for the layer accessors. A new member needs an id that
        /// neither group uses.
        /// </summary>
        [DispId(38)]
        public virtual extern int LayerCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Has the same name and bool type as the parameter of OnMarkupOverlaysVisibleChanged.
        /// Their ids, 46 and 8, are separate because one lives on the class and the other on the
        /// event interface.
        /// </summary>
        [DispId(46)]
        public virtual extern bool MarkupOverlaysVisible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// ReviewerCount has only a getter. The reviewer accessors above each take an int
        /// ReviewerIndex.
        /// </summary>
        [DispId(47)]
        public virtual extern int ReviewerCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}

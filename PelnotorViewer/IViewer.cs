/*
 * Declares the COM interface through which managed code drives a document viewer component:
 * document loading, page and shape queries, layers, reviewers, zoom and panning. The runtime's
 * interop layer supplies the implementation for the component registered under the interface GUID.
 * Strings cross the boundary as BSTRs, colours as OLE_COLOR values held in uint, and each member
 * carries the dispatch ID that late-bound callers use. Members that take arguments are written as
 * get_/set_ methods because C# properties other than indexers cannot have parameters.
 */
namespace PelnotorViewer
{
    using System;
    using System.Runtime.InteropServices;
    

    /// <summary>
    /// ComImport with no InterfaceType attribute is treated as dual, so the order of members below
    /// fixes the vtable slots; reordering, inserting or removing a member shifts every later slot
    /// and calls land on the wrong native function. The GUID must match the component's interface
    /// ID or the cast to this interface fails.
    /// </summary>
    [Guid("F7F76FFB-E829-4360-9E57-F69C27FBA08A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IViewer
    {
        /// <summary>
        /// DispId -501 is the standard stock BackColor dispatch ID, so hosts that expect that stock
        /// property find it here.
        /// </summary>
        [DispId(-501)]
        uint BackColor { [return: ComAliasName("stdole.OLE_COLOR")] get; [param: In, ComAliasName("stdole.OLE_COLOR")] set; }
        [DispId(1)]
        bool AlertsEnabled { get; set; }
        [DispId(2)]
        int BuildNumber { get; }
        [DispId(3)]
        bool ContextMenuEnabled { get; set; }
        [DispId(4)]
        int CurrentPageIndex { get; set; }
        /// <summary>
        /// Count of custom properties on one shape; use it as the upper bound for PropertyIndex in
        /// get_CustomPropertyName and get_CustomPropertyValue.
        /// </summary>
        [DispId(5), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_CustomPropertyCount([In] int ShapeIndex);
        [DispId(6), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomPropertyName([In] int ShapeIndex, [In] int PropertyIndex);
        [DispId(7), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomPropertyValue([In] int ShapeIndex, [In] int PropertyIndex);
        [DispId(8)]
        bool DocumentLoaded { get; }
        [DispId(9)]
        bool GridVisible { get; set; }
        [DispId(10)]
        bool HighQualityRender { get; set; }
        [DispId(11), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_HyperlinkAddress([In] int ShapeIndex, [In] int HyperlinkIndex);
        [DispId(12), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_HyperlinkCount([In] int ShapeIndex);
        [DispId(13)]
        int LastErrorCode { get; }
        [DispId(14)]
        int MajorVersionNumber { get; }
        [DispId(15)]
        int MinorVersionNumber { get; }
        [DispId(16)]
        uint PageColor { [return: ComAliasName("stdole.OLE_COLOR")] get; [param: In, ComAliasName("stdole.OLE_COLOR")] set; }
        [DispId(17)]
        int PageCount { get; }
        /// <summary>
        /// Hex and decimal dispatch IDs are mixed but form one sequence, for example 0x12 is 18,
        /// between PageColor at 17 and PageVisible at 19.
        /// </summary>
        [DispId(0x12), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PageName([In] int PageIndex);
        [DispId(19)]
        bool PageVisible { get; set; }
        [DispId(20)]
        bool PropertyDialogEnabled { get; set; }
        [DispId(21)]
        bool ScrollbarsVisible { get; set; }
        [DispId(22)]
        int SelectedShapeIndex { get; }
        [DispId(0x17), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_ShapeAtPoint([In] int X, [In] int Y);
        [DispId(24)]
        int ShapeCount { get; }
        [DispId(0x19), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShapeName([In] int ShapeIndex);
        [DispId(26)]
        bool SizeGripVisible { get; set; }
        [DispId(27)]
        string SRC { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(28)]
        bool ToolbarVisible { get; set; }
        [DispId(29)]
        double Zoom { get; set; }
        [DispId(30)]
        bool PageTabsVisible { get; set; }
        [DispId(31)]
        string ToolbarButtons { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(32)]
        bool ToolbarCustomizable { get; set; }
        /// <summary>
        /// Methods use a separate, higher range of dispatch IDs from the properties; keep each
        /// value exactly as declared because late-bound calls match on it.
        /// </summary>
        [DispId(0x6002002c)]
        void DisplayAbout();
        [DispId(0x6002002d)]
        void DisplayContextMenu([In] int ScreenX, [In] int ScreenY);
        [DispId(0x6002002e)]
        void DisplayHelp([In] int TopicID);
        /// <summary>
        /// Both arguments marshal as VARIANT and are marked optional, so a C# caller may leave them
        /// out and the runtime passes Type.Missing in their place.
        /// </summary>
        [DispId(0x6002002f)]
        void DisplayPropertyDialog([Optional, MarshalAs(UnmanagedType.Struct), In] object ScreenX, [Optional, MarshalAs(UnmanagedType.Struct), In] object ScreenY);
        [DispId(0x60020030)]
        void FollowHyperlink([In] int ShapeIndex, [In] int HyperlinkIndex);
        [DispId(0x60020031)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorMessage([In] int ErrorCode);
        /// <summary>
        /// The callee fills all three out values; they are the same quantities SetPageView accepts,
        /// so a view can be saved here and restored later.
        /// </summary>
        [DispId(0x60020032)]
        void GetPageView(out double PageXAtViewCenter, out double PageYAtViewCenter, out double ZoomFactor);
        /// <summary>
        /// FHidden only hides the member from type library browsers; it stays in the vtable and
        /// remains callable.
        /// </summary>
        [DispId(0x60020033), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetScrollbarInfo([In] bool HorizontalBar, out int Min, out int Max, out int Page, out int Position, out int LineDelta, out int PageDelta);
        [DispId(0x60020034)]
        bool Load([In, MarshalAs(UnmanagedType.BStr)] string UrlOrFilename);
        /// <summary>
        /// The device context handle and all coordinates are passed as 32-bit ints.
        /// </summary>
        [DispId(0x60020035), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Paint([In] int HDC, [In] int X, [In] int Y, [In] int Width, [In] int Height, [In] int SrcX, [In] int SrcY);
        [DispId(0x60020036)]
        void Pan([In] int DeltaX, [In] int DeltaY);
        [DispId(0x60020037), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Render([In] int SizeX, [In] int SizeY);
        [DispId(0x60020038)]
        void SelectShape([In] int ShapeIndex);
        [DispId(0x60020039)]
        void SetPageView([In] double PageXAtViewCenter, [In] double PageYAtViewCenter, [In] double ZoomFactor);
        [DispId(0x6002003a)]
        void Unload();
        [DispId(0x6002003b)]
        void ZoomToPoint([In] int X, [In] int Y, [In] double Percentage);
        [DispId(0x6002003c)]
        void ZoomToRect([In] int Left, [In] int Top, [In] int Right, [In] int Bottom);
        /// <summary>
        /// Pages and shapes each have a position index and a separate ID; these four methods
        /// convert one to the other.
        /// </summary>
        [DispId(0x21), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_PageIndexToID([In] int PageIndex);
        [DispId(0x22), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_PageIDToIndex([In] int PageID);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x23)]
        int get_ShapeIndexToID([In] int ShapeIndex);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x24)]
        int get_ShapeIDToIndex([In] int ShapeID);
        [DispId(0x25), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_ParentShape([In] int ShapeIndex);
        /// <summary>
        /// 38 is 0x26, continuing the sequence between get_ParentShape at 0x25 and get_LayerName at
        /// 0x27.
        /// </summary>
        [DispId(38)]
        int LayerCount { get; }
        [DispId(0x27), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_LayerName([In] int LayerIndex);
        /// <summary>
        /// A getter and setter sharing DispId 40 form one indexed LayerVisible property to dispatch
        /// callers, but occupy two vtable slots, getter first.
        /// </summary>
        [DispId(40), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        bool get_LayerVisible([In] int LayerIndex);
        [DispId(40), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void set_LayerVisible([In] int LayerIndex, [In] bool pVisible);
        [DispId(0x29), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_LayerColor([In] int LayerIndex);
        [DispId(0x29), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void set_LayerColor([In] int LayerIndex, [In, ComAliasName("stdole.OLE_COLOR")] uint pColor);
        /// <summary>
        /// Same pairing as LayerVisible: DispId 0x2a backs both the getter and setter of
        /// LayerColorOverride.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x2a)]
        bool get_LayerColorOverride([In] int LayerIndex);
        [DispId(0x2a), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void set_LayerColorOverride([In] int LayerIndex, [In] bool pOverride);
        /// <summary>
        /// Transparency is carried as a double, read and written through the shared DispId 0x2b.
        /// </summary>
        [DispId(0x2b), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        double get_LayerColorTrans([In] int LayerIndex);
        [DispId(0x2b), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void set_LayerColorTrans([In] int LayerIndex, [In] double pColorTrans);
        /// <summary>
        /// Only a getter is declared, so LayerDeleted is read-only through this interface.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x2c)]
        bool get_LayerDeleted([In] int LayerIndex);
        /// <summary>
        /// Same argument shape as get_ShapeAtPoint but a separate dispatch ID, 0x2d.
        /// </summary>
        [DispId(0x2d), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        int get_SubShapeAtPoint([In] int X, [In] int Y);
        [DispId(46)]
        bool MarkupOverlaysVisible { get; set; }
        /// <summary>
        /// ReviewerCount bounds ReviewerIndex for the per-reviewer getters that follow.
        /// </summary>
        [DispId(47)]
        int ReviewerCount { get; }
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x30)]
        int get_ReviewerID([In] int ReviewerIndex);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReviewerName([In] int ReviewerIndex);
        /// <summary>
        /// 50 is 0x32, between get_ReviewerName at 0x31 and get_ReviewerColor at 0x33.
        /// </summary>
        [DispId(50), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReviewerInitial([In] int ReviewerIndex);
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x33)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_ReviewerColor([In] int ReviewerIndex);
        /// <summary>
        /// get_ReviewerMarkupVisible and set_ReviewerMarkupVisible share DispId 0x34 as one indexed
        /// property, getter declared before setter to keep the vtable order.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit), DispId(0x34)]
        bool get_ReviewerMarkupVisible([In] int ReviewerIndex);
        [DispId(0x34), TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void set_ReviewerMarkupVisible([In] int ReviewerIndex, [In] bool pVisible);
    }
}

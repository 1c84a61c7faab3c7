/*
 * Declares a dispatch-only COM interface of page-level notifications about pages, shapes,
 * selections, cells, text and connections. Calls on it go through IDispatch::Invoke using each
 * member's DispId, and each call passes the affected object as a COM interface pointer. The
 * EPage_*EventHandler delegates repeat these 23 signatures one for one.
 */
namespace Pelnotor
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The Guid is the interface identity COM matches, so it must stay exactly as written. Because
    /// the interface is IDispatch-only, members bind by DispId, not by position: reordering them is
    /// harmless, but changing a DispId breaks that call.
    /// </summary>
    [ComImport, Guid("000D0B0A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface EPage
    {
        /// <summary>
        /// Every member is InternalCall and has no managed body here. PreserveSig keeps the
        /// declared void or bool return instead of an HRESULT rewrite. Each [In] argument is
        /// marshalled as a COM interface reference.
        /// </summary>
        [DispId(0x2010), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void PageChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x4010), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void BeforePageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x8040), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void ShapeAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x385), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void BeforeSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x2040)]
        void ShapeChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x386), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void SelectionAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, DispId(0x4040), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeShapeDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [PreserveSig, DispId(0x2080), MethodImpl(MethodImplOptions.InternalCall)]
        void TextChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        /// <summary>
        /// CellChanged (0x2800) and FormulaChanged (0x3000) both carry a Cell but are separate
        /// DispIds, so each needs its own handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x2800)]
        void CellChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        [PreserveSig, DispId(0x3000), MethodImpl(MethodImplOptions.InternalCall)]
        void FormulaChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8100), PreserveSig]
        void ConnectionsAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x4100)]
        void ConnectionsDeleted([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        /// <summary>
        /// This is one of four bool-returning members, and its result goes back as the result of
        /// Invoke. Its partner PageDeleteCanceled sits at 0x1f5 (501), one above this member's 500.
        /// The same pairing holds for 0x387/0x388, 0x389/0x38a and 0x38b/0x38c.
        /// </summary>
        [DispId(500), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        bool QueryCancelPageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x1f5), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void PageDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x322)]
        void ShapeParentChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [PreserveSig, DispId(0x323), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeShapeTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x324)]
        void ShapeExitedTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x387), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        bool QueryCancelSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, DispId(0x388), MethodImpl(MethodImplOptions.InternalCall)]
        void SelectionDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x389)]
        bool QueryCancelUngroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [DispId(0x38a), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void UngroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x38b)]
        bool QueryCancelConvertToGroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x38c), PreserveSig]
        void ConvertToGroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
    }
}

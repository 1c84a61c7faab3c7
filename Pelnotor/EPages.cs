/*
 * Declares a second dispatch-only COM interface holding all 23 EPage members, with the same
 * DispIds and signatures, plus PageAdded. Calls reach it through IDispatch::Invoke by DispId, so
 * the two interfaces must be kept in step. A DispId changed in one but not the other makes the
 * same notification arrive under different numbers.
 */
namespace Pelnotor
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// This Guid differs from EPage's, so COM treats the two as distinct interfaces even though
    /// their members overlap.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("000D0B09-0000-0000-C000-000000000046")]
    public interface EPages
    {
        /// <summary>
        /// PageAdded is the only member with no counterpart in EPage. Its DispId 0x8010 appears
        /// nowhere in EPage, so an EPage implementation has no member bound to it.
        /// </summary>
        [PreserveSig, DispId(0x8010), MethodImpl(MethodImplOptions.InternalCall)]
        void PageAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        /// <summary>
        /// From here on, the members repeat EPage's in the same order, with identical DispIds,
        /// argument types and return types.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x2010)]
        void PageChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [PreserveSig, DispId(0x4010), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforePageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8040), PreserveSig]
        void ShapeAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x385)]
        void BeforeSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x2040)]
        void ShapeChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x386)]
        void SelectionAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x4040)]
        void BeforeShapeDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x2080), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void TextChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x2800), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void CellChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x3000)]
        void FormulaChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
        /// <summary>
        /// Both connection members pass a Connects interface rather than a Shape, at DispIds 0x8100
        /// and 0x4100.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0x8100)]
        void ConnectionsAdded([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        [DispId(0x4100), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectionsDeleted([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
        /// <summary>
        /// Returns a bool to the caller through Invoke. Like QueryCancelSelectionDelete,
        /// QueryCancelUngroup and QueryCancelConvertToGroup below, it is followed by a void member
        /// at the next DispId: here 500, then 0x1f5 (501).
        /// </summary>
        [DispId(500), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        bool QueryCancelPageDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        [DispId(0x1f5), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void PageDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
        /// <summary>
        /// ShapeParentChanged, BeforeShapeTextEdit and ShapeExitedTextEdit take the consecutive
        /// DispIds 0x322, 0x323 and 0x324, and each receives the Shape concerned.
        /// </summary>
        [DispId(0x322), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void ShapeParentChanged([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x323), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeShapeTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        [DispId(0x324), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void ShapeExitedTextEdit([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
        /// <summary>
        /// DispIds 0x387 through 0x38c run without gaps, alternating a bool query member with a
        /// void member one higher.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x387)]
        bool QueryCancelSelectionDelete([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, DispId(0x388), MethodImpl(MethodImplOptions.InternalCall)]
        void SelectionDeleteCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0x389)]
        bool QueryCancelUngroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, DispId(0x38a), MethodImpl(MethodImplOptions.InternalCall)]
        void UngroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [DispId(0x38b), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        bool QueryCancelConvertToGroup([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
        [PreserveSig, DispId(0x38c), MethodImpl(MethodImplOptions.InternalCall)]
        void ConvertToGroupCanceled([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
    }
}

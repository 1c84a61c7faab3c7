/*
 * Declares the managed side of a set of COM interfaces whose methods are called late-bound through
 * IDispatch, together with the delegate types that handlers for those calls use. ERow, ESection,
 * EShape and EStyle are each identified by their GUID, and each method by its DispId. Every method
 * passes one object, a Cell, Shape, Selection, Style, Page or Connects, as an input interface
 * pointer. Each delegate copies the parameter list and return type of one method, and its prefix
 * names its group. The EPages_ group covers every EShape method plus page and connection events,
 * and the file holds no state or code beyond these declarations.
 */
namespace Pelnotor {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM, so only managed code sees them. Each
    /// takes the same single argument as the like-named method, marshalled as an input-only
    /// interface pointer. Two delegate types with identical signatures still cannot be assigned to
    /// one another in C#, so a handler held as an EShape_ delegate must be wrapped again before it
    /// can be used as the EPages_ one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_BeforeSelectionDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_BeforeShapeDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_BeforeShapeTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_CellChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    /// <summary>
    /// The Connects-typed handlers for ConnectionsAdded and ConnectionsDeleted exist only in the
    /// EPages_ group; no interface or other delegate here takes a Connects argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ConnectionsAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Connects Connects) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ConnectionsDeletedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Connects Connects) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ConvertToGroupCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_FormulaChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    /// <summary>
    /// The Page-typed handlers, PageAdded, PageChanged, PageDeleteCanceled and
    /// QueryCancelPageDelete, likewise appear only in the EPages_ group.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_PageAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Page Page) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_PageChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Page Page) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_PageDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Page Page) ;
    
    
    /// <summary>
    /// This is the first of the four bool-returning EPages_ delegates. If several handlers are
    /// combined into one multicast delegate, invoking it returns only the last handler's result.
    /// Earlier answers are lost unless the caller walks GetInvocationList and checks each handler
    /// itself.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EPages_QueryCancelConvertToGroupEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EPages_QueryCancelPageDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Page Page) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EPages_QueryCancelSelectionDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EPages_QueryCancelUngroupEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_SelectionAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_SelectionDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ShapeAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ShapeChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ShapeExitedTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_ShapeParentChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_TextChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EPages_UngroupCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;

    /// <summary>
    /// InterfaceIsIDispatch makes every call go through IDispatch::Invoke by DispId. The GUID and
    /// DispIds must therefore match the COM type library exactly, while the order of members here
    /// plays no part in dispatch. ComImport marks the interface as defined by COM rather than by
    /// this assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("000D0B0F-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    public interface ERow {
        
        /// <summary>
        /// CellChanged and FormulaChanged carry DispIds 10240 and 12288 in ERow, ESection and
        /// EShape alike. Renumbering one of them in only one interface would make that interface
        /// disagree with the other two.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10240)]
        void CellChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(12288)]
        void FormulaChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    }
    
    /// <summary>
    /// The ERow_ delegates repeat the two ERow methods one-for-one. They are distinct types from
    /// the ESection_, EShape_ and EPages_ delegates of the same shape.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ERow_CellChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ERow_FormulaChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;

    /// <summary>
    /// ESection has the same two members and DispIds as ERow, so the GUID is the only thing that
    /// tells the two interfaces apart when COM asks for one by IID.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("000D0B0E-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    public interface ESection {
        
        [System.Runtime.InteropServices.DispIdAttribute(10240)]
        void CellChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(12288)]
        void FormulaChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ESection_CellChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ESection_FormulaChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;

    /// <summary>
    /// EShape is the broadest interface here, with seventeen methods. Methods that report one
    /// object take a Shape or Cell, while grouping and deletion decisions take a Selection. Three
    /// methods return bool, QueryCancelSelectionDelete, QueryCancelUngroup and
    /// QueryCancelConvertToGroup, and each has a void method whose name ends in Canceled under the
    /// next DispId.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("000D0B0B-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    public interface EShape {
        
        [System.Runtime.InteropServices.DispIdAttribute(10240)]
        void CellChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(32832)]
        void ShapeAdded([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        /// <summary>
        /// DispIds 901 to 908 form one contiguous run over the Selection methods. 901 and 902 go to
        /// BeforeSelectionDelete and SelectionAdded, and 903 to 908 alternate QueryCancel and
        /// Canceled methods. Reordering these declarations is harmless, but renumbering is not.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(901)]
        void BeforeSelectionDelete([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(8256)]
        void ShapeChanged([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(902)]
        void SelectionAdded([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(16448)]
        void BeforeShapeDelete([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(8320)]
        void TextChanged([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(12288)]
        void FormulaChanged([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
        
        /// <summary>
        /// DispIds 802 to 804 cover the parent-change and text-edit methods, each taking the Shape
        /// concerned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(802)]
        void ShapeParentChanged([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(803)]
        void BeforeShapeTextEdit([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(804)]
        void ShapeExitedTextEdit([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
        
        /// <summary>
        /// The bool is marshalled back to the COM caller as the result of Invoke, whereas the void
        /// methods return nothing to it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(903)]
        bool QueryCancelSelectionDelete([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(904)]
        void SelectionDeleteCanceled([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(905)]
        bool QueryCancelUngroup([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(906)]
        void UngroupCanceled([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(907)]
        bool QueryCancelConvertToGroup([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(908)]
        void ConvertToGroupCanceled([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    }
    
    /// <summary>
    /// There is one EShape_ delegate per EShape method, declared alphabetically, each with the same
    /// return type as its method: bool for the three QueryCancel ones and void for the rest.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_BeforeSelectionDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_BeforeShapeDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_BeforeShapeTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_CellChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_ConvertToGroupCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_FormulaChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Cell Cell) ;
    
    
    /// <summary>
    /// As with the EPages_ QueryCancel delegates, a combined multicast handler yields only the last
    /// subscriber's bool.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EShape_QueryCancelConvertToGroupEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EShape_QueryCancelSelectionDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EShape_QueryCancelUngroupEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_SelectionAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_SelectionDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_ShapeAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_ShapeChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_ShapeExitedTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_ShapeParentChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_TextChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Shape Shape) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EShape_UngroupCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Selection Selection) ;

    /// <summary>
    /// EStyle carries four methods, each passing the affected Style. Its DispIds 8196, 16388, 300
    /// and 301 overlap none of those used by the other interfaces here.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("000D0B06-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    public interface EStyle {
        
        [System.Runtime.InteropServices.DispIdAttribute(8196)]
        void StyleChanged([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(16388)]
        void BeforeStyleDelete([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
        
        /// <summary>
        /// This is the only bool method of EStyle, and its result returns to the COM caller.
        /// StyleDeleteCanceled follows under the next DispId, 301.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        bool QueryCancelStyleDelete([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
        
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        void StyleDeleteCanceled([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
    }
    
    /// <summary>
    /// The EStyle_ delegates match the four EStyle methods one-for-one and, like the rest, are
    /// hidden from COM by ComVisible(false).
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EStyle_BeforeStyleDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
    
    
    /// <summary>
    /// The bool return mirrors QueryCancelStyleDelete, so combining several handlers keeps only the
    /// last one's answer.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate bool EStyle_QueryCancelStyleDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
    
    
    /// <summary>
    /// StyleChanged and StyleDeleteCanceled both return void, so any number of handlers can be
    /// combined without losing a result.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EStyle_StyleChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void EStyle_StyleDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Style Style) ;
}

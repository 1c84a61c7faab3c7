#pragma warning disable CS1591

namespace Pelnotor
{
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identifier used when the wrapper queries the COM object, so it has
    /// to match the native interface exactly. DefaultMember names the member that late-bound
    /// callers reach when they use the object without a member name.
    /// </summary>
    [ComImport()]
    [Guid("000D0292-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    [DefaultMember("CmdNum")]
    public interface IVAccelItem
    {
        
        /// <summary>
        /// InternalCall with no body means the runtime sends the call to the COM object. Because
        /// HRESULTs are translated into exceptions by default, a failing Delete throws instead of
        /// returning a code.
        /// </summary>
        [DispId(1610743808)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
    }
    
    /// <summary>
    /// A typed enumerator over accelerator items. The method order and signatures here set the
    /// slots the runtime calls on the native interface, so reordering or inserting methods would
    /// make calls reach the wrong native entry.
    /// </summary>
    [ComImport()]
    [Guid("000D0293-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVAccelItem
    {
        
        /// <summary>
        /// Asks for up to celt items and reports in pceltFetched how many actually came back. A
        /// short count is still a success HRESULT, so no exception signals the end of the sequence.
        /// For example, calling it with celt 1 on the last item gives pceltFetched 1, and calling
        /// it once more gives pceltFetched 0, which callers must check to stop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out AccelItem rgelt, out int pceltFetched);
        
        /// <summary>
        /// Moves the position forward by celt items without returning them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        /// <summary>
        /// Puts the enumerator back before the first item, so the next Next starts over.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        /// <summary>
        /// Returns a second enumerator at the same position, whose later moves do not shift this
        /// one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVAccelItem ppenm);
    }
    
    /// <summary>
    /// A collection of accelerator items. It inherits IEnumerable so that C# foreach works over the
    /// COM collection.
    /// </summary>
    [ComImport()]
    [Guid("000D0295-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    public interface IVAccelItems : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 marks the COM new-enumerator member. The custom marshaler wraps the
        /// IEnumVARIANT returned by COM as a managed IEnumerator. The new modifier hides
        /// IEnumerable.GetEnumerator, so enumeration goes through this marshaled path.
        /// </summary>
        [TypeLibFunc(((short)(1)))]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Cultur" +
            "e=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Creates a new accelerator item in this collection and returns it as an interface, with
        /// no arguments to place or fill it.
        /// </summary>
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AccelItem Add();
    }
    
    /// <summary>
    /// DefaultMember points late-bound default access at the table's name member.
    /// </summary>
    [ComImport()]
    [Guid("000D02A2-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    [DefaultMember("TableName")]
    public interface IVAccelTable
    {
        
        /// <summary>
        /// Calls the COM object's delete method. Using the wrapper after that depends on what the
        /// native object does.
        /// </summary>
        [DispId(1610743808)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
    }
    
    /// <summary>
    /// The same Next, Skip, Reset and Clone enumerator shape, here over accelerator tables.
    /// </summary>
    [ComImport()]
    [Guid("000D02A3-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(16)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVAccelTable
    {
        
        /// <summary>
        /// pceltFetched, not the call result, tells the caller whether a table was returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out AccelTable rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVAccelTable ppenm);
    }
    
    /// <summary>
    /// A collection of accelerator tables that can be enumerated and can fetch or create tables by
    /// an integer ID.
    /// </summary>
    [ComImport()]
    [Guid("000D02A5-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    public interface IVAccelTables : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Same new-enumerator pattern as the accelerator item collection: DispId -4 plus the
        /// marshaler that turns IEnumVARIANT into IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Cultur" +
            "e=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// SpecialName marks this as the getter accessor of an indexed COM property. C# callers
        /// call get_ItemAtID directly with the ID instead of using indexer syntax.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AccelTable get_ItemAtID([In()] int lID);
        
        /// <summary>
        /// Adds a table and leaves the choice of its ID to the COM side.
        /// </summary>
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AccelTable Add();
        
        /// <summary>
        /// Adds a table under the caller's lID. What happens when that ID is already taken is
        /// decided by the COM object.
        /// </summary>
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AccelTable AddAtID([In()] int lID);
    }
    
    /// <summary>
    /// Menu enumerator, using the same four-method pattern and the same end-of-sequence check on
    /// pceltFetched.
    /// </summary>
    [ComImport()]
    [Guid("000D0223-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVMenu
    {
        
        /// <summary>
        /// The out parameter takes a single Menu interface, so one call hands back at most one
        /// wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out Menu rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVMenu ppenm);
    }
    
    /// <summary>
    /// Menu item enumerator, with the same shape as the other typed enumerators.
    /// </summary>
    [ComImport()]
    [Guid("000D0213-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVMenuItem
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out MenuItem rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVMenuItem ppenm);
    }
    
    /// <summary>
    /// Menu set enumerator. Clone gives an independent cursor over the same sequence.
    /// </summary>
    [ComImport()]
    [Guid("000D0233-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVMenuSet
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out MenuSet rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVMenuSet ppenm);
    }
    
    /// <summary>
    /// Status bar enumerator, following the same Next, Skip, Reset and Clone contract.
    /// </summary>
    [ComImport()]
    [Guid("000D0283-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVStatusBar
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out StatusBar rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVStatusBar ppenm);
    }
    
    /// <summary>
    /// Status bar item enumerator. Next signals the end of the sequence only through pceltFetched.
    /// </summary>
    [ComImport()]
    [Guid("000D0273-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVStatusBarItem
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out StatusBarItem rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVStatusBarItem ppenm);
    }
    
    /// <summary>
    /// Toolbar enumerator, with the same pattern and method order as the others.
    /// </summary>
    [ComImport()]
    [Guid("000D0253-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVToolbar
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out Toolbar rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVToolbar ppenm);
    }
    
    /// <summary>
    /// Toolbar item enumerator, with the same pattern as the other typed enumerators.
    /// </summary>
    [ComImport()]
    [Guid("000D0243-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVToolbarItem
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out ToolbarItem rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVToolbarItem ppenm);
    }
    
    /// <summary>
    /// Toolbar set enumerator, the last of the typed enumerators in this group.
    /// </summary>
    [ComImport()]
    [Guid("000D0263-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(528)))]
    [InterfaceType(((short)(1)))]
    public interface IEnumVToolbarSet
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Next([In()] int celt, [Out()] [MarshalAs(UnmanagedType.Interface)] out ToolbarSet rgelt, out int pceltFetched);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Skip([In()] int celt);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reset();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clone([Out()] [MarshalAs(UnmanagedType.Interface)] out IEnumVToolbarSet ppenm);
    }
    
    /// <summary>
    /// An add-on object. DefaultMember makes its name the late-bound default value.
    /// </summary>
    [ComImport()]
    [Guid("000D0718-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    [DefaultMember("Name")]
    public interface IVAddon
    {
        
        /// <summary>
        /// Passes ArgString to the add-on as a BSTR. Its meaning is left to the add-on itself.
        /// </summary>
        [DispId(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Run([In()] [MarshalAs(UnmanagedType.BStr)] string ArgString);
    }
    
    /// <summary>
    /// A collection of add-ons that can add one from a file, list names and fetch an item by name
    /// or position.
    /// </summary>
    [ComImport()]
    [Guid("000D0719-0000-0000-C000-000000000046")]
    [TypeLibType(((short)(4176)))]
    public interface IVAddons : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Registers an add-on from FileName, sent as a BSTR, and returns it. A bad file surfaces
        /// as an exception through HRESULT translation.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Addon Add([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// The out SAFEARRAY is marshaled into a System.Array, which callers must cast or index to
        /// read the names.
        /// </summary>
        [DispId(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetNames([Out()] out System.Array NameArray);
        
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Cultur" +
            "e=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Indexed-property getter that takes a VARIANT, marshaled from object, so one call accepts
        /// either a name string or a numeric index. The COM object decides which lookup the value
        /// selects.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [DispId(1610743815)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Addon get_ItemU([In()] [MarshalAs(UnmanagedType.Struct)] object NameOrIndex);
        
        /// <summary>
        /// Fills a System.Array in the same way as GetNames, through its own dispatch ID.
        /// </summary>
        [DispId(1610743816)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetNamesU([Out()] out System.Array NameArray);
    }
    
    /// <summary>
    /// A COM class whose new instances are created from this Guid. ClassInterfaceType.None means no
    /// class interface is generated, so its members are reached through the interfaces it
    /// implements.
    /// </summary>
    [ComImport()]
    [Guid("000D0A1B-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Description")]
    public class HyperlinkClass : IVHyperlink, Hyperlink
    {
        
        /// <summary>
        /// Optional lets callers leave out FavoritesTitle. When given, it goes across as a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void AddToFavorites([Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object FavoritesTitle);
        
        /// <summary>
        /// Follow, Delete and Copy are extern virtual methods, so the runtime routes each one to
        /// the COM object behind the wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void Follow();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Delete();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void Copy();
        
        /// <summary>
        /// Returns a BSTR URL built by the COM object. CanonicalForm is passed through unchanged as
        /// a 16-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CreateURL([In()] short CanonicalForm);
    }
    
    /// <summary>
    /// A COM collection class that implements both the COM interfaces and IEnumerable, so foreach
    /// works directly on an instance.
    /// </summary>
    [ComImport()]
    [Guid("000D0A21-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    public class HyperlinksClass : IVHyperlinks, Hyperlinks, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Creates a hyperlink in the collection and returns it through the Hyperlink interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Hyperlink Add();
        
        /// <summary>
        /// Public virtual extern, so this one method serves both the COM new-enumerator slot and
        /// IEnumerable.GetEnumerator, and the marshaler wraps the returned IEnumVARIANT.
        /// </summary>
        [TypeLibFunc(((short)(1)))]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Cultur" +
            "e=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Takes a name or an index inside a VARIANT and returns the matching hyperlink. Lookup
        /// failures come back as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [DispId(1610743816)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern Hyperlink get_ItemU([In()] [MarshalAs(UnmanagedType.Struct)] object NameOrIndex);
    }
}

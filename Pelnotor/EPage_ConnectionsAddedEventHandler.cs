/*
 * Delegate with EPage.ConnectionsAdded's signature, taking a Connects interface; ComVisible(false)
 * keeps it from COM.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_ConnectionsAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Connects Connects);
}

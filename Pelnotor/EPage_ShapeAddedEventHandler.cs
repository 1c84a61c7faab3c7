/*
 * Delegate with EPage.ShapeAdded's signature: takes a Shape interface and returns nothing.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_ShapeAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
}

/*
 * Delegate with EPage.BeforeShapeDelete's signature, taking the Shape; ComVisible(false) keeps it
 * from COM.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_BeforeShapeDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape Shape);
}

/*
 * Delegate with EPage.SelectionDeleteCanceled's signature, taking the Selection; ComVisible(false)
 * keeps it from COM.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_SelectionDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
}

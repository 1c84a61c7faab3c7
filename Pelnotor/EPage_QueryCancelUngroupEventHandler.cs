/*
 * Delegate with EPage.QueryCancelUngroup's signature, taking the Selection and returning its bool
 * result.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool EPage_QueryCancelUngroupEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
}

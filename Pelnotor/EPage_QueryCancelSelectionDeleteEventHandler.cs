/*
 * Delegate with EPage.QueryCancelSelectionDelete's signature, taking the Selection and returning
 * its bool.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool EPage_QueryCancelSelectionDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection Selection);
}

/*
 * Delegate with EPage.QueryCancelPageDelete's signature, taking the Page and returning its bool
 * result.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool EPage_QueryCancelPageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
}

/*
 * Delegate with EPage.PageDeleteCanceled's signature, taking the Page; ComVisible(false) keeps it
 * from COM.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_PageDeleteCanceledEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
}

/*
 * Delegate with EPage.BeforePageDelete's signature: takes a Page interface and returns nothing.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_BeforePageDeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Page Page);
}

/*
 * Delegate with EPage.FormulaChanged's signature: takes a Cell interface and returns nothing.
 */
namespace Pelnotor
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void EPage_FormulaChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Pelnotor.Cell Cell);
}

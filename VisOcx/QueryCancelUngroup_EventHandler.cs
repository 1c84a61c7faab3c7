/*
 * Declares a handler type receiving a Pelnotor.Selection interface and returning a bool result to
 * the caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelUngroupEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection selection);
}

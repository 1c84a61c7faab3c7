/*
 * Declares a handler type that receives a Pelnotor.Selection interface and returns a bool to the
 * caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelSelectionDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection selection);
}

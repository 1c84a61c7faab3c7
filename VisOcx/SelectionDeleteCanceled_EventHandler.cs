/*
 * Declares a void handler type taking a single Pelnotor.Selection that is marshaled as an
 * interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_SelectionDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection selection);
}

/*
 * Declares a void handler type receiving one Pelnotor.Page passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_PageChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Page page);
}

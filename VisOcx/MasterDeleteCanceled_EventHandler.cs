/*
 * Declares a void handler type taking a single Pelnotor.Master marshaled as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MasterDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Master master);
}

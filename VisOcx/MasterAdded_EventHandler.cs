/*
 * Declares a void handler type receiving one Pelnotor.Master passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MasterAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Master master);
}

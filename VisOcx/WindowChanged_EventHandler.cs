/*
 * Declares a void handler type taking a single Pelnotor.Window marshaled as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_WindowChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);
}

/*
 * Defines a void handler signature receiving one Pelnotor.Window interface pointer.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_WindowCloseCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);
}

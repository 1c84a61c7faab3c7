/*
 * Declares a void handler type receiving one Pelnotor.Window passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_ViewChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);
}

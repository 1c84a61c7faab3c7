/*
 * Defines a void callback signature whose only argument is a Pelnotor.Window interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_WindowActivatedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Window Window);
}

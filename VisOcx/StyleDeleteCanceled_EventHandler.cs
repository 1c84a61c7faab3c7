/*
 * Declares a void callback type whose single argument is a Pelnotor.Style interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_StyleDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Style style);
}

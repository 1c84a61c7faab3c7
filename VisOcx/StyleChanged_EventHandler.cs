/*
 * Defines a void handler signature receiving one Pelnotor.Style passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_StyleChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Style style);
}

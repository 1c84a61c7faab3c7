/*
 * Defines a void handler signature taking a single Pelnotor.Selection that is marshaled as an
 * interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_UngroupCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection selection);
}

/*
 * Defines a handler signature taking a Pelnotor.Style interface and returning a bool.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelStyleDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Style style);
}

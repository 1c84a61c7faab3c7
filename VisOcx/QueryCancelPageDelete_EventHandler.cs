/*
 * Defines a handler signature taking a Pelnotor.Page interface and returning a bool.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelPageDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Page page);
}

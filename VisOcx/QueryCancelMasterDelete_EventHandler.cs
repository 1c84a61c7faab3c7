/*
 * Declares a handler type that receives a Pelnotor.Master interface and hands back a bool to the
 * caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelMasterDeleteEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Master master);
}

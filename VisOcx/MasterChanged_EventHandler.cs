/*
 * Defines a void callback signature whose only argument is a Pelnotor.Master interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MasterChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Master master);
}

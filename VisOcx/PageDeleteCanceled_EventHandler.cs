/*
 * Defines a void callback signature whose only argument is a Pelnotor.Page interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_PageDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Page page);
}

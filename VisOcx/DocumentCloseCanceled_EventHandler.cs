/*
 * Declares a void handler type receiving one Pelnotor.Document interface argument.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_DocumentCloseCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

/*
 * Defines a void handler signature that receives one Pelnotor.Document interface pointer.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_DocumentSavedAsEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

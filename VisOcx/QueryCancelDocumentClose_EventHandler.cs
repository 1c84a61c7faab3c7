/*
 * Defines a handler signature taking a Pelnotor.Document interface and returning a bool result to
 * the caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate bool EVisOcx_QueryCancelDocumentCloseEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

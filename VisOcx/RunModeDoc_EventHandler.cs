/*
 * Declares a void handler type receiving one Pelnotor.Document passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_RunModeEnteredEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

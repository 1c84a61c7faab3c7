/*
 * Defines a void handler signature receiving one Pelnotor.Shape passed as an interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_ShapeExitedTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape shape);
}

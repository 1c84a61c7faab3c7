/*
 * Declares a void callback type whose single argument is a Pelnotor.Shape interface.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_ShapeParentChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape shape);
}

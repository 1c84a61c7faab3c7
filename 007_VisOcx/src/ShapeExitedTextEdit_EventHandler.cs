namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// It takes a single Shape, the same signature as ShapeAdded.
    /// </summary>
    [TypeLibType(((short) (16)))]
    [ComVisible(false)]
    public delegate void EVisOcx_ShapeExitedTextEditEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape shape);
}

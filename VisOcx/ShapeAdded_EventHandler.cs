namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The shape comes in as an interface pointer marshaled to Pelnotor.Shape.
    /// </summary>
    [ComVisible(false)]
    public delegate void EVisOcx_ShapeAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Shape shape);
}

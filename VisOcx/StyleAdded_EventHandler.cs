namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The style is marshaled as an interface to Pelnotor.Style.
    /// </summary>
    [ComVisible(false)]
    public delegate void EVisOcx_StyleAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Style style);
}

namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The signature matches StyleAdded.
    /// </summary>
    [TypeLibType(((short) (16)))]
    [ComVisible(false)]
    public delegate void EVisOcx_StyleChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Style style);
}

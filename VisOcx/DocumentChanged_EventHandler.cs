namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The document arrives as a COM interface pointer marshaled to the Pelnotor.Document wrapper.
    /// </summary>
    [ComVisible(false)]
    public delegate void EVisOcx_DocumentChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

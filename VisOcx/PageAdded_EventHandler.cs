namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The page is passed as an interface marshaled to Pelnotor.Page.
    /// </summary>
    [ComVisible(false)]
    public delegate void EVisOcx_PageAddedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Page page);
}

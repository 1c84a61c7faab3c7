namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComVisible(false) keeps this delegate from being exposed back to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void EVisOcx_DesignModeEnteredEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Document doc);
}

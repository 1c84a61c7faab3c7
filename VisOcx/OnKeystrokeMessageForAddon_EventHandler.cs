namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This handler returns a bool, unlike the void input handlers, and receives the message
    /// wrapped as Pelnotor.MSGWrap.
    /// </summary>
    [ComVisible(false)]
    public delegate bool EVisOcx_OnKeystrokeMessageForAddonEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.MSGWrap MSG);
}

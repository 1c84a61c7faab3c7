namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This is a void notification paired with QueryCancelSelectionDelete.
    /// </summary>
    [TypeLibType(((short) (16)))]
    [ComVisible(false)]
    public delegate void EVisOcx_SelectionDeleteCanceledEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Pelnotor.Selection selection);
}

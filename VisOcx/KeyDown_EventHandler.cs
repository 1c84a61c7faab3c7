/*
 * Declares a key handler signature taking two ints; CancelDefault is ref, so the handler's changes
 * reach the caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_KeyDownEventHandler([In()] int KeyCode, [In()] int KeyButtonState, [In()] [Out()] ref bool CancelDefault);
}

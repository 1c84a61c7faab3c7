/*
 * Declares a key handler signature with two ints; writes to the ref CancelDefault flow back to the
 * caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_KeyUpEventHandler([In()] int KeyCode, [In()] int KeyButtonState, [In()] [Out()] ref bool CancelDefault);
}

/*
 * Defines a handler taking one int and a ref CancelDefault flag the handler may set.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_KeyPressEventHandler([In()] int KeyAscii, [In()] [Out()] ref bool CancelDefault);
}

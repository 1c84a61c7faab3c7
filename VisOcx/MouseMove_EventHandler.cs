/*
 * Declares a mouse handler type taking two ints, double coordinates X and Y, and a ref
 * CancelDefault returned to the caller.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MouseMoveEventHandler([In()] int Button, [In()] int KeyButtonState, [In()] double X, [In()] double Y, [In()] [Out()] ref bool CancelDefault);
}

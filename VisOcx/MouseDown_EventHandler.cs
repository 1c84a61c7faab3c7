/*
 * Defines a mouse handler signature with two ints, double X and Y, and a ref CancelDefault the
 * handler may change.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MouseDownEventHandler([In()] int Button, [In()] int KeyButtonState, [In()] double X, [In()] double Y, [In()] [Out()] ref bool CancelDefault);
}

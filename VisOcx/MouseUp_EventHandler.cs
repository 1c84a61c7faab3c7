/*
 * Defines a mouse handler signature with two int states, double X and Y, and a ref CancelDefault
 * the caller reads back.
 */
namespace VisOcx
{
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void EVisOcx_MouseUpEventHandler([In()] int Button, [In()] int KeyButtonState, [In()] double X, [In()] double Y, [In()] [Out()] ref bool CancelDefault);
}

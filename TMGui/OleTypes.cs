using System;
using System.Runtime.InteropServices;


/// <summary>
/// A Win32 RECT for OLE border negotiation. It is a class, not a struct, because the interfaces
/// pass it [Out] by reference and the callee writes through it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class COMRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;

	public COMRECT()
	{
	}

	public COMRECT(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}
}


/// <summary>
/// The OLE in-place active object. It is only reached through a cast of the hosted control and
/// handed on, so no method of it is declared.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("00000117-0000-0000-C000-000000000046")]
public interface IOleInPlaceActiveObject
{
}

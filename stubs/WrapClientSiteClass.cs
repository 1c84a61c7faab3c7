// Stand-in for WrapClientSiteClass, the program's native COM helper that wraps a hosted ActiveX
// control's client site and moves the control's toolbars into a form. There is no COM here and the
// drawing control is a stand-in, so there is no client site to wrap: each call does nothing.
// Compiled into TMGui (TMGui.csproj).
using System;


internal class WrapClientSiteClass : IWrapClientSiteClass
{
	public void SetInner(IntPtr pClientSite)
	{
	}

	public void SetToolbarLocationOverride(IToolbarLocationOverride pToolbarLocationOverride)
	{
	}

	public void NotifyResize(IOleInPlaceActiveObject activeObject, COMRECT rect)
	{
	}
}

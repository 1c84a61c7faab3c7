/*
 * Inserts a COM wrapper between a hosted ActiveX control and its OLE client site, so toolbar
 * border requests and resize notices can be routed through an IToolbarLocationOverride. Initialize
 * needs a created control; the other methods pass calls straight to the wrapper.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


/// <summary>
/// PelnotorToolbar wraps the client site of a hosted ActiveX control.
/// </summary>
internal class PelnotorToolbar
{
	public void SetToolbarLocationOverride(IToolbarLocationOverride pToolbarLocationOverride)
	{
		site.SetToolbarLocationOverride(pToolbarLocationOverride);
	}

	public void Initialize(AxHost host)
	{
		// The wrapper's IOleClientSite pointer is what the control will see as its site.
		IntPtr siteUnknown = Marshal.GetIUnknownForObject(site);
		// IID_IOleClientSite
		Guid iidClientSite = new Guid("00000118-0000-0000-C000-000000000046");
		IntPtr wrappedClientSite;
		Marshal.QueryInterface(siteUnknown, ref iidClientSite, out wrappedClientSite);

		IOleObject oleObject = (IOleObject)host.GetOcx();
		// The control's existing site goes to the wrapper as its inner site before the wrapper
		// replaces it on the control.
		IntPtr innerClientSite = oleObject.GetClientSite();
		site.SetInner(innerClientSite);
		oleObject.SetClientSite(wrappedClientSite);

		// OLEIVERB_HIDE
		host.DoVerb(-3);
		// OLEIVERB_SHOW
		host.DoVerb(-1);
	}

	public void NotifyResize(IOleInPlaceActiveObject ao, COMRECT newSize)
	{
		site.NotifyResize(ao, newSize);
	}

	private IWrapClientSiteClass site = (IWrapClientSiteClass)new WrapClientSiteClass();

	public PelnotorToolbar()
	{
	}
}//END CLASS DEFINITION PelnotorToolbar


[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("00000115-0000-0000-C000-000000000046")]
public interface IOleInPlaceUIWindow
{
	/// <summary>
	/// COM interop interfaces do not inherit base members, so the IOleWindow methods are declared
	/// first to keep vtable order.
	/// </summary>
	IntPtr GetWindow();

	[PreserveSig]
	int ContextSensitiveHelp(int fEnterMode);

	[PreserveSig]
	int GetBorder([Out] COMRECT lprectBorder);

	[PreserveSig]
	int RequestBorderSpace([In] COMRECT pborderwidths);

	[PreserveSig]
	int SetBorderSpace([In] COMRECT pborderwidths);

	void SetActiveObject(
		[In, MarshalAs(UnmanagedType.Interface)] IOleInPlaceActiveObject pActiveObject,
		[In, MarshalAs(UnmanagedType.LPWStr)] string pszObjName);
}


[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("00000112-0000-0000-C000-000000000046")]
internal interface IOleObject
{
	/// <summary>
	/// Only the first two IOleObject methods are declared; vtable slots follow declaration order,
	/// so these must stay first and in this order.
	/// </summary>
	[PreserveSig]
	int SetClientSite(IntPtr pClientSite);

	IntPtr GetClientSite();
}


[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("5939ACA3-DACA-45a5-9BC0-39D862C0CA08")]
internal interface IToolbarLocationOverride
{
	/// <summary>
	/// PreserveSig methods return the HRESULT as an int instead of throwing on failure.
	/// </summary>
	[PreserveSig]
	int GetBorder([Out] COMRECT lprectBorder);

	[PreserveSig]
	int RequestBorderSpace([In] COMRECT pborderwidths);

	[PreserveSig]
	int SetBorderSpace([In] COMRECT pborderwidths);
}


[ComImport]
[Guid("4624A9A8-FA57-4175-9DFF-C291A095B52F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IWrapClientSiteClass
{
	void SetInner(IntPtr pClientSite);

	void SetToolbarLocationOverride(IToolbarLocationOverride pToolbarLocationOverride);

	void NotifyResize([In] IOleInPlaceActiveObject activeObject, [In] COMRECT rect);
}

/*
 * Tests three event multicasters. In each test a multicaster is built over a wrapper control and
 * its event method is called directly, and a handler on the wrapper records the sender and
 * arguments. Two of the handlers set a cancel flag, and those tests check that the value comes
 * back through the caller's ref argument.
 */
using AxPelnotorViewer;
using AxSHDocVw;
using AxVisOcx;
using Xunit;

// The wrappers' job: each multicaster takes a control's event call and raises the matching .NET
// event on its control, with the control as sender, the arguments passed, and ref values copied back.
public class InteropTests
{
    [Fact]
    public void DrawingControlMulticasterRaisesMouseDownAndReturnsCancel()
    {
        AxDrawingControl control = new AxDrawingControl();
        object sender = null;
        EVisOcx_MouseDownEvent args = null;
        control.MouseDownEvent += (s, e) => { sender = s; args = e; e.cancelDefault = true; };
        bool cancel = false;

        // 1, 2, 3.5 and 4.5 go in as button, key state, x and y, and the tuple comparison below
        // checks that each reaches its own field.
        new AxDrawingControlEventMulticaster(control).MouseDown(1, 2, 3.5, 4.5, ref cancel);

        Assert.Same(control, sender);
        Assert.Equal((1, 2, 3.5, 4.5), (args.button, args.keyButtonState, args.x, args.y));
        Assert.True(cancel);
    }

    [Fact]
    public void ViewerMulticasterRaisesOnPageChangedOnUnshownAxViewer()
    {
        // The viewer is built but never shown or placed on a form before the event is raised.
        AxViewer viewer = new AxViewer();
        object sender = null;
        int page = 0;
        viewer.OnPageChanged += (s, e) => { sender = s; page = e.pageIndex; };

        new AxViewerEventMulticaster(viewer).OnPageChanged(3);

        Assert.Same(viewer, sender);
        Assert.Equal(3, page);
    }

    [Fact]
    public void BrowserMulticasterRaisesBeforeNavigateAndReturnsCancel()
    {
        AxWebBrowser_V1 browser = new AxWebBrowser_V1();
        object sender = null;
        string url = null;
        browser.BeforeNavigate += (s, e) => { sender = s; url = e.uRL; e.cancel = true; };
        object postData = null;
        bool cancel = false;

        // postData is passed by ref as null, and only the URL and the cancel flag are checked
        // afterwards.
        new AxWebBrowser_V1EventMulticaster(browser).BeforeNavigate("file:///tmp/r.html", 0, "", ref postData, "", ref cancel);

        Assert.Same(browser, sender);
        Assert.Equal("file:///tmp/r.html", url);
        Assert.True(cancel);
    }
}

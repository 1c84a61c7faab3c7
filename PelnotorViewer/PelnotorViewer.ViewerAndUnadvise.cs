namespace PelnotorViewer
{
using System;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// The viewer's coclass interface: what "new Viewer()" creates is a ViewerClass.
/// </summary>
[ComImport, Guid("F7F76FFB-E829-4360-9E57-F69C27FBA08A"), CoClass(typeof(ViewerClass))]
public interface Viewer : IViewer
{
}

/// <summary>
/// The viewer's events as .NET sees them on the viewer object. _IViewerEvents_EventProvider gives
/// them as add_/remove_ pairs, one per _IViewerEvents member, so no member is declared here.
/// </summary>
[ComEventInterface(typeof(_IViewerEvents), typeof(_IViewerEvents_EventProvider)), ComVisible(false)]
public interface _IViewerEvents_Event
{
}

internal sealed partial class _IViewerEvents_EventProvider
{
   /// <summary>
   /// A provider dropped without Dispose still lets go of its sinks when it is collected.
   /// </summary>
   ~_IViewerEvents_EventProvider()
   {
      UnadviseAll();
   }

   /// <summary>
   /// Unadvises every sink and releases the connection point. Failures are swallowed, because
   /// this also runs on the finalizer thread.
   /// </summary>
   void UnadviseAll()
   {
      Monitor.Enter(this);
      try
      {
         if (m_ConnectionPoint != null)
         {
            int tmpCnt = m_aEventSinkHelpers.Count;
            for (int i = 0; i < tmpCnt; i++)
            {
               _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
            }
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
         }
      }
      catch (Exception)
      {
      }
      finally
      {
         Monitor.Exit(this);
      }
   }
}

}

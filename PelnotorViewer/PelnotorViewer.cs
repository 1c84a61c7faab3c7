/*
 * Bridges events raised by a COM viewer object into .NET delegates through the COM
 * connection-point mechanism. _IViewerEvents_EventProvider wraps the object's connection-point
 * container. The first handler added looks up the connection point; every add then creates a fresh
 * _IViewerEvents_SinkHelper, registers it with Advise, and keeps it in a list along with its
 * cookie. COM calls the sink's event methods, and each sink forwards only the event whose delegate
 * it holds. Removing a handler finds its sink, calls Unadvise with the stored cookie, and releases
 * the connection point once the last sink is gone, so a later add starts over with a fresh lookup.
 * All adds and removes lock on the provider instance.
 */
namespace PelnotorViewer
{
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// ClassInterfaceType.None means COM sees no generated class interface for this type, only the
/// _IViewerEvents interface it implements, which is what the connection point calls through.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
public sealed class _IViewerEvents_SinkHelper : _IViewerEvents
{
   /// <summary>
   /// Each sink is advised for the whole event interface, so COM calls all nine event methods below
   /// on every sink. The provider fills just one of these delegate fields per sink, and the rest
   /// stay null, so the other events are ignored on that sink.
   /// </summary>
   public _IViewerEvents_OnReviewerChangedEventHandler m_OnReviewerChangedDelegate;
   public _IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler m_OnMarkupOverlaysVisibleChangedDelegate;
   public _IViewerEvents_OnLayerChangedEventHandler m_OnLayerChangedDelegate;
   public _IViewerEvents_OnToolbarCustomizedEventHandler m_OnToolbarCustomizedDelegate;
   public _IViewerEvents_OnViewChangedEventHandler m_OnViewChangedDelegate;
   public _IViewerEvents_OnDocumentUnloadedEventHandler m_OnDocumentUnloadedDelegate;
   public _IViewerEvents_OnSelectionChangedEventHandler m_OnSelectionChangedDelegate;
   public _IViewerEvents_OnPageChangedEventHandler m_OnPageChangedDelegate;
   public _IViewerEvents_OnDocumentLoadedEventHandler m_OnDocumentLoadedDelegate;
   /// <summary>
   /// Cookie returned by Advise for this sink; the remove_ methods pass it to Unadvise to detach
   /// exactly this sink. It stays 0 until the provider sets it right after Advise.
   /// </summary>
   public int m_dwCookie;

   /// <summary>
   /// The null check makes this a no-op on sinks registered for a different event; both arguments
   /// are passed through unchanged.
   /// </summary>
   public void OnReviewerChanged(int a, bool b)
   {
      if (m_OnReviewerChangedDelegate != null)
      {
         m_OnReviewerChangedDelegate(a, b);
      }
      return;
   }

   /// <summary>
   /// Forwards the single flag only on the sink that was created for this event.
   /// </summary>
   public void OnMarkupOverlaysVisibleChanged(bool a)
   {
      if (m_OnMarkupOverlaysVisibleChangedDelegate != null)
      {
         m_OnMarkupOverlaysVisibleChangedDelegate(a);
      }
      return;
   }

   /// <summary>
   /// All five values go to the delegate in the order COM supplied them; no conversion happens
   /// here.
   /// </summary>
   public void OnLayerChanged(int a, bool b, bool c, uint d, double e)
   {
      if (m_OnLayerChangedDelegate != null)
      {
         m_OnLayerChangedDelegate(a, b, c, d, e);
      }
      return;
   }

   /// <summary>
   /// This event carries no arguments, so the sink only relays that it happened.
   /// </summary>
   public void OnToolbarCustomized()
   {
      if (m_OnToolbarCustomizedDelegate != null)
      {
         m_OnToolbarCustomizedDelegate();
      }
      return;
   }

   /// <summary>
   /// The three doubles are passed through as received, in the same order.
   /// </summary>
   public void OnViewChanged(double a, double b, double c)
   {
      if (m_OnViewChangedDelegate != null)
      {
         m_OnViewChangedDelegate(a, b, c);
      }
      return;
   }

   /// <summary>
   /// Does nothing on sinks whose document-unloaded delegate was never set.
   /// </summary>
   public void OnDocumentUnloaded()
   {
      if (m_OnDocumentUnloadedDelegate != null)
      {
         m_OnDocumentUnloadedDelegate();
      }
      return;
   }

   /// <summary>
   /// The integer argument is forwarded untouched to the one handler this sink holds.
   /// </summary>
   public void OnSelectionChanged(int a)
   {
      if (m_OnSelectionChangedDelegate != null)
      {
         m_OnSelectionChangedDelegate(a);
      }
      return;
   }

   /// <summary>
   /// Same forwarding rule: a null delegate means this sink was advised for another event.
   /// </summary>
   public void OnPageChanged(int a)
   {
      if (m_OnPageChangedDelegate != null)
      {
         m_OnPageChangedDelegate(a);
      }
      return;
   }

   /// <summary>
   /// Last of the nine forwarders; like the others it returns without effect when its delegate is
   /// null.
   /// </summary>
   public void OnDocumentLoaded()
   {
      if (m_OnDocumentLoadedDelegate != null)
      {
         m_OnDocumentLoadedDelegate();
      }
      return;
   }

   /// <summary>
   /// The constructor is internal, so only code in this assembly, such as the provider's add_
   /// methods, creates sinks. It explicitly clears the cookie and every delegate, which the runtime
   /// defaults would also give.
   /// </summary>
   internal _IViewerEvents_SinkHelper()
   {
      m_dwCookie = 0;
      m_OnReviewerChangedDelegate = null;
      m_OnMarkupOverlaysVisibleChangedDelegate = null;
      m_OnLayerChangedDelegate = null;
      m_OnToolbarCustomizedDelegate = null;
      m_OnViewChangedDelegate = null;
      m_OnDocumentUnloadedDelegate = null;
      m_OnSelectionChangedDelegate = null;
      m_OnPageChangedDelegate = null;
      m_OnDocumentLoadedDelegate = null;
   }

}

internal sealed partial class _IViewerEvents_EventProvider : _IViewerEvents_Event, IDisposable
{
    /// <summary>
    /// The viewer object cast to its connection-point container, set once in the constructor. Init
    /// uses it to find the event connection point.
    /// </summary>
    UCOMIConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds one sink per added handler, in the order added. It is null before the first add and
    /// again after the last handler is removed, and Init recreates it alongside the connection
    /// point.
    /// </summary>
    ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Null until the first add and again after the last remove; every add_ method tests it to
    /// decide whether Init must run.
    /// </summary>
    UCOMIConnectionPoint m_ConnectionPoint;

   /// <summary>
   /// Looks up the connection point for the event interface identified by the IID below and starts
   /// a fresh, empty sink list. It is only called from add_ methods while they hold the lock and
   /// the connection point is null.
   /// </summary>
   void Init()
   {
      UCOMIConnectionPoint tmpConnectionPoint = null;
      System.Guid tmpIID = new System.Guid(new byte[] { 158, 9, 44, 179, 216, 197, 124, 78, 149, 99, 61, 87, 76, 66, 194, 254 });
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((UCOMIConnectionPoint) (tmpConnectionPoint));
      // A new list is made on every Init, so after the last remove nulls it, the next add gets an
      // empty list again.
      m_aEventSinkHelpers = new ArrayList();
      return;
   }

   /// <summary>
   /// Each handler gets its own sink, COM connection and cookie, rather than sharing one sink.
   /// Adding the same delegate twice therefore gives two sinks, and the handler runs twice per
   /// event.
   /// </summary>
   public void add_OnReviewerChanged(_IViewerEvents_OnReviewerChangedEventHandler h)
   {
      // Locking on this instance serializes all add and remove calls, so the lazy Init and the
      // list updates cannot interleave.
      Monitor.Enter(this);
      try
      {
         // Lazy setup: the connection point is looked up only when the first handler arrives, or
         // after the last one was removed.
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         // Advise comes before the list Add, so if Advise throws, no sink is recorded and no
         // cookie is stored.
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         // Only this delegate field is set, so the sink forwards reviewer-changed events and
         // ignores the other eight.
         tmpSinkHelper.m_OnReviewerChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Removes one registration of h by scanning sinks in insertion order and detaching the first
   /// whose reviewer-changed delegate equals h. If h was added twice, one call removes only one of
   /// the two sinks. If h was never added, nothing happens.
   /// </summary>
   public void remove_OnReviewerChanged(_IViewerEvents_OnReviewerChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         // A null list, before any add or after the last remove, counts as zero sinks, so the loop
         // is skipped.
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            // Delegate Equals compares target and method, so a different delegate instance
            // wrapping the same method on the same object still matches.
            if ( (tmpSink.m_OnReviewerChangedDelegate != null) && (tmpSink.m_OnReviewerChangedDelegate.Equals(h)))
            {
               // The loop breaks right after this RemoveAt, so the count captured before the loop
               // is never used to index the shortened list.
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               // tmpCnt is the count of sinks for all events before removal, so 1 means the list
               // is now empty. For example, with two handlers added, the first remove sees tmpCnt
               // 2 and keeps the connection point, while the second sees tmpCnt 1 and releases it.
               if (tmpCnt == 1)
               {
                  // Releasing the COM reference and nulling both fields returns the provider to
                  // its state before the first add, so the next add runs Init again.
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Follows the same add sequence as add_OnReviewerChanged, but the new sink carries only the
   /// overlay-visibility delegate.
   /// </summary>
   public void add_OnMarkupOverlaysVisibleChanged(_IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnMarkupOverlaysVisibleChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Uses the same search and teardown as remove_OnReviewerChanged, matching on the
   /// overlay-visibility delegate. Sinks made for other events are skipped because this field is
   /// null on them.
   /// </summary>
   public void remove_OnMarkupOverlaysVisibleChanged(_IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnMarkupOverlaysVisibleChangedDelegate != null) && (tmpSink.m_OnMarkupOverlaysVisibleChangedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Creates and advises a dedicated sink holding the layer-changed handler; the lock and lazy
   /// Init work as in the other add_ methods.
   /// </summary>
   public void add_OnLayerChanged(_IViewerEvents_OnLayerChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnLayerChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Detaches the first sink whose layer-changed delegate equals h, and releases the connection
   /// point if that was the last sink of any kind.
   /// </summary>
   public void remove_OnLayerChanged(_IViewerEvents_OnLayerChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnLayerChangedDelegate != null) && (tmpSink.m_OnLayerChangedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Adds a toolbar-customized handler through its own sink and cookie.
   /// </summary>
   public void add_OnToolbarCustomized(_IViewerEvents_OnToolbarCustomizedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnToolbarCustomizedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// A handler for another event never matches here, since only the toolbar-customized field is
   /// compared.
   /// </summary>
   public void remove_OnToolbarCustomized(_IViewerEvents_OnToolbarCustomizedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnToolbarCustomizedDelegate != null) && (tmpSink.m_OnToolbarCustomizedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Registers a view-changed handler; a second add of the same delegate creates a second,
   /// independent sink.
   /// </summary>
   public void add_OnViewChanged(_IViewerEvents_OnViewChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnViewChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Removes at most one view-changed registration per call, the earliest one added.
   /// </summary>
   public void remove_OnViewChanged(_IViewerEvents_OnViewChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnViewChangedDelegate != null) && (tmpSink.m_OnViewChangedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Lazily initializes the connection point if needed, then advises a sink carrying only the
   /// document-unloaded delegate.
   /// </summary>
   public void add_OnDocumentUnloaded(_IViewerEvents_OnDocumentUnloadedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnDocumentUnloadedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// When this removes the only remaining sink, the connection point is released even though other
   /// add_ methods may run later and reinitialize it.
   /// </summary>
   public void remove_OnDocumentUnloaded(_IViewerEvents_OnDocumentUnloadedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnDocumentUnloadedDelegate != null) && (tmpSink.m_OnDocumentUnloadedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Advises a new sink for selection-changed; its cookie is kept on the sink for the matching
   /// remove.
   /// </summary>
   public void add_OnSelectionChanged(_IViewerEvents_OnSelectionChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnSelectionChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Matches on the selection-changed delegate and unadvises with that sink's own cookie, leaving
   /// other sinks connected.
   /// </summary>
   public void remove_OnSelectionChanged(_IViewerEvents_OnSelectionChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnSelectionChangedDelegate != null) && (tmpSink.m_OnSelectionChangedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Adds a page-changed handler by advising a fresh sink under the instance lock.
   /// </summary>
   public void add_OnPageChanged(_IViewerEvents_OnPageChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnPageChangedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Removes the earliest page-changed sink whose delegate equals h, or does nothing if none
   /// matches.
   /// </summary>
   public void remove_OnPageChanged(_IViewerEvents_OnPageChangedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnPageChangedDelegate != null) && (tmpSink.m_OnPageChangedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Adds a document-loaded handler following the same lazy-init, Advise and record sequence as
   /// the other add_ methods.
   /// </summary>
   public void add_OnDocumentLoaded(_IViewerEvents_OnDocumentLoadedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         if(m_ConnectionPoint == null)
         {
            Init();
         }
         _IViewerEvents_SinkHelper tmpSinkHelper = new _IViewerEvents_SinkHelper();
         int tmpdwCookie;
         m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
         tmpSinkHelper.m_dwCookie = tmpdwCookie;
         tmpSinkHelper.m_OnDocumentLoadedDelegate = h;
         m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// Finds and unadvises the first document-loaded sink equal to h, tearing down the connection
   /// point when the list becomes empty.
   /// </summary>
   public void remove_OnDocumentLoaded(_IViewerEvents_OnDocumentLoadedEventHandler h)
   {
      Monitor.Enter(this);
      try
      {
         int tmpCnt = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
         for (int i = 0; i < tmpCnt ; i++)
         {
            _IViewerEvents_SinkHelper tmpSink = (_IViewerEvents_SinkHelper) m_aEventSinkHelpers[i];

            if ( (tmpSink.m_OnDocumentLoadedDelegate != null) && (tmpSink.m_OnDocumentLoadedDelegate.Equals(h)))
            {
               m_aEventSinkHelpers.RemoveAt(i);
               m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
               if (tmpCnt == 1)
               {
                  Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
               }
               break;
            }
         }
      }
      finally
      {
         Monitor.Exit(this);
      }
      return;
   }

   /// <summary>
   /// The constructor only stores the object; nothing is looked up until the first handler is
   /// added. The cast throws InvalidCastException if the object does not expose a connection-point
   /// container.
   /// </summary>
   public _IViewerEvents_EventProvider(Object objectcontainer)
   {
      m_ConnectionPointContainer = ((UCOMIConnectionPointContainer) (objectcontainer));
   }

   public void Dispose()
   {
      // UnadviseAll is called directly here. SuppressFinalize then keeps the finalizer from calling
      // it a second time.
      UnadviseAll();
      GC.SuppressFinalize(this);
   }

}


}

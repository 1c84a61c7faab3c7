/*
 * Turns a COM connection point into .NET-style event subscription. Each add_ method makes a new
 * sink helper, registers it with the connection point through Advise, and records the returned
 * cookie and the handler on that helper. Every helper goes into one list shared by all event
 * kinds. Each remove_ method detaches the first helper whose field for that event equals the
 * handler. When it removes the last helper of any kind, it releases the connection point and drops
 * the list, and Init later reacquires both on demand. Every add and remove locks the provider
 * instance, so list changes and Init never interleave between them.
 */
using System;
using System.Runtime.InteropServices;
namespace VisOcx {
    internal sealed partial class EVisOcx_EventProvider : EVisOcx_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor and never cleared. Init asks it for the connection point
        /// each time the point is acquired or reacquired, so it must stay usable after a full
        /// release.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One list for helpers of every event kind, kept in subscription order. It is null before
        /// the first add and after the last helper is removed. Remove methods read null as zero
        /// entries, and add methods rely on Init to recreate the list.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null doubles as the "not initialized" flag. Every add method tests it before calling
        /// Init, and a remove method that takes out the last helper sets it back to null after
        /// releasing the COM reference.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Finds the connection point for one outgoing interface of the container and starts an
        /// empty helper list. Only add methods call it, under the provider lock, and only while
        /// m_ConnectionPoint is null. If FindConnectionPoint throws, neither field has been
        /// assigned yet, so the next add simply tries again.
        /// </summary>
        private void Init() {
            UCOMIConnectionPoint connectionPoint;
            // The Guid(byte[]) constructor requires exactly sixteen bytes. This identifier picks
            // which connection point the container returns.
            System.Guid eventsGuid = new System.Guid(new byte[] { 34, 97, 8, 189, 96, 241, 106, 67, 190, 123, 107, 29, 88, 209, 71, 3 });
            // The interop signature takes the identifier by ref. The found point comes back
            // through the out local and is stored in the field only after the call returns without
            // error.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // The list is created here rather than in the constructor, which ties its lifetime to
            // the connection point's. Both are set here, and the remove methods clear both
            // together.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Subscribes a KeyUp handler by giving it its own COM sink. Every call makes one more
        /// helper and one more Advise, even when the same handler is already present. So two adds
        /// of one handler leave two helpers, and it takes two removes to detach both.
        /// </summary>
        public void add_KeyUp(EVisOcx_KeyUpEventHandler value) {
            // The lock covers Init as well as the list change. Two threads adding the first
            // handlers at the same time therefore cannot both run Init and overwrite each other's
            // list.
            lock (this) {
                // Null means no subscription is live, either on first use or after a remove
                // released the point. Init then reacquires the point and creates a fresh list.
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                // One helper per subscription, rather than one shared sink, so each subscription
                // carries its own cookie and can be unadvised alone.
                sinkHelper = new EVisOcx_SinkHelper();
                // Advise runs before the helper is stored anywhere. If Advise throws, the helper
                // never reaches the list, so no list entry lacks a cookie from a successful
                // Advise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is the only thing Unadvise later needs to detach exactly this sink
                // and no other.
                sinkHelper.m_dwCookie = cookie;
                // Only the KeyUp delegate field is assigned here, and the KeyUp remover tests only
                // that field.
                sinkHelper.m_KeyUpDelegate = value;
                // The list holds the helper for later removal, and its order is the order in which
                // every remove method scans.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Unsubscribes one KeyUp handler. It scans all helpers in add order, detaches the first
        /// whose KeyUp delegate equals value, and stops. A handler that was never added, or a null
        /// value, matches nothing, and the call changes no state.
        /// </summary>
        public void remove_KeyUp(EVisOcx_KeyUpEventHandler value) {
            lock (this) {
                // The count is read once, before any removal. A null list, meaning nothing is
                // subscribed yet or everything was already removed, gives 0, and the loop does not
                // run.
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    // The ArrayList is untyped, so each entry is cast back. Only add methods put
                    // entries in, and each entry is a sink helper.
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Delegate equality compares target and method, so a different delegate
                    // instance built from the same method on the same object still matches. The
                    // null test drops helpers whose KeyUp field is unset before Equals is reached.
                    if (sinkHelper.m_KeyUpDelegate != null && sinkHelper.m_KeyUpDelegate.Equals(value)) {
                        // Index i is still valid here because the list has not changed since this
                        // entry was read. The helper leaves the list before its sink is detached.
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // Detaches only this helper's sink, using its own cookie. Other
                        // subscriptions on the same connection point stay registered.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // count is the size before RemoveAt, so 1 means the list is now empty.
                        // Example: one KeyUp handler is subscribed, count = 1, it matches at i =
                        // 0, and the list drops to 0 entries, so the point is released.
                        if (count <= 1) {
                            // Releases the runtime callable wrapper's reference to the connection
                            // point once no sink remains registered through this provider.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Nulling both fields returns the provider to its state before the
                            // first add, so the next add method calls Init again.
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Stopping here is required, not just faster. After RemoveAt the list is
                        // one shorter than count, or is null, so continuing would read past its
                        // end. It also means one call removes exactly one subscription.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a KeyPress subscription in the same way, filling the KeyPress field. Example: after
        /// one KeyUp add and then this add, the shared list holds 2 helpers with 2 separate cookies
        /// on one connection point.
        /// </summary>
        public void add_KeyPress(EVisOcx_KeyPressEventHandler value) {
            lock (this) {
                // Skipped when a subscription of any kind already initialized the point, because
                // all event kinds share a single point and list.
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_KeyPressDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Worked trace with list = [KeyUp A, KeyPress B]: removing B reads count = 2. At i = 0 the
        /// KeyPress test fails because that field was never set, and at i = 1 the entry matches. B
        /// is removed and unadvised, and since 2 &gt; 1 the point stays for A.
        /// </summary>
        public void remove_KeyPress(EVisOcx_KeyPressEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_KeyPressDelegate != null && sinkHelper.m_KeyPressDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // A helper left over for any event kind keeps the connection point alive
                        // here; only an empty list triggers the release.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a KeyDown subscription. Each call costs one Advise round trip and one list entry,
        /// and nothing checks whether the same handler is already registered.
        /// </summary>
        public void add_KeyDown(EVisOcx_KeyDownEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                // Advise hands the helper to the connection point as a sink. The out cookie
                // identifies this one registration.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_KeyDownDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one KeyDown subscription. If the same handler was added twice, this call
        /// detaches the earlier helper and leaves the later one, and a second call removes that one
        /// too.
        /// </summary>
        public void remove_KeyDown(EVisOcx_KeyDownEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_KeyDownDelegate != null && sinkHelper.m_KeyDownDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // The cookie stored by the matching add is used here, so the sink that
                        // goes away is the one created for this exact subscription.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MouseUp subscription. The lock is taken on the provider itself, the same object
        /// every other add and remove method locks, so all of them run one at a time.
        /// </summary>
        public void add_MouseUp(EVisOcx_MouseUpEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                // Any exception from Advise propagates to the caller while the lock is released by
                // the lock statement, leaving the list as it was.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_MouseUpDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MouseUp subscription. Example with list = [MouseUp A, MouseUp A]: the first
        /// call matches index 0, and count 2 keeps the point. The second call sees count 1, matches
        /// index 0 again, and releases the point.
        /// </summary>
        public void remove_MouseUp(EVisOcx_MouseUpEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_MouseUpDelegate != null && sinkHelper.m_MouseUpDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release happens only on the removal that empties the list, not whenever
                        // a MouseUp handler goes away.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MouseMove subscription. When m_ConnectionPoint is already set, Init is skipped
        /// and only Advise and the list add run.
        /// </summary>
        public void add_MouseMove(EVisOcx_MouseMoveEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the MouseMove handler on the helper, whose cookie was already recorded
                // above.
                sinkHelper.m_MouseMoveDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MouseMove subscription. Calling it before any add does nothing: the list is
        /// null, count is 0, and neither Unadvise nor the release is reached.
        /// </summary>
        public void remove_MouseMove(EVisOcx_MouseMoveEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    // A MouseMove handler added twice under different delegate instances still
                    // matches here, because equality looks at target and method rather than
                    // instance identity.
                    if (sinkHelper.m_MouseMoveDelegate != null && sinkHelper.m_MouseMoveDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MouseDown subscription. The helper is stored in the shared list together with
        /// helpers of every other event kind.
        /// </summary>
        public void add_MouseDown(EVisOcx_MouseDownEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The MouseDown field is the only one written, so only the MouseDown remover can
                // find this helper later.
                sinkHelper.m_MouseDownDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MouseDown subscription and leaves any other MouseDown handlers in place,
        /// since the scan stops at the first match.
        /// </summary>
        public void remove_MouseDown(EVisOcx_MouseDownEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_MouseDownDelegate != null && sinkHelper.m_MouseDownDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Example: list = [MouseDown A, ViewChanged B]. Removing A reads count =
                        // 2, so the point stays open for B.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds an OnKeystrokeMessageForAddon subscription. The lazy Init check means this can be
        /// the very first call to touch the COM container.
        /// </summary>
        public void add_OnKeystrokeMessageForAddon(EVisOcx_OnKeystrokeMessageForAddonEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                // Advise is the first COM call on the point after Init, so a point that cannot
                // accept this sink fails here, before the list changes.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnKeystrokeMessageForAddonDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one OnKeystrokeMessageForAddon subscription. Helpers for other events pass
        /// through the scan untouched, because only this event's field is tested.
        /// </summary>
        public void remove_OnKeystrokeMessageForAddon(EVisOcx_OnKeystrokeMessageForAddonEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_OnKeystrokeMessageForAddonDelegate != null && sinkHelper.m_OnKeystrokeMessageForAddonDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Comparing the pre-removal count to 1 avoids reading the list again after
                        // RemoveAt.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a WindowCloseCanceled subscription as a separate helper with its own cookie,
        /// independent of any other WindowCloseCanceled handlers.
        /// </summary>
        public void add_WindowCloseCanceled(EVisOcx_WindowCloseCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Set after the cookie, so each list entry carries both a cookie and this handler
                // by the time it is added.
                sinkHelper.m_WindowCloseCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one WindowCloseCanceled subscription. A value that equals no stored delegate
        /// leaves the list, the cookies and the connection point exactly as they were.
        /// </summary>
        public void remove_WindowCloseCanceled(EVisOcx_WindowCloseCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_WindowCloseCanceledDelegate != null && sinkHelper.m_WindowCloseCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release is tied to the total list size, not to how many
                        // WindowCloseCanceled handlers remain.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelWindowClose subscription. A second add of the same handler creates a
        /// second helper rather than being ignored.
        /// </summary>
        public void add_QueryCancelWindowClose(EVisOcx_QueryCancelWindowCloseEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the QueryCancelWindowClose field, which its remover compares against the
                // handler passed to it.
                sinkHelper.m_QueryCancelWindowCloseDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelWindowClose subscription, the earliest added one that matches,
        /// because the scan runs from index 0 upward.
        /// </summary>
        public void remove_QueryCancelWindowClose(EVisOcx_QueryCancelWindowCloseEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    // A null value never matches: the stored field must be non-null to reach
                    // Equals, and a delegate never equals null.
                    if (sinkHelper.m_QueryCancelWindowCloseDelegate != null && sinkHelper.m_QueryCancelWindowCloseDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a ViewChanged subscription. The lock is held across the Advise COM call, so other
        /// add and remove calls on this provider wait until it returns.
        /// </summary>
        public void add_ViewChanged(EVisOcx_ViewChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the ViewChanged handler on its own helper; no other event's field is
                // assigned here.
                sinkHelper.m_ViewChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one ViewChanged subscription. Example with list = [ViewChanged A]: count = 1 and
        /// i = 0 matches, so the helper goes, the point is released, and both fields return to
        /// null.
        /// </summary>
        public void remove_ViewChanged(EVisOcx_ViewChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_ViewChangedDelegate != null && sinkHelper.m_ViewChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Taken exactly when this removal empties the list, whatever event kinds
                        // were subscribed earlier.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a WindowChanged subscription. If a remove earlier released the point, this call
        /// runs Init again and starts a fresh list.
        /// </summary>
        public void add_WindowChanged(EVisOcx_WindowChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the WindowChanged delegate, the field its remover tests first for null
                // and then for equality.
                sinkHelper.m_WindowChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one WindowChanged subscription. The loop bound stays at the original count only
        /// up to the break, which follows right after the single removal.
        /// </summary>
        public void remove_WindowChanged(EVisOcx_WindowChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_WindowChangedDelegate != null && sinkHelper.m_WindowChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // Unadvise receives the cookie recorded by the add that created this
                        // helper.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a WindowTurnedToPage subscription through a new sink helper, advised and listed
        /// under the provider lock.
        /// </summary>
        public void add_WindowTurnedToPage(EVisOcx_WindowTurnedToPageEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only WindowTurnedToPage is stored here, so this helper stays invisible to every
                // other remover's equality test.
                sinkHelper.m_WindowTurnedToPageDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one WindowTurnedToPage subscription. Example with list = [KeyUp A,
        /// WindowTurnedToPage B, WindowTurnedToPage B]: count = 3, i = 1 matches, and the helper at
        /// index 2 remains with its sink still advised.
        /// </summary>
        public void remove_WindowTurnedToPage(EVisOcx_WindowTurnedToPageEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_WindowTurnedToPageDelegate != null && sinkHelper.m_WindowTurnedToPageDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // With count 3 in that example, the point stays open.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeWindowPageTurn subscription. The list grows by exactly one entry per
        /// successful call.
        /// </summary>
        public void add_BeforeWindowPageTurn(EVisOcx_BeforeWindowPageTurnEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the BeforeWindowPageTurn field; the cookie on the same helper was set just
                // before.
                sinkHelper.m_BeforeWindowPageTurnDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeWindowPageTurn subscription. Entries of other event kinds are read and
        /// cast but not changed.
        /// </summary>
        public void remove_BeforeWindowPageTurn(EVisOcx_BeforeWindowPageTurnEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeWindowPageTurnDelegate != null && sinkHelper.m_BeforeWindowPageTurnDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release check: a pre-removal size of 1 means this was the only live
                        // helper.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeWindowSelDelete subscription. Init runs only if no connection point is held
        /// at the moment.
        /// </summary>
        public void add_BeforeWindowSelDelete(EVisOcx_BeforeWindowSelDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the BeforeWindowSelDelete handler; the remover for this event looks at
                // nothing else on the helper.
                sinkHelper.m_BeforeWindowSelDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeWindowSelDelete subscription. After a full release by any remover, the
        /// list is null and this call returns without scanning.
        /// </summary>
        public void remove_BeforeWindowSelDelete(EVisOcx_BeforeWindowSelDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeWindowSelDeleteDelegate != null && sinkHelper.m_BeforeWindowSelDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The pre-removal count is compared, so count 1 here means the list became
                        // empty with this RemoveAt.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a WindowActivated subscription. Because each subscription gets its own sink, n
        /// WindowActivated handlers mean n separate registrations on the point.
        /// </summary>
        public void add_WindowActivated(EVisOcx_WindowActivatedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the WindowActivated handler on the newly advised helper.
                sinkHelper.m_WindowActivatedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one WindowActivated subscription. Example with two different handlers A and B:
        /// removing B reaches index 1 only after A fails the equality test at index 0.
        /// </summary>
        public void remove_WindowActivated(EVisOcx_WindowActivatedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_WindowActivatedDelegate != null && sinkHelper.m_WindowActivatedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Only reached on the removal that empties the list; with A still present,
                        // the point is kept.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeWindowClosed subscription, advising a new helper and storing it with its
        /// cookie.
        /// </summary>
        public void add_BeforeWindowClosed(EVisOcx_BeforeWindowClosedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the BeforeWindowClosed field; delegate equality on this field decides which
                // helper the matching remove detaches.
                sinkHelper.m_BeforeWindowClosedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeWindowClosed subscription; no more than one helper leaves per call.
        /// </summary>
        public void remove_BeforeWindowClosed(EVisOcx_BeforeWindowClosedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeWindowClosedDelegate != null && sinkHelper.m_BeforeWindowClosedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // When this was the last entry, both the point and the list are dropped
                        // together, keeping them null or non-null in step.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a SelectionChanged subscription. Repeated adds accumulate one helper each; the list
        /// has no de-duplication.
        /// </summary>
        public void add_SelectionChanged(EVisOcx_SelectionChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the SelectionChanged delegate onto this helper.
                sinkHelper.m_SelectionChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one SelectionChanged subscription. The cast and the null test run for every
        /// entry until the first match, so cost grows with the total number of subscriptions of all
        /// kinds.
        /// </summary>
        public void remove_SelectionChanged(EVisOcx_SelectionChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_SelectionChangedDelegate != null && sinkHelper.m_SelectionChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release path for the final helper; the provider is then back to its
                        // pre-Init state.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a ConvertToGroupCanceled subscription. Like every adder, it takes the provider lock
        /// before checking whether Init is needed.
        /// </summary>
        public void add_ConvertToGroupCanceled(EVisOcx_ConvertToGroupCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the ConvertToGroupCanceled handler; the remover uses Equals on this same
                // field.
                sinkHelper.m_ConvertToGroupCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one ConvertToGroupCanceled subscription. A handler that was never added produces
        /// a full scan with no match and no change.
        /// </summary>
        public void remove_ConvertToGroupCanceled(EVisOcx_ConvertToGroupCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_ConvertToGroupCanceledDelegate != null && sinkHelper.m_ConvertToGroupCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The connection point is released only when no helper of any event kind
                        // is left after this removal.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelConvertToGroup subscription by advising a new helper and listing it
        /// after all earlier helpers.
        /// </summary>
        public void add_QueryCancelConvertToGroup(EVisOcx_QueryCancelConvertToGroupEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the QueryCancelConvertToGroup delegate; no other delegate field is
                // touched.
                sinkHelper.m_QueryCancelConvertToGroupDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelConvertToGroup subscription, the first matching one in the order
        /// the adds happened.
        /// </summary>
        public void remove_QueryCancelConvertToGroup(EVisOcx_QueryCancelConvertToGroupEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelConvertToGroupDelegate != null && sinkHelper.m_QueryCancelConvertToGroupDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Example: count = 1 here means this helper was the last one, so the
                        // connection point goes.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds an UngroupCanceled subscription. If a previous remove released the point, this call
        /// reacquires it from the stored container.
        /// </summary>
        public void add_UngroupCanceled(EVisOcx_UngroupCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the UngroupCanceled handler alongside the cookie just obtained.
                sinkHelper.m_UngroupCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one UngroupCanceled subscription. Equal delegates match, even if they are
        /// distinct objects from the one passed to the add.
        /// </summary>
        public void remove_UngroupCanceled(EVisOcx_UngroupCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_UngroupCanceledDelegate != null && sinkHelper.m_UngroupCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release follows only the removal that leaves the shared list empty.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelUngroup subscription. Each call performs one Advise, so its cost does
        /// not depend on how many helpers exist.
        /// </summary>
        public void add_QueryCancelUngroup(EVisOcx_QueryCancelUngroupEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the QueryCancelUngroup field on the helper just registered.
                sinkHelper.m_QueryCancelUngroupDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelUngroup subscription. Entries whose QueryCancelUngroup field is
        /// null are skipped without calling Equals.
        /// </summary>
        public void remove_QueryCancelUngroup(EVisOcx_QueryCancelUngroupEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelUngroupDelegate != null && sinkHelper.m_QueryCancelUngroupDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Pre-removal count 1: the list is empty now, so the COM reference is
                        // released and the fields are reset.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a SelectionDeleteCanceled subscription under the provider lock, initializing the
        /// shared point first if needed.
        /// </summary>
        public void add_SelectionDeleteCanceled(EVisOcx_SelectionDeleteCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the SelectionDeleteCanceled handler for this subscription only.
                sinkHelper.m_SelectionDeleteCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one SelectionDeleteCanceled subscription. Example with list =
        /// [SelectionDeleteCanceled A, StyleAdded B]: count = 2, i = 0 matches and A is unadvised,
        /// and B keeps the point alive.
        /// </summary>
        public void remove_SelectionDeleteCanceled(EVisOcx_SelectionDeleteCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_SelectionDeleteCanceledDelegate != null && sinkHelper.m_SelectionDeleteCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Not taken in that example, since count 2 exceeds 1.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelSelectionDelete subscription. The helper enters the list only after
        /// Advise has returned a cookie.
        /// </summary>
        public void add_QueryCancelSelectionDelete(EVisOcx_QueryCancelSelectionDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the QueryCancelSelectionDelete delegate field.
                sinkHelper.m_QueryCancelSelectionDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelSelectionDelete subscription; with no subscriptions at all, the
        /// null list gives count 0 and nothing runs.
        /// </summary>
        public void remove_QueryCancelSelectionDelete(EVisOcx_QueryCancelSelectionDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelSelectionDeleteDelegate != null && sinkHelper.m_QueryCancelSelectionDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release and reset happen here only when this removal emptied the list.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a ShapeExitedTextEdit subscription, creating and advising a helper dedicated to it.
        /// </summary>
        public void add_ShapeExitedTextEdit(EVisOcx_ShapeExitedTextEditEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the ShapeExitedTextEdit handler, which its remover compares by delegate
                // equality.
                sinkHelper.m_ShapeExitedTextEditDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one ShapeExitedTextEdit subscription. Only the first equal helper is detached,
        /// and any later duplicates stay.
        /// </summary>
        public void remove_ShapeExitedTextEdit(EVisOcx_ShapeExitedTextEditEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_ShapeExitedTextEditDelegate != null && sinkHelper.m_ShapeExitedTextEditDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Pre-removal size 1 means the shared point now has no sinks from this
                        // provider, so it is released.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeShapeTextEdit subscription. Its cookie is distinct from those of other
        /// helpers on the same point.
        /// </summary>
        public void add_BeforeShapeTextEdit(EVisOcx_BeforeShapeTextEditEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the BeforeShapeTextEdit field on this helper.
                sinkHelper.m_BeforeShapeTextEditDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeShapeTextEdit subscription. The scan visits helpers of every kind,
        /// because they all share this one list.
        /// </summary>
        public void remove_BeforeShapeTextEdit(EVisOcx_BeforeShapeTextEditEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeShapeTextEditDelegate != null && sinkHelper.m_BeforeShapeTextEditDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Full release when the list has just become empty; otherwise the point is
                        // kept for the remaining helpers.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a ShapeParentChanged subscription, lazily initializing the point and list on first
        /// use.
        /// </summary>
        public void add_ShapeParentChanged(EVisOcx_ShapeParentChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the ShapeParentChanged handler for later matching.
                sinkHelper.m_ShapeParentChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one ShapeParentChanged subscription. Example: with list = [ShapeParentChanged A]
        /// and a call with a handler that differs from A, count = 1 but nothing matches, so the
        /// point is not released.
        /// </summary>
        public void remove_ShapeParentChanged(EVisOcx_ShapeParentChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_ShapeParentChangedDelegate != null && sinkHelper.m_ShapeParentChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Reached only after a match; a failed match never releases anything, even
                        // when count is 1.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a PageDeleteCanceled subscription as a new advised helper at the end of the list.
        /// </summary>
        public void add_PageDeleteCanceled(EVisOcx_PageDeleteCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the PageDeleteCanceled delegate on that helper.
                sinkHelper.m_PageDeleteCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one PageDeleteCanceled subscription, unadvising it with the cookie recorded at
        /// add time.
        /// </summary>
        public void remove_PageDeleteCanceled(EVisOcx_PageDeleteCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_PageDeleteCanceledDelegate != null && sinkHelper.m_PageDeleteCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Only the removal that empties the list releases the point and nulls both
                        // fields.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelPageDelete subscription. The Init check runs inside the lock, so it
        /// sees the result of any concurrent remove that released the point.
        /// </summary>
        public void add_QueryCancelPageDelete(EVisOcx_QueryCancelPageDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the QueryCancelPageDelete field.
                sinkHelper.m_QueryCancelPageDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelPageDelete subscription; null or unknown handlers leave
        /// everything unchanged.
        /// </summary>
        public void remove_QueryCancelPageDelete(EVisOcx_QueryCancelPageDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelPageDeleteDelegate != null && sinkHelper.m_QueryCancelPageDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The pre-removal count of 1 marks this as the last helper, so the point
                        // is released and the state reset.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MasterDeleteCanceled subscription; every call adds a sink, whether or not the
        /// same handler is already present.
        /// </summary>
        public void add_MasterDeleteCanceled(EVisOcx_MasterDeleteCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the MasterDeleteCanceled handler onto the helper.
                sinkHelper.m_MasterDeleteCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MasterDeleteCanceled subscription. Example with list = [MasterDeleteCanceled
        /// A, MasterDeleteCanceled A, PageAdded B]: one call removes index 0, and count 3 keeps the
        /// point open.
        /// </summary>
        public void remove_MasterDeleteCanceled(EVisOcx_MasterDeleteCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_MasterDeleteCanceledDelegate != null && sinkHelper.m_MasterDeleteCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Skipped in that example; the second A and B are still registered.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelMasterDelete subscription, with Advise preceding any change to the
        /// list.
        /// </summary>
        public void add_QueryCancelMasterDelete(EVisOcx_QueryCancelMasterDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the QueryCancelMasterDelete delegate only.
                sinkHelper.m_QueryCancelMasterDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelMasterDelete subscription, stopping at the first equal delegate.
        /// </summary>
        public void remove_QueryCancelMasterDelete(EVisOcx_QueryCancelMasterDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelMasterDeleteDelegate != null && sinkHelper.m_QueryCancelMasterDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release and reset happen only when this removal emptied the shared list.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a StyleDeleteCanceled subscription; after a full release, Init supplies a new point
        /// and list first.
        /// </summary>
        public void add_StyleDeleteCanceled(EVisOcx_StyleDeleteCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the StyleDeleteCanceled field of this helper.
                sinkHelper.m_StyleDeleteCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one StyleDeleteCanceled subscription; other kinds' entries are left in place and
        /// stay advised.
        /// </summary>
        public void remove_StyleDeleteCanceled(EVisOcx_StyleDeleteCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_StyleDeleteCanceledDelegate != null && sinkHelper.m_StyleDeleteCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Compares the size before RemoveAt, so 1 here means no helpers remain.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelStyleDelete subscription through its own sink and cookie.
        /// </summary>
        public void add_QueryCancelStyleDelete(EVisOcx_QueryCancelStyleDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the QueryCancelStyleDelete handler.
                sinkHelper.m_QueryCancelStyleDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelStyleDelete subscription. If the list became null through an
        /// earlier full release, count reads 0 and the call does nothing.
        /// </summary>
        public void remove_QueryCancelStyleDelete(EVisOcx_QueryCancelStyleDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelStyleDeleteDelegate != null && sinkHelper.m_QueryCancelStyleDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Last-helper case: the COM reference is released and both fields are set
                        // back to null.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentCloseCanceled subscription, advising a fresh helper under the lock.
        /// </summary>
        public void add_DocumentCloseCanceled(EVisOcx_DocumentCloseCanceledEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the DocumentCloseCanceled delegate for this subscription.
                sinkHelper.m_DocumentCloseCanceledDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentCloseCanceled subscription. Example with list =
        /// [DocumentCloseCanceled A]: the single match empties the list and triggers the release.
        /// </summary>
        public void remove_DocumentCloseCanceled(EVisOcx_DocumentCloseCanceledEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentCloseCanceledDelegate != null && sinkHelper.m_DocumentCloseCanceledDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // True in that example, because count was 1 before RemoveAt.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a QueryCancelDocumentClose subscription; the list entry carries the cookie needed
        /// to undo it.
        /// </summary>
        public void add_QueryCancelDocumentClose(EVisOcx_QueryCancelDocumentCloseEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the QueryCancelDocumentClose handler on the helper.
                sinkHelper.m_QueryCancelDocumentCloseDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one QueryCancelDocumentClose subscription, matching by delegate equality on that
        /// field alone.
        /// </summary>
        public void remove_QueryCancelDocumentClose(EVisOcx_QueryCancelDocumentCloseEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_QueryCancelDocumentCloseDelegate != null && sinkHelper.m_QueryCancelDocumentCloseDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The point is released only if no helper of any kind remains after this
                        // removal.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeDocumentSaveAs subscription. A failed Advise throws before the list
        /// changes, so repeating the add starts from the same state.
        /// </summary>
        public void add_BeforeDocumentSaveAs(EVisOcx_BeforeDocumentSaveAsEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the BeforeDocumentSaveAs field.
                sinkHelper.m_BeforeDocumentSaveAsDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeDocumentSaveAs subscription, at most one per call.
        /// </summary>
        public void remove_BeforeDocumentSaveAs(EVisOcx_BeforeDocumentSaveAsEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeDocumentSaveAsDelegate != null && sinkHelper.m_BeforeDocumentSaveAsDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release branch for the helper that was the last one in the list.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeDocumentSave subscription as an independent sink registration.
        /// </summary>
        public void add_BeforeDocumentSave(EVisOcx_BeforeDocumentSaveEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the BeforeDocumentSave handler with its cookie on the same helper.
                sinkHelper.m_BeforeDocumentSaveDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeDocumentSave subscription. Example with list = [BeforeDocumentSaveAs
        /// A, BeforeDocumentSave B]: A's BeforeDocumentSave field is tested and fails at i = 0, and
        /// B matches at i = 1.
        /// </summary>
        public void remove_BeforeDocumentSave(EVisOcx_BeforeDocumentSaveEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeDocumentSaveDelegate != null && sinkHelper.m_BeforeDocumentSaveDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // With count 2 in that example the release is skipped, and A stays
                        // advised.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DesignModeEntered subscription; Init runs only when no point is currently held.
        /// </summary>
        public void add_DesignModeEntered(EVisOcx_DesignModeEnteredEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the DesignModeEntered delegate.
                sinkHelper.m_DesignModeEnteredDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DesignModeEntered subscription, detaching its sink by cookie.
        /// </summary>
        public void remove_DesignModeEntered(EVisOcx_DesignModeEnteredEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DesignModeEnteredDelegate != null && sinkHelper.m_DesignModeEnteredDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Only an emptied list leads to releasing the connection point.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a RunModeEntered subscription, one helper and one Advise per call.
        /// </summary>
        public void add_RunModeEntered(EVisOcx_RunModeEnteredEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the RunModeEntered handler for this helper.
                sinkHelper.m_RunModeEnteredDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one RunModeEntered subscription. Handlers added later than the matched one keep
        /// their place and registration.
        /// </summary>
        public void remove_RunModeEntered(EVisOcx_RunModeEnteredEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_RunModeEnteredDelegate != null && sinkHelper.m_RunModeEnteredDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Pre-removal count of 1: nothing remains, so the point is released and
                        // both fields are reset.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeSelectionDelete subscription under the provider lock.
        /// </summary>
        public void add_BeforeSelectionDelete(EVisOcx_BeforeSelectionDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the BeforeSelectionDelete field.
                sinkHelper.m_BeforeSelectionDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeSelectionDelete subscription, leaving every other helper untouched.
        /// </summary>
        public void remove_BeforeSelectionDelete(EVisOcx_BeforeSelectionDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeSelectionDeleteDelegate != null && sinkHelper.m_BeforeSelectionDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The point is released only when this helper was the sole entry.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a ShapeAdded subscription. Example: three ShapeAdded adds of one handler create
        /// three helpers and three cookies, and three removes are needed to detach them all.
        /// </summary>
        public void add_ShapeAdded(EVisOcx_ShapeAddedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the ShapeAdded delegate.
                sinkHelper.m_ShapeAddedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one ShapeAdded subscription. In the three-add example, each call takes out the
        /// entry currently at the front, and only the third call sees count 1 and releases the
        /// point.
        /// </summary>
        public void remove_ShapeAdded(EVisOcx_ShapeAddedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_ShapeAddedDelegate != null && sinkHelper.m_ShapeAddedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Reached for the final ShapeAdded helper in that example, provided
                        // nothing else is subscribed.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforePageDelete subscription, reinitializing first if the point was released.
        /// </summary>
        public void add_BeforePageDelete(EVisOcx_BeforePageDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the BeforePageDelete handler on this helper.
                sinkHelper.m_BeforePageDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforePageDelete subscription; an unmatched value leaves the list and the
        /// point unchanged.
        /// </summary>
        public void remove_BeforePageDelete(EVisOcx_BeforePageDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforePageDeleteDelegate != null && sinkHelper.m_BeforePageDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The release happens only on the removal that leaves the list empty.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a PageChanged subscription with its own advised sink.
        /// </summary>
        public void add_PageChanged(EVisOcx_PageChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the PageChanged field of the helper.
                sinkHelper.m_PageChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one PageChanged subscription. Since count is captured first, the loop never sees
        /// the list's size change before the break.
        /// </summary>
        public void remove_PageChanged(EVisOcx_PageChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_PageChangedDelegate != null && sinkHelper.m_PageChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // A pre-removal count of 1 means the list is empty, so the point is
                        // released.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a PageAdded subscription, appending its helper after all existing ones.
        /// </summary>
        public void add_PageAdded(EVisOcx_PageAddedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the PageAdded handler.
                sinkHelper.m_PageAddedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one PageAdded subscription by scanning from the oldest helper toward the newest.
        /// </summary>
        public void remove_PageAdded(EVisOcx_PageAddedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_PageAddedDelegate != null && sinkHelper.m_PageAddedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release is reached only when no helper of any kind is left.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeMasterDelete subscription; the cookie from Advise is kept on the helper for
        /// removal.
        /// </summary>
        public void add_BeforeMasterDelete(EVisOcx_BeforeMasterDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the BeforeMasterDelete delegate.
                sinkHelper.m_BeforeMasterDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeMasterDelete subscription. Example with list = [BeforeMasterDelete A,
        /// MasterAdded B, BeforeMasterDelete C]: removing C skips index 1 through the null test and
        /// matches at index 2.
        /// </summary>
        public void remove_BeforeMasterDelete(EVisOcx_BeforeMasterDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeMasterDeleteDelegate != null && sinkHelper.m_BeforeMasterDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // count 3 in that example, so the point stays for A and B.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MasterChanged subscription as one new helper and one new Advise.
        /// </summary>
        public void add_MasterChanged(EVisOcx_MasterChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the MasterChanged handler on this helper.
                sinkHelper.m_MasterChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MasterChanged subscription; delegates equal by target and method count as a
        /// match.
        /// </summary>
        public void remove_MasterChanged(EVisOcx_MasterChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_MasterChangedDelegate != null && sinkHelper.m_MasterChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Last-helper release, after which the next add of any kind runs Init
                        // again.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a MasterAdded subscription, initializing the shared point if none is held.
        /// </summary>
        public void add_MasterAdded(EVisOcx_MasterAddedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the MasterAdded field.
                sinkHelper.m_MasterAddedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one MasterAdded subscription, stopping after the first match.
        /// </summary>
        public void remove_MasterAdded(EVisOcx_MasterAddedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_MasterAddedDelegate != null && sinkHelper.m_MasterAddedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Taken only when the pre-removal count shows this was the single
                        // remaining helper.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeStyleDelete subscription with a helper of its own.
        /// </summary>
        public void add_BeforeStyleDelete(EVisOcx_BeforeStyleDeleteEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the BeforeStyleDelete handler.
                sinkHelper.m_BeforeStyleDeleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeStyleDelete subscription; other handlers for the same event remain
        /// advised.
        /// </summary>
        public void remove_BeforeStyleDelete(EVisOcx_BeforeStyleDeleteEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeStyleDeleteDelegate != null && sinkHelper.m_BeforeStyleDeleteDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // An emptied list ends the connection: the point is released and both
                        // fields go back to null.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a StyleChanged subscription; each call appends exactly one helper after a
        /// successful Advise.
        /// </summary>
        public void add_StyleChanged(EVisOcx_StyleChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the StyleChanged delegate.
                sinkHelper.m_StyleChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one StyleChanged subscription. Example: after remove_StyleChanged empties the
        /// list, a later add_StyleChanged finds m_ConnectionPoint null and calls Init for a new
        /// point.
        /// </summary>
        public void remove_StyleChanged(EVisOcx_StyleChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_StyleChangedDelegate != null && sinkHelper.m_StyleChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The condition that makes that later Init necessary.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a StyleAdded subscription by advising a new helper and listing it.
        /// </summary>
        public void add_StyleAdded(EVisOcx_StyleAddedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the StyleAdded handler.
                sinkHelper.m_StyleAddedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one StyleAdded subscription; a null list or an unmatched value leaves the state
        /// unchanged.
        /// </summary>
        public void remove_StyleAdded(EVisOcx_StyleAddedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_StyleAddedDelegate != null && sinkHelper.m_StyleAddedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Release branch for the final helper in the list.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a BeforeDocumentClose subscription under the provider lock, with lazy
        /// initialization.
        /// </summary>
        public void add_BeforeDocumentClose(EVisOcx_BeforeDocumentCloseEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the BeforeDocumentClose field.
                sinkHelper.m_BeforeDocumentCloseDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one BeforeDocumentClose subscription, unadvising just the matched sink.
        /// </summary>
        public void remove_BeforeDocumentClose(EVisOcx_BeforeDocumentCloseEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_BeforeDocumentCloseDelegate != null && sinkHelper.m_BeforeDocumentCloseDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The point is released only if this removal left the list empty.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentChanged subscription as a separately advised helper.
        /// </summary>
        public void add_DocumentChanged(EVisOcx_DocumentChangedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the DocumentChanged delegate.
                sinkHelper.m_DocumentChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentChanged subscription; duplicates added earlier are removed first.
        /// </summary>
        public void remove_DocumentChanged(EVisOcx_DocumentChangedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentChangedDelegate != null && sinkHelper.m_DocumentChangedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Pre-removal count 1 signals the last helper, so the point is released.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentSavedAs subscription, one sink per call.
        /// </summary>
        public void add_DocumentSavedAs(EVisOcx_DocumentSavedAsEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the DocumentSavedAs field.
                sinkHelper.m_DocumentSavedAsDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentSavedAs subscription. Example with list = [DocumentSaved A,
        /// DocumentSavedAs B]: B matches at i = 1, and count 2 keeps the point for A.
        /// </summary>
        public void remove_DocumentSavedAs(EVisOcx_DocumentSavedAsEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentSavedAsDelegate != null && sinkHelper.m_DocumentSavedAsDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Not taken in that example.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentSaved subscription; this and the DocumentSavedAs adder fill different
        /// fields on different helpers.
        /// </summary>
        public void add_DocumentSaved(EVisOcx_DocumentSavedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Records the DocumentSaved handler.
                sinkHelper.m_DocumentSavedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentSaved subscription, testing only the DocumentSaved field of each
        /// helper.
        /// </summary>
        public void remove_DocumentSaved(EVisOcx_DocumentSavedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentSavedDelegate != null && sinkHelper.m_DocumentSavedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The release happens when the list has just become empty.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentCreated subscription, initializing on demand and advising a new helper.
        /// </summary>
        public void add_DocumentCreated(EVisOcx_DocumentCreatedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Writes the DocumentCreated delegate.
                sinkHelper.m_DocumentCreatedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentCreated subscription; at most one helper leaves per call.
        /// </summary>
        public void remove_DocumentCreated(EVisOcx_DocumentCreatedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentCreatedDelegate != null && sinkHelper.m_DocumentCreatedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The last remaining helper triggers the release and resets both fields.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a DocumentOpened subscription, the last of the add methods, following the same
        /// Init, Advise, record and list sequence.
        /// </summary>
        public void add_DocumentOpened(EVisOcx_DocumentOpenedEventHandler value) {
            lock (this) {
                if (this.m_ConnectionPoint == null)
                    Init();
                EVisOcx_SinkHelper sinkHelper;
                int cookie;
                cookie = 0;
                sinkHelper = new EVisOcx_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the DocumentOpened handler.
                sinkHelper.m_DocumentOpenedDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        /// <summary>
        /// Removes one DocumentOpened subscription. Example with list = [DocumentOpened A] and a
        /// call with A: count = 1, the match at i = 0 empties the list, and the point is released.
        /// </summary>
        public void remove_DocumentOpened(EVisOcx_DocumentOpenedEventHandler value) {
            lock (this) {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++) {
                    EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                    if (sinkHelper.m_DocumentOpenedDelegate != null && sinkHelper.m_DocumentOpenedDelegate.Equals(value)) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // True in that example, returning the provider to its uninitialized state.
                        if (count <= 1) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Only stores the container; no COM call happens until the first add. The cast throws
        /// InvalidCastException at construction if the object does not support the connection point
        /// container interface.
        /// </summary>
        public EVisOcx_EventProvider(object container) {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
        }
        /// <summary>
        /// Passes all teardown to UnadviseAll and then opts out of finalization. It does not itself
        /// touch m_ConnectionPoint or the helper list.
        /// </summary>
        public void Dispose() {
            UnadviseAll();
            // Suppressing finalization after UnadviseAll keeps the finalizer from running it a
            // second time for this object.
            GC.SuppressFinalize(this);
        }
    }
}

using System;
using System.Runtime.InteropServices;
namespace VisOcx {
    /// <summary>
    /// The control's events as .NET sees them on the control object. EVisOcx_EventProvider gives
    /// them as add_/remove_ pairs, one per EVisOcx member, so no member is declared here.
    /// </summary>
    [ComEventInterface(typeof(EVisOcx), typeof(EVisOcx_EventProvider))]
    [ComVisible(false)]
    public interface EVisOcx_Event {
    }
    internal sealed partial class EVisOcx_EventProvider {
        /// <summary>
        /// A provider dropped without Dispose still lets go of its sinks when it is collected.
        /// </summary>
        ~EVisOcx_EventProvider() {
            UnadviseAll();
        }
        /// <summary>
        /// Disconnects every attached sink and releases the connection point. Failures are
        /// swallowed, because this also runs on the finalizer thread.
        /// </summary>
        private void UnadviseAll() {
            lock (this) {
                try {
                    if (this.m_ConnectionPoint == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++) {
                        EVisOcx_SinkHelper sinkHelper = (EVisOcx_SinkHelper)this.m_aEventSinkHelpers[i];
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
                catch (Exception) {
                }
            }
        }
    }
}

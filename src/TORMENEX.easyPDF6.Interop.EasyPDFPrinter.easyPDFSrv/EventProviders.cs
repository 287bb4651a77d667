#pragma warning disable 1591

namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv
{
    using System.Runtime.InteropServices;
    
    
    internal sealed partial class _IPrintJobMonitorEvents_EventProvider : TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and never cleared here. Init asks it for the connection
        /// point each time the provider reconnects after a full teardown.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One list shared by all five events of this provider. Each entry is a sink helper
        /// carrying a cookie and exactly one non-null event delegate. It is null before the first
        /// add and after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means no connection point is held. Every add method tests this field, not the list,
        /// to decide whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add methods while the lock is held, and only when m_ConnectionPoint
        /// is null. It fetches the connection point for this provider's event interface and starts
        /// a fresh, empty helper list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCPOut = null;
            // Interface ID of the outgoing event interface whose connection point is requested. It
            // is built from sixteen raw bytes through the Guid(byte[]) constructor and passed by
            // reference below.
            System.Guid g = new System.Guid(new byte[16] {
                        61,
                        32,
                        9,
                        175,
                        138,
                        150,
                        88,
                        65,
                        169,
                        105,
                        111,
                        220,
                        22,
                        135,
                        34,
                        86});
            // FindConnectionPoint returns no HRESULT, so a failure surfaces as an exception.
            // m_ConnectionPoint then stays null, the list is not created, and the next add runs
            // Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCPOut);
            this.m_ConnectionPoint = pCPOut;
            // Init replaces the list, but that is harmless. It runs only when m_ConnectionPoint is
            // null, and the remove methods null the list at the same moment they null the
            // connection point.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one handler by giving it its own sink helper and its own COM advise. Adding
        /// the same handler twice creates two helpers and two cookies, and each needs its own
        /// remove.
        /// </summary>
        public void add_OnPrinterEnd(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterEndEventHandler handler)
        {
            // Locks on the provider object itself, so the null check, Init, Advise and the list
            // append happen as one step with respect to the remove methods and the other adds.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The first subscription of any of the five events triggers the lookup. Later adds
                // reuse the connection point until the last helper is removed.
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                // Each handler gets its own helper, not one helper shared by all handlers, so each
                // can later be unadvised alone through its own cookie.
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper();
                int cookie = 0;
                // The helper is registered as a sink before it is put in the list. If Advise
                // throws, the catch-free finally only releases the lock and no list entry is left
                // behind.
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                // The cookie is the only handle Unadvise accepts, so it is kept on the helper that
                // the remove path will find.
                _SinkHelper.m_dwCookie = cookie;
                // Only this event's delegate field is set on the helper. The other delegate fields
                // stay null, which is what lets the other remove methods skip it.
                _SinkHelper.m_OnPrinterEndDelegate = handler;
                // The list order is the add order. The remove methods scan from the front, so the
                // earliest added equal handler is removed first.
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                // Released in finally so an exception from Init or Advise does not leave the
                // provider locked.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one earlier add of an equal handler. A handler that was never added, or was
        /// already removed, matches nothing and the method returns without changes.
        /// </summary>
        public void remove_OnPrinterEnd(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterEndEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // len is the count before any removal. The check further down relies on that.
                // The list is null before the first add and after the last remove, which counts as empty.
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                // Scanning starts at the front of the shared list, which holds helpers of all five
                // events.
                int index = 0;
                // With no helpers there is nothing to unadvise. This also avoids touching
                // m_ConnectionPoint while it is null.
                if ((0 < len))
                {
                    do
                    {
                        // Every entry in this provider's list is of this helper type, because only
                        // the add methods fill it.
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // Delegate.Equals compares target and method, so a new delegate built from
                        // the same instance method still matches. Helpers of other events fail the
                        // null check and are skipped.
                        if (((_SinkHelper.m_OnPrinterEndDelegate != null) 
                                    && _SinkHelper.m_OnPrinterEndDelegate.Equals(handler)))
                        {
                            // The entry is taken out of the list before Unadvise. If Unadvise
                            // throws, the helper is already gone from the list while the
                            // connection point and len-based teardown are left as they were.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Stops the connection point from calling this helper, using the
                            // cookie that Advise returned in the add method.
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // Worked case: the list holds [PageStart helper, PrinterEnd helper],
                            // so len is 2. Removing the PrinterEnd handler skips index 0, matches
                            // at index 1, removes it, and since 1 < 2 it stops here. The PageStart
                            // helper keeps the connection alive.
                            if ((1 < len))
                            {
                                // Only the first matching helper is removed per call, so a handler
                                // added twice stays subscribed once after one remove.
                                break;
                            }
                            // Reached only when len was 1, so the list is now empty. The
                            // connection point's runtime callable wrapper is released instead of
                            // waiting for garbage collection.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Resetting this to null makes the next add of any event run Init and
                            // look the connection point up again.
                            this.m_ConnectionPoint = null;
                            // Dropping the list keeps the rule that list and connection point are
                            // null together. Init builds a new list.
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        // Index only advances past helpers that did not match, because a match
                        // always leaves the loop through one of the two breaks above.
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same flow as add_OnPrinterEnd, but the new helper carries only its page-start delegate.
        /// </summary>
        public void add_OnPageStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPageStartEventHandler handler)
        {
            // Shares the instance lock with every other add and remove, so page-start and
            // printer-end subscriptions cannot interleave their list updates.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Only the page-start field is set, so the four other remove methods pass over
                // this helper.
                _SinkHelper.m_OnPageStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Mirrors remove_OnPrinterEnd, matching on the page-start delegate field.
        /// </summary>
        public void remove_OnPageStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPageStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // len counts helpers of every event, so a page-start removal tears down the
                // connection only when no helper of any event remains.
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // A helper whose page-start field is null belongs to another event and is
                        // skipped.
                        if (((_SinkHelper.m_OnPageStartDelegate != null) 
                                    && _SinkHelper.m_OnPageStartDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // More than one helper existed, so at least one other subscription, of
                            // this or another event, still needs the connection point.
                            if ((1 < len))
                            {
                                break;
                            }
                            // Last helper of any kind is gone, so the connection point is released
                            // and both fields are reset for a later Init.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-start subscription: lazy Init, one advise per handler, cookie and delegate kept
        /// on the helper.
        /// </summary>
        public void add_OnPrinterStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Setting only the printer-start field keeps the one-event-per-helper rule that
                // the remove methods depend on.
                _SinkHelper.m_OnPrinterStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the earliest added helper whose printer-start delegate equals the handler.
        /// </summary>
        public void remove_OnPrinterStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list counts as zero helpers, so removing before any add, or after the
                // final remove, does nothing.
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        if (((_SinkHelper.m_OnPrinterStartDelegate != null) 
                                    && _SinkHelper.m_OnPrinterStartDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // Example: with three helpers, len is 3 and the method stops after one
                            // removal, leaving two advised helpers and the connection point.
                            if ((1 < len))
                            {
                                break;
                            }
                            // Only reached when this helper was the sole entry, so nothing still
                            // needs the connection point.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-update subscription, following the same add pattern as the other four events.
        /// </summary>
        public void add_OnPrinterUpdate(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterUpdateEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // The helper carries only the printer-update delegate. Its cookie was stored just
                // before.
                _SinkHelper.m_OnPrinterUpdateDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-update counterpart of the remove methods above. An unmatched handler leaves both
        /// fields untouched.
        /// </summary>
        public void remove_OnPrinterUpdate(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterUpdateEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // Delegate equality, not reference identity, decides the match.
                        if (((_SinkHelper.m_OnPrinterUpdateDelegate != null) 
                                    && _SinkHelper.m_OnPrinterUpdateDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // len is read before RemoveAt, so it still counts the helper just
                            // removed. A value of 1 means the list is now empty.
                            if ((1 < len))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-init subscription. Like each add here, it may be the call that first connects to
        /// the event source.
        /// </summary>
        public void add_OnPrinterInit(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterInitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Only the printer-init delegate is set on this helper.
                _SinkHelper.m_OnPrinterInitDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Last of the five remove methods in this class. It follows the same scan, unadvise and
        /// final-teardown steps.
        /// </summary>
        public void remove_OnPrinterInit(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterInitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // Skips helpers of other events and helpers whose printer-init delegate
                        // differs from the handler.
                        if (((_SinkHelper.m_OnPrinterInitDelegate != null) 
                                    && _SinkHelper.m_OnPrinterInitDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            if ((1 < len))
                            {
                                break;
                            }
                            // The connection point reference is dropped here, so a later add must
                            // look it up again through the container.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only stores the container. No connection point is looked up until the first handler is
        /// added.
        /// </summary>
        public _IPrintJobMonitorEvents_EventProvider(object ConnectionPointContainer)
        {
            // The cast throws InvalidCastException if the object does not expose the
            // connection-point-container interface, so a wrong object fails at construction.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer) (ConnectionPointContainer));
        }
        
        /// <summary>
        /// Calls this instance's Finalize directly, then tells the garbage collector not to run the
        /// finalizer again for this object.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            // Without this call, the finalizer could run a second time when the object is
            // collected.
            System.GC.SuppressFinalize(this);
        }
    }
    
    internal sealed partial class _IPrinterMonitorEvents_EventProvider : TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Same design as the print-job provider, but bound to a different outgoing interface and
        /// storing printer-monitor sink helpers. This field is assigned once, in the constructor.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Shared by all five events of this provider, and null before the first add and after the
        /// final remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add and again after the final remove. The add methods use it as
        /// their "needs Init" test.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Lazily fetches this provider's connection point and creates its helper list. It runs
        /// under the lock taken by the calling add method.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCPOut = null;
            // Interface ID of this provider's outgoing event interface, given as sixteen bytes to
            // the Guid(byte[]) constructor.
            System.Guid g = new System.Guid(new byte[16] {
                        129,
                        232,
                        88,
                        24,
                        241,
                        237,
                        65,
                        71,
                        133,
                        230,
                        30,
                        62,
                        21,
                        167,
                        44,
                        236});
            // If the lookup throws, neither field is set, so the provider stays disconnected and
            // the next add retries.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCPOut);
            this.m_ConnectionPoint = pCPOut;
            // The new list starts empty. The add method that called Init appends the first helper
            // right after.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a printer-end handler with its own sink helper and cookie. Duplicate adds
        /// create separate subscriptions.
        /// </summary>
        public void add_OnPrinterEnd(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterEndEventHandler handler)
        {
            // Locking on the instance serializes this with every other add and remove on the same
            // provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper();
                int cookie = 0;
                // Advise must succeed before the helper is kept. A failure propagates after the
                // finally releases the lock.
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // The helper holds only this event's delegate, so other events' remove methods
                // ignore it.
                _SinkHelper.m_OnPrinterEndDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first printer-end helper equal to the handler, and drops the connection
        /// point when that helper was the last of any event.
        /// </summary>
        public void remove_OnPrinterEnd(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterEndEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // len is taken before any removal and counts helpers of all five events.
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        if (((_SinkHelper.m_OnPrinterEndDelegate != null) 
                                    && _SinkHelper.m_OnPrinterEndDelegate.Equals(handler)))
                        {
                            // The helper leaves the list first, then its cookie is unadvised.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // Other helpers remain, so the connection point must stay for them.
                            if ((1 < len))
                            {
                                break;
                            }
                            // The list held only this helper, so the connection point's wrapper is
                            // released and both fields are reset.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Page-start subscription for the printer-monitor interface, with lazy connection and one
        /// advise per handler.
        /// </summary>
        public void add_OnPageStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPageStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Only the page-start delegate is stored, next to the cookie from Advise.
                _SinkHelper.m_OnPageStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one page-start add with an equal handler, or does nothing if none is found.
        /// </summary>
        public void remove_OnPageStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPageStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // Null page-start fields mark helpers of other events.
                        if (((_SinkHelper.m_OnPageStartDelegate != null) 
                                    && _SinkHelper.m_OnPageStartDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            // Example: with [PrinterInit helper, PageStart helper], removing the
                            // page-start handler leaves one helper, so the connection is kept.
                            if ((1 < len))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-start subscription, same steps as the other add methods in this class.
        /// </summary>
        public void add_OnPrinterStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // The delegate is assigned after the cookie, both on the helper that goes into the
                // shared list.
                _SinkHelper.m_OnPrinterStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one printer-start subscription. A handler equal to none of the stored delegates
        /// has no effect.
        /// </summary>
        public void remove_OnPrinterStart(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterStartEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        if (((_SinkHelper.m_OnPrinterStartDelegate != null) 
                                    && _SinkHelper.m_OnPrinterStartDelegate.Equals(handler)))
                        {
                            // Removing from the list before Unadvise keeps the list from naming a
                            // helper that the remove path is about to unadvise.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            if ((1 < len))
                            {
                                break;
                            }
                            // Reached only when len was 1, meaning this helper was the last one of
                            // any event.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-update subscription. It runs Init first if no connection point is held.
        /// </summary>
        public void add_OnPrinterUpdate(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterUpdateEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Each helper carries a single event delegate, here printer-update.
                _SinkHelper.m_OnPrinterUpdateDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Scans from the front for the earliest printer-update helper equal to the handler.
        /// </summary>
        public void remove_OnPrinterUpdate(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterUpdateEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list, before the first add or after full teardown, gives len 0 and skips
                // the scan.
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        if (((_SinkHelper.m_OnPrinterUpdateDelegate != null) 
                                    && _SinkHelper.m_OnPrinterUpdateDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            if ((1 < len))
                            {
                                break;
                            }
                            // After the last helper goes, the wrapper is released so the next add
                            // reconnects from scratch.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Printer-init subscription, the last of the five add methods for this interface.
        /// </summary>
        public void add_OnPrinterInit(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterInitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }
                TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                // Only the printer-init field is set. Remove matches on this field alone.
                _SinkHelper.m_OnPrinterInitDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one printer-init subscription and, if it was the last helper, disconnects from
        /// the event source.
        /// </summary>
        public void remove_OnPrinterInit(TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_OnPrinterInitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int len = ((this.m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < len))
                {
                    do
                    {
                        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper _SinkHelper = ((TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrinterMonitorEvents_SinkHelper) (this.m_aEventSinkHelpers[index]));
                        // Equality of delegates decides the match, so an equivalent delegate
                        // instance is accepted.
                        if (((_SinkHelper.m_OnPrinterInitDelegate != null) 
                                    && _SinkHelper.m_OnPrinterInitDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                            if ((1 < len))
                            {
                                break;
                            }
                            // Release and reset happen together, so m_ConnectionPoint and the list
                            // are never out of step after a full teardown.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < len));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Stores the container only. The connection point lookup waits for the first add.
        /// </summary>
        public _IPrinterMonitorEvents_EventProvider(object ConnectionPointContainer)
        {
            // A cast to the container interface. An object lacking it throws InvalidCastException
            // here.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer) (ConnectionPointContainer));
        }
        
        /// <summary>
        /// Runs Finalize directly, then suppresses the garbage collector's finalizer call for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}

/*
 * Bridges COM connection point events to .NET delegates, with one provider class for each of two
 * event interfaces. Each provider wraps a COM object, cast to a connection point container. The
 * first handler added looks up one connection point by GUID and creates a list of sink helpers.
 * Every add creates a new sink helper, advises it on that connection point, stores the returned
 * cookie and the delegate in it, and appends it to the list, all under a lock on the provider.
 * Removing a handler unadvises its sink by cookie. When the last sink goes, the connection point
 * is released and both fields are reset, so the next add starts over.
 */
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch
{
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;

	/// <summary>
	/// Handles sinking of COM connection point events for IPrintJobMonitorEvents.
	/// </summary>
	internal sealed partial class _IPrintJobMonitorEvents_EventProvider : _IPrintJobMonitorEvents_Event, IDisposable
	{
		/// <summary>
		/// Set only by the constructor. Casting a COM object that does not expose the container
		/// interface throws InvalidCastException there, not later.
		/// </summary>
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per successful add, in add order, shared by all five events. It is
		/// null until the first add and again after the last remove, in step with
		/// m_ConnectionPoint.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means no sink is advised; every add method uses that as its signal to call Init.
		/// </summary>
		private UCOMIConnectionPoint m_ConnectionPoint;
    

		/// <summary>
		/// Called only from the add methods, under the lock, when m_ConnectionPoint is null. If the
		/// lookup throws, the list is never created and both fields stay null, so a later add
		/// simply retries.
		/// </summary>
		private void Init()
		{
			UCOMIConnectionPoint tmp;

			// Locate the connection point using the GUID.
			Guid tmp_guid = new Guid(new byte[] { 0x7e, 0xd4, 0x94, 0x20, 0xc2, 0xec, 0xb1, 0x4e, 0x8c, 0x55, 0x64, 0x6a, 0x81, 0xb5, 0x08, 0x66 });
			m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out tmp);
			m_ConnectionPoint = tmp;

			// Created after the lookup succeeds, so the list exists only while a connection point
			// is held.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Each call advises a new sink, even for a handler already added. Adding the same handler
		/// twice therefore makes the source call it twice, and it needs two removes. Only this
		/// event's delegate field is set on the new helper.
		/// </summary>
		public void add_OnPrinterEnd(_IPrintJobMonitorEvents_OnPrinterEndEventHandler handler)
		{
			// Locking on the provider serialises every add and remove on this instance. This keeps
			// the lazy Init, the list and the connection point consistent with each other.
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrintJobMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				// Advise runs before the helper is filled in and listed; if it throws, nothing is
				// added. The cookie it returns is the only key Unadvise accepts later.
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterEndDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Removes only the first sink whose OnPrinterEnd delegate equals the handler. Delegate
		/// equality compares target and method, so a separately created delegate for the same
		/// method and target also matches. A handler that was never added leaves everything
		/// unchanged.
		/// </summary>
		public void remove_OnPrinterEnd(_IPrintJobMonitorEvents_OnPrinterEndEventHandler handler)
		{
			lock(this)
			{
				// The list is null before the first add and after the last remove: no sink to remove.
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				// tmp_count is read once before the loop; that is sound because the loop breaks
				// right after its single RemoveAt.
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrintJobMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					// The null check guards the Equals call, so sinks whose OnPrinterEnd field is
					// null are skipped.
					if (null != tmp_sinkHelper.m_OnPrinterEndDelegate && tmp_sinkHelper.m_OnPrinterEndDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						// Uses the cookie stored at add time, so the COM source stops calling this
						// helper.
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						// A count of 1 means the removed sink was the last of any event kind, for
						// example one add followed by one remove. The connection point is then
						// released and both fields are nulled, and the next add runs Init again.
						// With two sinks the count is 2 and the connection point is kept.
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnPrinterEnd, but the handler goes into the new sink's OnPageStart
		/// field.
		/// </summary>
		public void add_OnPageStart(_IPrintJobMonitorEvents_OnPageStartEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrintJobMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPageStartDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Mirrors remove_OnPrinterEnd but matches on OnPageStart. Because the list is shared,
		/// removing a page handler while printer handlers remain keeps the connection point open.
		/// </summary>
		public void remove_OnPageStart(_IPrintJobMonitorEvents_OnPageStartEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrintJobMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPageStartDelegate && tmp_sinkHelper.m_OnPageStartDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterStart field.
		/// </summary>
		public void add_OnPrinterStart(_IPrintJobMonitorEvents_OnPrinterStartEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrintJobMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterStartDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterStart. The count includes sinks of every event, so the release
		/// happens only when this is the very last sink.
		/// </summary>
		public void remove_OnPrinterStart(_IPrintJobMonitorEvents_OnPrinterStartEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrintJobMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterStartDelegate && tmp_sinkHelper.m_OnPrinterStartDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterUpdate field.
		/// </summary>
		public void add_OnPrinterUpdate(_IPrintJobMonitorEvents_OnPrinterUpdateEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrintJobMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterUpdateDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterUpdate and otherwise behaves like the other remove methods,
		/// including releasing the connection point on the last sink.
		/// </summary>
		public void remove_OnPrinterUpdate(_IPrintJobMonitorEvents_OnPrinterUpdateEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrintJobMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterUpdateDelegate && tmp_sinkHelper.m_OnPrinterUpdateDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterInit field.
		/// </summary>
		public void add_OnPrinterInit(_IPrintJobMonitorEvents_OnPrinterInitEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrintJobMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterInitDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterInit. Called when the list is null, the count is 0 and nothing
		/// happens.
		/// </summary>
		public void remove_OnPrinterInit(_IPrintJobMonitorEvents_OnPrinterInitEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrintJobMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrintJobMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterInitDelegate && tmp_sinkHelper.m_OnPrinterInitDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only stores the container; no COM call is made until the first handler is added.
		/// </summary>
		public _IPrintJobMonitorEvents_EventProvider(Object ConnectionPointContainer) 
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer)ConnectionPointContainer;
		}

		/// <summary>
		/// Implementation of IDisposable
		/// </summary>
		public void Dispose()
		{
			// Runs this class's Finalize method, then tells the garbage collector not to finalize
			// the object again.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Handles sinking of COM connection point events for IPrinterMonitorEvents.
	/// </summary>
	internal sealed partial class _IPrinterMonitorEvents_EventProvider : _IPrinterMonitorEvents_Event, IDisposable
	{
		/// <summary>
		/// Same roles as in the print job provider, but these fields belong to this instance only
		/// and are unrelated to that provider's state.
		/// </summary>
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private UCOMIConnectionPoint m_ConnectionPoint;
    

		/// <summary>
		/// Same lazy lookup and retry-on-null behaviour as the print job provider, but with this
		/// interface's connection point GUID.
		/// </summary>
		private void Init()
		{
			UCOMIConnectionPoint tmp;

			// Locate the connection point using the GUID.
			Guid tmp_guid = new Guid(new byte[] { 0x8a, 0xe4, 0x98, 0xb8, 0xed, 0x56, 0x71, 0x46, 0xa4, 0xfe, 0xa0, 0x92, 0x6e, 0xab, 0x8d, 0x73 });
			m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out tmp);
			m_ConnectionPoint = tmp;

			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Each add advises its own sink helper, so a handler added twice is called twice and needs
		/// two removes.
		/// </summary>
		public void add_OnPrinterEnd(_IPrinterMonitorEvents_OnPrinterEndEventHandler handler)
		{
			lock(this)
			{
				// Null here either means nothing was ever added or the last sink was removed; both
				// cases need a fresh connection point.
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrinterMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterEndDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Removes the first sink whose OnPrinterEnd delegate equals the handler, then stops.
		/// </summary>
		public void remove_OnPrinterEnd(_IPrinterMonitorEvents_OnPrinterEndEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrinterMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterEndDelegate && tmp_sinkHelper.m_OnPrinterEndDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						// Releasing here drops this provider's reference to the connection point.
						// Any later add must look it up again through Init.
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnPrinterEnd, storing the handler in the OnPageStart field of a fresh
		/// sink.
		/// </summary>
		public void add_OnPageStart(_IPrinterMonitorEvents_OnPageStartEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrinterMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPageStartDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPageStart; an unknown handler leaves the list and connection point
		/// untouched.
		/// </summary>
		public void remove_OnPageStart(_IPrinterMonitorEvents_OnPageStartEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrinterMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPageStartDelegate && tmp_sinkHelper.m_OnPageStartDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterStart field.
		/// </summary>
		public void add_OnPrinterStart(_IPrinterMonitorEvents_OnPrinterStartEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrinterMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterStartDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterStart and releases the shared connection point only when the list
		/// held this sink alone.
		/// </summary>
		public void remove_OnPrinterStart(_IPrinterMonitorEvents_OnPrinterStartEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrinterMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterStartDelegate && tmp_sinkHelper.m_OnPrinterStartDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterUpdate field.
		/// </summary>
		public void add_OnPrinterUpdate(_IPrinterMonitorEvents_OnPrinterUpdateEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrinterMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterUpdateDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterUpdate; only one sink is removed even if the handler was added
		/// several times.
		/// </summary>
		public void remove_OnPrinterUpdate(_IPrinterMonitorEvents_OnPrinterUpdateEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrinterMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterUpdateDelegate && tmp_sinkHelper.m_OnPrinterUpdateDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other add methods, storing the handler in the OnPrinterInit field.
		/// </summary>
		public void add_OnPrinterInit(_IPrinterMonitorEvents_OnPrinterInitEventHandler handler)
		{
			lock(this)
			{
				if (null == m_ConnectionPoint)
				{
					Init();
				}

				_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = new _IPrinterMonitorEvents_SinkHelper();
				Int32 tmp_cookie;
				m_ConnectionPoint.Advise(tmp_sinkHelper, out tmp_cookie);
				tmp_sinkHelper.m_dwCookie = tmp_cookie;
				tmp_sinkHelper.m_OnPrinterInitDelegate = handler;
				m_aEventSinkHelpers.Add(tmp_sinkHelper);
			}
		}

		/// <summary>
		/// Matches on OnPrinterInit; with an empty or null list the loop does not run.
		/// </summary>
		public void remove_OnPrinterInit(_IPrinterMonitorEvents_OnPrinterInitEventHandler handler)
		{
			lock(this)
			{
				Int32 tmp_count = (null == m_aEventSinkHelpers) ? 0 : m_aEventSinkHelpers.Count;
				for (Int32 i = 0; i < tmp_count; i++)
				{
					_IPrinterMonitorEvents_SinkHelper tmp_sinkHelper = (_IPrinterMonitorEvents_SinkHelper)m_aEventSinkHelpers[i];
					if (null != tmp_sinkHelper.m_OnPrinterInitDelegate && tmp_sinkHelper.m_OnPrinterInitDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(tmp_sinkHelper.m_dwCookie);
						if (1 == tmp_count)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only stores the container; the connection point lookup waits for the first add.
		/// </summary>
		public _IPrinterMonitorEvents_EventProvider(Object ConnectionPointContainer) 
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer)ConnectionPointContainer;
		}

		/// <summary>
		/// Implementation of IDisposable
		/// </summary>
		public void Dispose()
		{
			// Runs this class's Finalize method, then suppresses finalization so the garbage
			// collector does not run it a second time.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
}

using System;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools 
{
	/// <summary>
	/// Worker thread using a native event dispatcher to receive events
	/// from the native BlueTools event queue. Events are then dispatched to 
	/// registered event receivers.
	/// </summary>
	internal partial class EventDispatcher : IDisposable
	{
		#region Native method declarations
#if !BLUETOOLS_MANAGED

		[DllImport("BlueTools.dll")]
		private extern static void EventDispatcher_Destroy(IntPtr nativeDispatcher);

		[DllImport("BlueTools.dll")]
		private extern static IntPtr EventDispatcher_GetGlobalEventSink(IntPtr nativeDispatcher);
    
		[DllImport("BlueTools.dll")]
		private extern static bool EventDispatcher_IsOpened(IntPtr nativeDispatcher);
#endif

		#endregion

		private const uint INFINITE = 0xFFFFFFFF;

		private Thread  dispatchThread = null;
		private IntPtr  nativeEventDispatcher = IntPtr.Zero;
		/// <summary>
		/// Signalled twice by the dispatch thread. The first signal comes once the event sink is
		/// ready and releases the constructor. The second comes when the loop ends and releases
		/// Dispose.
		/// </summary>
		private AutoResetEvent m_thread_ready_ev = new AutoResetEvent(false);
		private event NativeEventDelegate nativeEventHandlers;
		private Control invoker = null;
		private ArrayList eventQueue = null;
		private EventSink eventSink = null;
		private bool m_disposed = false;
		public event NativeEventDelegate OnNativeEvent
		{
			// Synchronized locks on the instance, so concurrent subscription changes do not lose
			// handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { nativeEventHandlers += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { nativeEventHandlers -= value; }
		}

		/// <summary>
		/// Creates a new event dispatcher thread...
		/// </summary>
		/// <param name="nativeEventDispatcher">Native pointer to the event dispatcher</param>
		public EventDispatcher(IntPtr nativeEventDispatcher)
		{
			this.nativeEventDispatcher = nativeEventDispatcher;

			dispatchThread = new Thread(new ThreadStart(DispatchEvents));
			dispatchThread.Start();
			// Wait for the dispatch thread to finish its 
			// initialization. This is required to start receiving  
			// events as soon as the device is opened.
			m_thread_ready_ev.WaitOne();
		}
		~EventDispatcher()
		{
			Dispose(false);
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				m_disposed = true;
				// m_disposed is set first so that the thread, woken here from WaitForEvent, leaves
				// its loop. The native dispatcher is destroyed only after the thread signals that
				// it has stopped using the sink.
				eventSink.ReleaseEvent();
				// Wait for the event dispatch thread... On the GUI thread pending invokes are
				// processed while waiting, since the dispatch thread may be blocked in Invoke.
				if (invoker != null && !invoker.InvokeRequired)
				{
					while (!m_thread_ready_ev.WaitOne(50, false))
						Application.DoEvents();
				}
				else
					m_thread_ready_ev.WaitOne();
				// Dispose the native dispatcher
				EventDispatcher_Destroy(nativeEventDispatcher);
			}
		}
    
		/// <summary>
		/// Gets or sets the Control that events should be invoked on.
		/// </summary>
		public Control Parent
		{
			get { return invoker; }
			set 
			{ // Setting a parent when none was set creates a new event queue...
				Control oldInvoker = invoker;
				if (oldInvoker == null)
				{
					// Replacing one parent with another keeps the existing queue, so a queue
					// exists whenever invoker is non-null.
					eventQueue = new ArrayList();
				}
				invoker = value; 
			}
		}

		#region Private methods

		/// <summary>
		/// >>> Runs on the dispatch thread <<<
		/// 
		/// Waits for events and dispatches it accordingly.
		/// </summary>
		private void DispatchEvents()
		{
			// Create an event sink for the global event queue
			// and wait for events
			eventSink = new EventSink(EventDispatcher_GetGlobalEventSink(nativeEventDispatcher));
			eventSink.Consumeable = true;
			// Compensate for thread startup time - as many object no longer are able to receive events!
			m_thread_ready_ev.Set();

			Event native_event = null;
			while(!m_disposed)
			{
				while(!eventSink.Empty)
				{
					native_event = eventSink.Consume();
					// With no subscribers the event is still consumed, and so it is dropped.
					if(nativeEventHandlers != null)
					{
						if(invoker != null)
						{
							// Control.Invoke blocks until DispatchAsync has run on the GUI thread.
							// That call drains the whole queue in arrival order, so one call may
							// deliver several events.
							eventQueue.Add(native_event);
							// Handler exceptions are swallowed so a failing subscriber cannot end
							// the dispatch thread.
							if(!m_disposed)
								try{invoker.Invoke(new EventHandler(DispatchAsync));}catch(Exception){}
						}
						else
							try{nativeEventHandlers(native_event);}catch(Exception){}
						if(m_disposed) break;
					}
				}
				eventSink.WaitForEvent();
			}
			// Signal the Dispose method that all is done here... in order to dispose the native event queue
			m_thread_ready_ev.Set();
		}

		/// <summary>
		/// >>> Runs on the GUI thread <<<
		/// 
		/// Dispatches queued events to receivers.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="args">Event arguments</param>
		private void DispatchAsync(object sender, EventArgs args)
		{
			while(eventQueue.Count > 0)
			{
				Event evt = eventQueue[0] as Event;
				eventQueue.RemoveAt(0);
				if(nativeEventHandlers != null)
				{
					try{nativeEventHandlers(evt);}
					catch(Exception e){Console.WriteLine(e);}
				}
			}
		}

		#endregion
	}
}

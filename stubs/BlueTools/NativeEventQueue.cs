// Stand-in for the native BlueTools event queue of the Bluetooth stack (BlueTools.dll and the
// Event/EventSink wrappers over it), which is not available here. Compiled into Privitix.BlueTools
// with BLUETOOLS_MANAGED, where it replaces EventDispatcher's BlueTools.dll imports: each native
// dispatcher handle has one global queue in managed memory, and events posted to it are read by an
// EventSink in arrival order.
#if BLUETOOLS_MANAGED
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Privitix.BlueTools
{
	/// <summary>
	/// An event taken from the Bluetooth stack's event queue.
	/// </summary>
	internal class Event
	{
	}

	/// <summary>
	/// The global event queue of one native event dispatcher; Post stands for the stack raising an
	/// event.
	/// </summary>
	internal sealed class NativeEventQueue
	{
		private static readonly Dictionary<IntPtr, NativeEventQueue> queues = new Dictionary<IntPtr, NativeEventQueue>();
		private readonly Queue<Event> events = new Queue<Event>();
		private readonly AutoResetEvent signal = new AutoResetEvent(false);
		private GCHandle handle;

		private NativeEventQueue()
		{
			handle = GCHandle.Alloc(this);
		}

		/// <summary>
		/// Gets the global queue of a native dispatcher, creating it on first use.
		/// </summary>
		public static NativeEventQueue Of(IntPtr nativeDispatcher)
		{
			lock (queues)
			{
				NativeEventQueue queue;
				if (!queues.TryGetValue(nativeDispatcher, out queue))
					queues[nativeDispatcher] = queue = new NativeEventQueue();
				return queue;
			}
		}

		/// <summary>
		/// Frees the global queue of a native dispatcher.
		/// </summary>
		public static void Destroy(IntPtr nativeDispatcher)
		{
			lock (queues)
			{
				NativeEventQueue queue;
				if (queues.TryGetValue(nativeDispatcher, out queue))
				{
					queues.Remove(nativeDispatcher);
					queue.handle.Free();
				}
			}
		}

		internal static NativeEventQueue FromSink(IntPtr sink)
		{
			return (NativeEventQueue)GCHandle.FromIntPtr(sink).Target;
		}

		internal IntPtr Sink
		{
			get { return GCHandle.ToIntPtr(handle); }
		}

		internal AutoResetEvent Signal
		{
			get { return signal; }
		}

		/// <summary>
		/// Queues an event and wakes a sink waiting for one.
		/// </summary>
		public void Post(Event e)
		{
			lock (events)
				events.Enqueue(e);
			signal.Set();
		}

		internal bool TryTake(out Event e)
		{
			lock (events)
			{
				e = events.Count > 0 ? events.Dequeue() : null;
				return e != null;
			}
		}

		internal bool Empty
		{
			get { lock (events) return events.Count == 0; }
		}
	}

	/// <summary>
	/// Reads events from a native event queue.
	/// </summary>
	internal class EventSink
	{
		private readonly NativeEventQueue queue;
		private bool consumeable;

		public EventSink(IntPtr nativeSink)
		{
			queue = NativeEventQueue.FromSink(nativeSink);
		}

		/// <summary>
		/// Whether this sink takes events off the queue; a sink that does not shows none.
		/// </summary>
		public bool Consumeable
		{
			get { return consumeable; }
			set { consumeable = value; }
		}

		public bool Empty
		{
			get { return !consumeable || queue.Empty; }
		}

		/// <summary>
		/// Takes the oldest event off the queue, or null when there is none.
		/// </summary>
		public Event Consume()
		{
			Event e;
			return consumeable && queue.TryTake(out e) ? e : null;
		}

		/// <summary>
		/// Blocks until an event is posted or ReleaseEvent is called.
		/// </summary>
		public void WaitForEvent()
		{
			queue.Signal.WaitOne();
		}

		/// <summary>
		/// Wakes a thread blocked in WaitForEvent.
		/// </summary>
		public void ReleaseEvent()
		{
			queue.Signal.Set();
		}
	}

	internal partial class EventDispatcher
	{
		private static void EventDispatcher_Destroy(IntPtr nativeDispatcher)
		{
			NativeEventQueue.Destroy(nativeDispatcher);
		}

		private static IntPtr EventDispatcher_GetGlobalEventSink(IntPtr nativeDispatcher)
		{
			return NativeEventQueue.Of(nativeDispatcher).Sink;
		}
	}
}
#endif

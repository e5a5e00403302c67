using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Privitix.BlueTools;

namespace Examples
{
	/// <summary>
	/// Privitix.BlueTools: makes an event dispatcher with a receiver that prints each event it gets,
	/// has the Bluetooth stack (its stand-in queue) raise the events named on the command line, then
	/// disposes the dispatcher and raises one more, which reaches nobody.
	/// Args: [parent] EVENT...   with "parent" the events are handed to a control of this thread (under Xvfb).
	/// </summary>
	public static class BlueTools
	{
		sealed class NamedEvent : Event
		{
			public string Name;
		}

		public static int Run(string[] args)
		{
			bool parent = args.Length > 0 && args[0] == "parent";
			string[] names = args.Skip(parent ? 1 : 0).ToArray();
			IntPtr handle = new IntPtr(1);
			int thisThread = Thread.CurrentThread.ManagedThreadId, received = 0;
			EventDispatcher dispatcher = new EventDispatcher(handle);
			if (parent)
			{
				Control control = new Control();
				control.CreateControl();
				dispatcher.Parent = control;
			}
			dispatcher.OnNativeEvent += e => Console.WriteLine("received {0}: {1} on {2}", ++received, ((NamedEvent)e).Name,
				Thread.CurrentThread.ManagedThreadId == thisThread ? "the parent's thread" : "the dispatcher's thread");
			foreach (string name in names)
				NativeEventQueue.Of(handle).Post(new NamedEvent { Name = name });
			for (DateTime until = DateTime.Now.AddSeconds(5); received < names.Length && DateTime.Now < until; Thread.Sleep(10))
				if (parent) Application.DoEvents();

			dispatcher.Dispose();
			NativeEventQueue.Of(handle).Post(new NamedEvent { Name = "after-dispose" });
			Thread.Sleep(500);
			if (parent) Application.DoEvents();
			Console.WriteLine("{0} of {1} events received; the one posted after Dispose reached {2}", received, names.Length,
				received > names.Length ? "a receiver" : "nobody");
			return received == names.Length ? 0 : 1;
		}
	}
}

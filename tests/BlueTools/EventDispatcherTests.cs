using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Privitix.BlueTools;
using Xunit;

namespace Tests.BlueTools
{
    public class EventDispatcherTests
    {
        static void DisposeWithin(EventDispatcher dispatcher)
        {
            Assert.True(Task.Run(() => dispatcher.Dispose()).Wait(5000), "Dispose did not return");
        }

        [Fact]
        public void QueuedEventsReachTheHandlersInOrderAndAFailingHandlerDoesNotStopThem()
        {
            var received = new List<Event>();
            var done = new ManualResetEvent(false);
            var dispatcher = new EventDispatcher(new IntPtr(101));
            dispatcher.OnNativeEvent += e => { lock (received) received.Add(e); if (received.Count == 3) done.Set(); };
            dispatcher.OnNativeEvent += e => { throw new InvalidOperationException(); };

            var queue = NativeEventQueue.Of(new IntPtr(101));
            var posted = new[] { new Event(), new Event(), new Event() };
            foreach (var e in posted) queue.Post(e);

            Assert.True(done.WaitOne(5000));
            Assert.Equal(posted, received);
            DisposeWithin(dispatcher);
        }

        [Fact]
        public void WithAParentEventsArriveOnItsThread()
        {
            using (var form = new Form())
            {
                var handle = form.Handle;
                var dispatcher = new EventDispatcher(new IntPtr(102)) { Parent = form };
                int uiThread = Thread.CurrentThread.ManagedThreadId, handlerThread = -1;
                dispatcher.OnNativeEvent += e => handlerThread = Thread.CurrentThread.ManagedThreadId;

                NativeEventQueue.Of(new IntPtr(102)).Post(new Event());
                var until = DateTime.Now.AddSeconds(5);
                while (handlerThread == -1 && DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }

                Assert.Equal(uiThread, handlerThread);
                DisposeWithin(dispatcher);
            }
        }

        [Fact]
        public void DisposeOnTheParentsThreadDeliversAPendingEventAndReturns()
        {
            bool received = false;
            var ui = new Thread(() =>
            {
                using (var form = new Form())
                {
                    var handle = form.Handle;
                    var dispatcher = new EventDispatcher(new IntPtr(103)) { Parent = form };
                    dispatcher.OnNativeEvent += e => received = true;
                    NativeEventQueue.Of(new IntPtr(103)).Post(new Event());
                    // The dispatch thread now waits for this thread to run the event.
                    Thread.Sleep(500);
                    dispatcher.Dispose();
                }
            }) { IsBackground = true };
            ui.Start();
            Assert.True(ui.Join(5000), "Dispose did not return");
            Assert.True(received);
        }
    }
}

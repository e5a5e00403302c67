using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Xunit;

namespace Tests.App
{
    /// <summary>A test with a fresh data folder (named from prefix), deleted after it.</summary>
    public abstract class FolderTest : IDisposable
    {
        protected readonly string folder;

        protected FolderTest(string prefix)
        {
            this.folder = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
        }

        public virtual void Dispose()
        {
            Directory.Delete(this.folder, true);
        }
    }

    /// <summary>A test with a fresh data folder whose messages are kept in messages and answered
    /// by Answer; the message box is put back after it.</summary>
    public abstract class HubTest : FolderTest
    {
        protected readonly List<string> messages = new List<string>();
        private readonly Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> keptBox = Logger.Box;

        protected HubTest(string prefix)
            : base(prefix)
        {
            Logger.Box = (text, caption, buttons, icon) => { this.messages.Add(text); return this.Answer(buttons); };
        }

        protected virtual DialogResult Answer(MessageBoxButtons buttons)
        {
            return DialogResult.OK;
        }

        public override void Dispose()
        {
            Logger.Box = this.keptBox;
            base.Dispose();
        }
    }

    /// <summary>Drives the hub as the start makes it: opens a page's row and runs steps on the
    /// screen it shows, and on the dialogs that screen opens, as a user there would.</summary>
    internal static class HubDriver
    {
        /// <summary>The row of the hub's page shown whose job has the label given.</summary>
        public static int RowOf(NavigationForm hub, int label)
        {
            AdvancedList rows = DialogDriver.Field<AdvancedList>(hub, "itemList");
            for (int i = 0; i < rows.DataRows.Count; i++)
            {
                if (DialogDriver.Field<int>(rows.DataRows[i].Tag, "Label") == label)
                {
                    return i;
                }
            }
            throw new ArgumentException("no row " + label);
        }

        public static void RunRow(string folder, int page, int label, Action<Form> steps)
        {
            RunRow(folder, page, label, (hub, screen) => steps(screen));
        }

        /// <summary>Opens the hub on the data folder (its context the configuration, as the start
        /// sets it), opens the page's row with the label given and, once its screen shows, runs
        /// steps on it; then closes the screen and the hub, which saves the drawing, and stops
        /// the receiver. Fails with what the steps threw, or when no screen showed.</summary>
        public static void RunRow(string folder, int page, int label, Action<NavigationForm, Form> steps)
        {
            RunRow(folder, page, label, null, steps);
        }

        /// <summary>The same, with prepare run on the hub (e.g. picking on its map) before the row opens.</summary>
        public static void RunRow(string folder, int page, int label, Action<NavigationForm> prepare, Action<NavigationForm, Form> steps)
        {
            DataImporter context = new DataImporter(folder);
            NavigationForm.Configuration = context;
            NavigationForm hub = new NavigationForm(context);
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 50 };
            bool ran = false;
            Exception failure = null;
            driver.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen != null && screen != hub && screen.Visible)
                {
                    driver.Stop();
                    ran = true;
                    try
                    {
                        steps(hub, screen);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    if (screen.Visible)
                    {
                        screen.Close();
                    }
                }
            };
            hub.Shown += delegate
            {
                DialogDriver.Call(hub, "ShowPage", page);
                prepare?.Invoke(hub);
                driver.Start();
                hub.OpenRow(RowOf(hub, label));
                hub.Close();
            };
            ScreenBase.ShowModal(hub);
            driver.Dispose();
            hub.Receiver.Dispose();
            NavigationForm.Configuration = null;
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            Assert.True(ran);
        }

        /// <summary>Adds a point of the drawing with its name and position.</summary>
        public static void AddPoint(DataImporter context, string name, Point2D position)
        {
            EntryEventArgs entry = new EntryEventArgs { Name = name, Filter = FilterKind.Point, HasPosition = true };
            entry.Position = position;
            context.Project.Entries.Add(entry);
        }

        /// <summary>Runs the action on the next screen of this kind shown modally, as a user
        /// there would.</summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T screen = ScreenBase.ActiveScreen as T;
                if (screen != null && screen.Visible)
                {
                    timer.Dispose();
                    action(screen);
                }
            };
            timer.Start();
        }

        /// <summary>Runs steps on the screen shown over the current one while action runs, then
        /// closes it if it is still open.</summary>
        public static void OnDialog(Action action, Action<Form> steps)
        {
            Form opener = ScreenBase.ActiveScreen;
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 50 };
            driver.Tick += delegate
            {
                Form dialog = ScreenBase.ActiveScreen;
                if (dialog != null && dialog != opener && dialog.Visible)
                {
                    driver.Stop();
                    steps(dialog);
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                }
            };
            driver.Start();
            action();
            driver.Dispose();
        }

        /// <summary>Lets the screens' timers and the receiver's epochs run until done.</summary>
        public static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Lets the background work run until count has stayed the same for half a
        /// second; fails when it still changes after thirty.</summary>
        public static void WaitUntilSettled(Func<int> count)
        {
            int last = count();
            DateTime still = DateTime.UtcNow, until = still.AddSeconds(30);
            while (DateTime.UtcNow - still < TimeSpan.FromMilliseconds(500))
            {
                Assert.True(DateTime.UtcNow < until, "the count still changes");
                Application.DoEvents();
                Thread.Sleep(20);
                int now = count();
                if (now != last)
                {
                    last = now;
                    still = DateTime.UtcNow;
                }
            }
        }
    }
}

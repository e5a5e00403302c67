using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The map command screen's jobs, run as a user runs them: the screen is shown, a tool is
    /// started from its toolbar or keys (or a picking page starts its pick), and a script taps the
    /// map, types into the footer's box, presses its buttons and answers the dialogs the tool
    /// opens, each step once the screen waits for it.
    /// </summary>
    public class CoordinateEditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A20-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> messages = new List<string>();
        private readonly Queue<int> choices = new Queue<int>();
        private readonly Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> keptBox = Logger.Box;
        private readonly Func<string, string, string[], int> keptChoice = Logger.Choice;
        private readonly List<string[]> menus = new List<string[]>();
        private readonly DataImporter context;

        public CoordinateEditorTests()
        {
            Directory.CreateDirectory(this.folder);
            Logger.Box = (text, caption, buttons, icon) => { this.messages.Add(text); return DialogResult.OK; };
            Logger.Choice = (text, caption, answers) => { this.menus.Add(answers); return this.choices.Count > 0 ? this.choices.Dequeue() : -1; };
            this.context = new DataImporter(this.folder);
            Assert.True(this.context.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.MessageText1)));
            this.context.Dataset.Bounds = Box(-10, -10, 110, 110);
        }

        public void Dispose()
        {
            Logger.Box = this.keptBox;
            Logger.Choice = this.keptChoice;
            this.context.SaveDrawing();
            Directory.Delete(this.folder, true);
        }

        private static global::App.Resources.BoundingBox Box(double minX, double minY, double maxX, double maxY)
        {
            global::App.Resources.BoundingBox box;
            box.MinX = minX;
            box.MinY = minY;
            box.MaxX = maxX;
            box.MaxY = maxY;
            return box;
        }

        private EntryEventArgs Point(string name, double x, double y, double z = double.NaN)
        {
            EntryEventArgs entry = new EntryEventArgs { Name = name, Filter = FilterKind.Point, HasPosition = true };
            entry.Position = new Point2D(x, y, double.IsNaN(z) ? 0 : z, !double.IsNaN(z));
            this.context.Project.Entries.Insert(0, entry);
            return entry;
        }

        // The script

        /// <summary>Steps run in turn, each on a timer tick once it can: a step answers false
        /// while what it waits for has not come. A script that waits too long ends the prompt
        /// and the dialogs shown, so the tool ends and the test fails.</summary>
        private sealed class Script
        {
            private readonly Queue<Func<bool>> steps;
            private readonly Timer timer = new Timer { Interval = 20 };
            private readonly CoordinateEditor editor;
            private int idle;

            public Script(CoordinateEditor editor, Func<bool>[] steps)
            {
                this.editor = editor;
                this.steps = new Queue<Func<bool>>(steps);
                this.timer.Tick += this.OnTick;
            }

            public int Remaining { get { return this.steps.Count; } }

            public void Start() { this.timer.Start(); }

            public void Stop() { this.timer.Stop(); this.timer.Dispose(); }

            private void OnTick(object sender, EventArgs e)
            {
                this.timer.Stop();
                try
                {
                    if (this.steps.Count > 0 && this.steps.Peek()())
                    {
                        this.steps.Dequeue();
                        this.idle = 0;
                    }
                    else if (++this.idle > 250)
                    {
                        this.steps.Clear();
                        Form shown = ScreenBase.ActiveScreen;
                        if (shown != null && shown != this.editor)
                        {
                            shown.Close();
                        }
                        View(this.editor).CancelEdit();
                    }
                }
                finally
                {
                    this.timer.Start();
                }
            }
        }

        private static ItemListView View(CoordinateEditor editor)
        {
            return DialogDriver.Field<ItemListView>(editor, "document");
        }

        /// <summary>Shows the screen, runs the tool in it while the script plays, and closes it.</summary>
        private void Run(CoordinateEditor editor, Action<CoordinateEditor> tool, params Func<bool>[] steps)
        {
            Script script = new Script(editor, steps);
            editor.Shown += delegate
            {
                script.Start();
                if (tool != null)
                {
                    tool(editor);
                    editor.Close();
                }
            };
            ScreenBase.ShowModal(editor);
            script.Stop();
            Assert.Equal(0, script.Remaining);
        }

        /// <summary>A picking page: the screen picks on its own and closes; gives how.</summary>
        private DialogResult RunPage(CoordinateEditor editor, PageKind page, params Func<bool>[] steps)
        {
            editor.PageMode = page;
            this.Run(editor, null, steps);
            return editor.DialogResult;
        }

        private CoordinateEditor Editor()
        {
            return new CoordinateEditor(this.context);
        }

        /// <summary>Runs the toolbar's item (0 the first) through the screen's key for it.</summary>
        private static Action<CoordinateEditor> Key(int item)
        {
            return editor => DialogDriver.Call(editor, "OnScreenKeyDown", editor, new KeyEventArgs(Keys.D1 + item));
        }

        private static bool Waiting(CoordinateEditor editor)
        {
            return ScreenBase.ActiveScreen == editor && DialogDriver.Field<bool>(View(editor), "waiting");
        }

        /// <summary>Taps the map at the map point.</summary>
        private static Func<bool> Tap(CoordinateEditor editor, double x, double y)
        {
            return () =>
            {
                if (!Waiting(editor))
                {
                    return false;
                }
                int screenX, screenY;
                View(editor).ToScreen(x, y, 0, out screenX, out screenY);
                View(editor).Tap(new System.Drawing.Point(screenX, screenY));
                return true;
            };
        }

        /// <summary>Types the text into the prompt's box and presses start.</summary>
        private static Func<bool> Type(CoordinateEditor editor, string text)
        {
            return () =>
            {
                if (!Waiting(editor))
                {
                    return false;
                }
                ValueField value = DialogDriver.Field<ValueField>(editor, "entryBox");
                if (value != null && value.Visible)
                {
                    value.Text = text;
                }
                else
                {
                    DialogDriver.Field<InputBox>(editor, "busyPanel").Text = text;
                }
                DialogDriver.Call(editor, "OnStartClick");
                return true;
            };
        }

        /// <summary>Presses a footer button: OnStartClick, OnNextClick, OnCancelClick.</summary>
        private static Func<bool> Press(CoordinateEditor editor, string handler)
        {
            return () =>
            {
                if (!Waiting(editor))
                {
                    return false;
                }
                DialogDriver.Call(editor, handler);
                return true;
            };
        }

        /// <summary>Acts on the dialog of this kind once it shows.</summary>
        private static Func<bool> On<T>(Action<T> action) where T : Form
        {
            return () =>
            {
                T dialog = ScreenBase.ActiveScreen as T;
                if (dialog == null || !dialog.Visible)
                {
                    return false;
                }
                action(dialog);
                return true;
            };
        }

        private static void TypeInto(Form dialog, string box, string text)
        {
            DialogDriver.Field<TouchTextBox>(dialog, box).Text = text;
        }

        /// <summary>Reads the lines a result dialog shows, and confirms it.</summary>
        private static Func<bool> Confirm(List<string> shown)
        {
            return On<ConfirmDialog>(dialog =>
            {
                shown.AddRange(DialogDriver.Field<Resco.Controls.RichTextBox.RichTextBox>(dialog, "textBox").Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                DialogDriver.Call(dialog, "OkButton_Click");
            });
        }

        private static Func<bool> Read(List<string> shown)
        {
            return On<ConfirmDialog>(dialog =>
            {
                shown.AddRange(DialogDriver.Field<Resco.Controls.RichTextBox.RichTextBox>(dialog, "textBox").Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                dialog.Close();
            });
        }

        /// <summary>Names the point the store dialog offers, and stores it.</summary>
        private static Func<bool> Store(string name)
        {
            return On<Snapshot>(dialog =>
            {
                TypeInto(dialog, "nameBox", name);
                DialogDriver.Call(dialog, "OnOk");
            });
        }

        private EntryEventArgs Stored(string name)
        {
            EntryEventArgs entry;
            Assert.True(this.context.Project.FindLayer(name, true, true, out entry), name + " was not stored");
            return entry;
        }

        private static void Near(double expected, double actual, double tolerance = 1e-6)
        {
            Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", got " + actual);
        }

        // The picking pages

        [Fact]
        public void LocationPagePicksTheTappedPointAndAnUnknownNameCancels()
        {
            CoordinateEditor editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Location, Tap(editor, 40, 60)));
            double unit = View(editor).PixelsToUnits(1);
            Near(40, editor.Origin.X, unit);
            Near(60, editor.Origin.Y, unit);

            // A name is looked up among the points: an unknown one picks nothing.
            this.Point("P1", 10, 20);
            editor = this.Editor();
            Assert.Equal(DialogResult.Cancel, this.RunPage(editor, PageKind.Location, Type(editor, "NOPE")));
            editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Location, Type(editor, " P1 ")));
            Assert.Equal(10, editor.Origin.X);
            Assert.Equal(20, editor.Origin.Y);
        }
    }
}

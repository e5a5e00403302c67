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
    public class CoordinateEditorTests : HubTest
    {
        private readonly Queue<int> choices = new Queue<int>();
        private readonly Func<string, string, string[], int> keptChoice = Logger.Choice;
        private readonly List<string[]> menus = new List<string[]>();
        private readonly DataImporter context;

        public CoordinateEditorTests()
            : base("A20-")
        {
            Logger.Choice = (text, caption, answers) => { this.menus.Add(answers); return this.choices.Count > 0 ? this.choices.Dequeue() : -1; };
            this.context = new DataImporter(this.folder);
            Assert.True(this.context.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            this.context.Dataset.Bounds = Box(-10, -10, 110, 110);
        }

        public override void Dispose()
        {
            Logger.Choice = this.keptChoice;
            this.context.SaveDrawing();
            base.Dispose();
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
                        this.editor.Close();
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
            // Waits for a tap with no tap or end of the wait still to be taken.
            ItemListView view = View(editor);
            return ScreenBase.ActiveScreen == editor && DialogDriver.Field<bool>(view, "waiting") && !DialogDriver.Field<bool>(view, "pickCancelled") && !DialogDriver.Field<bool>(view, "tapPending");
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

        /// <summary>Notes, once the prompt's value box shows, whether it shows whole: no control
        /// in front of it in the footer covers it.</summary>
        private static Func<bool> BoxShown(CoordinateEditor editor, List<bool> whole)
        {
            return () =>
            {
                ValueField box = DialogDriver.Field<ValueField>(editor, "entryBox");
                if (!Waiting(editor) || box == null || !box.Visible)
                {
                    return false;
                }
                Control.ControlCollection footer = box.Parent.Controls;
                whole.Add(!footer.Cast<Control>().Any(c => c.Visible && footer.GetChildIndex(c) < footer.GetChildIndex(box) && c.Bounds.IntersectsWith(box.Bounds)));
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
                DialogDriver.Type(dialog, "nameBox", name);
                DialogDriver.Call(dialog, "OnOk");
            });
        }

        /// <summary>The point stored under the name, found as the screens find a typed name.</summary>
        private EntryEventArgs Stored(string name)
        {
            EntryEventArgs entry;
            Assert.True(this.context.Project.TryFindByName(name, true, true, out entry), name + " was not stored");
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

        [Fact]
        public void PointPageTakesTheEntryNearTheTapAndPassesAFeatureOver()
        {
            EntryEventArgs p1 = this.Point("P1", 30, 30);
            EntryEventArgs feature = this.Point("F1", 80, 30);
            feature.Filter = FilterKind.Standard;
            CoordinateEditor editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Point, Tap(editor, 30.4, 29.7)));
            Assert.Same(p1, editor.SelectedEntry);

            // A point page passes a feature over: the tap finds nothing and the page waits on,
            // until it is declined; the page for both takes it.
            editor = this.Editor();
            Assert.Equal(DialogResult.Cancel, this.RunPage(editor, PageKind.Point, Tap(editor, 80, 30), Press(editor, "OnNextClick")));
            Assert.Null(editor.SelectedEntry);
            editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.PointOrFeature, Tap(editor, 80, 30)));
            Assert.Same(feature, editor.SelectedEntry);
        }

        [Fact]
        public void TwoPointsPageAndMultiplePointsPageKeepTheirPicks()
        {
            EntryEventArgs p1 = this.Point("P1", 10, 10);
            EntryEventArgs p2 = this.Point("P2", 90, 80);
            CoordinateEditor editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.TwoPoints, Tap(editor, 10, 10), Type(editor, "P2")));
            EntryEventArgs first, second;
            editor.GetSelectedItems(out first, out second);
            Assert.Same(p1, first);
            Assert.Same(p2, second);

            editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.MultiplePoints, Type(editor, "P2"), Type(editor, "P1"), Press(editor, "OnNextClick")));
            int index = 0;
            Assert.Same(p2, editor.GetFirstListItem(ref index));
            Assert.Same(p1, editor.GetNextListItem(ref index));
            Assert.Null(editor.GetNextListItem(ref index));
            Assert.False(p1.Selected || p2.Selected);
        }

        [Fact]
        public void CandidatesPageTakesTheObjectsOfItsKindsAtATapOrInABox()
        {
            ListRecord line = this.Line(false, 0, 0, 100, 0);
            this.Point("P1", 50, 50);
            CircleEntry arc = new CircleEntry { Radius = 10, StartAngle = 0, EndAngle = Math.PI };
            arc.Center = new Point2D(50, 80, 0, false);
            this.context.Aggregator.Entries.Add(arc);

            // The strict page takes one object, tapped.
            CoordinateEditor editor = this.Editor();
            editor.PageIndices = new[] { 205, 203 };
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.CandidatesStrict, Tap(editor, 30, 0)));
            int index = 0;
            Assert.Same(line, editor.GetFirstListItem(ref index));
            Assert.Null(editor.GetNextListItem(ref index));
            Assert.False(line.Selected);

            // The other page goes on: a tap on nothing starts a box, left to right takes what lies
            // wholly inside it (the arc, not the point, whose kind is not asked for); the back key
            // ends the picking.
            editor = this.Editor();
            editor.PageIndices = new[] { 205, 203 };
            Func<bool> back = () => { if (!Waiting(editor)) return false; DialogDriver.Call(editor, "OnScreenKeyDown", editor, new KeyEventArgs(Keys.Escape)); return true; };
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Candidates, Tap(editor, 35, 60), Tap(editor, 65, 95), back));
            index = 0;
            Assert.Same(arc, editor.GetFirstListItem(ref index));
            Assert.Null(editor.GetNextListItem(ref index));
        }

        [Fact]
        public void StepPageGivesTheTappedPosition()
        {
            CoordinateEditor editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Step, Tap(editor, 70, 20)));
            double unit = View(editor).PixelsToUnits(1);
            Near(70, editor.Origin.X, unit);
            Near(20, editor.Origin.Y, unit);
            editor = this.Editor();
            Assert.Equal(DialogResult.Cancel, this.RunPage(editor, PageKind.Step, Press(editor, "OnNextClick")));
        }

        private ListRecord Line(bool completed, params double[] xy)
        {
            ListRecord line = new ListRecord { Completed = completed };
            for (int i = 0; i + 1 < xy.Length; i += 2)
            {
                line.Add(new PathSegment { Center = new Point2D(xy[i], xy[i + 1], 0, false) });
            }
            (completed ? this.context.Project.Records : this.context.Project.Batches).Add(line);
            return line;
        }

        // The tools

        [Fact]
        public void CommandMenuOffersTheBasicSetToAnUnlicensedRun()
        {
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(0));
            Assert.Equal(4, this.menus.Single().Length);
        }

        [Fact]
        public void TwoCirclesGiveTheCrossingPickedSideWhichIsStored()
        {
            this.Point("1", 0, 0);
            this.Point("2", 8, 0);
            this.context.Items2.LastPoint.PointName = "2";
            this.choices.Enqueue(1); // the command menu's second entry: two circles
            CoordinateEditor editor = this.Editor();
            string offered = null;
            List<bool> whole = new List<bool>();
            // Cancel at the choice of crossing asks the second radius again.
            this.Run(editor, Key(0),
                Type(editor, "1"), BoxShown(editor, whole), Type(editor, "5"), Type(editor, "2"), Type(editor, "9"), Press(editor, "OnCancelClick"), Type(editor, "5"),
                Tap(editor, 4, -3.5), Press(editor, "OnStartClick"), On<Snapshot>(dialog =>
                {
                    offered = DialogDriver.Field<InputBox>(dialog, "nameBox").Text;
                    DialogDriver.Call(dialog, "OnOk");
                }));
            // The radius box is not hidden behind the prompt's label.
            Assert.Equal(new[] { true }, whole);
            // Offered the name after the last point's, the crossing is a point of the drawing at
            // once, and the next store offers the name after it.
            Assert.Equal("3", offered);
            EntryEventArgs crossing = this.Stored("3");
            Near(4, crossing.Position.X);
            Near(-3, crossing.Position.Y);
            Assert.Equal(FilterKind.Standard, crossing.Filter);
            Assert.Equal("4", this.context.NextPointName());
        }

        [Fact]
        public void CirclesThatDoNotMeetStoreNothing()
        {
            this.Point("P1", 0, 0);
            this.Point("P2", 8, 0);
            this.choices.Enqueue(1);
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(0), Type(editor, "P1"), Type(editor, "1"), Type(editor, "P2"), Type(editor, "1"));
            Assert.Equal(2, this.context.Project.Layers.Count); // P1 and P2
        }

        [Fact]
        public void AngleToolShowsTheAngleTurnedFromTheFirstPointToTheSecondAndItsReflex()
        {
            this.Point("S", 0, 0);
            this.Point("A", 10, 0);
            this.Point("B", 0, 10);
            List<string> shown = new List<string>();
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(3), Type(editor, "S"), Type(editor, "A"), Type(editor, "B"), Read(shown), Press(editor, "OnNextClick"));
            DocumentModel profile = this.context.Profile;
            Func<double, string> angle = a => global::App.Geometry.FormatAngle(a, profile.Headings.AngleUnit, profile.Headings.AngleFormat, (int)profile.Metrics.Precision, true, true);
            Assert.Equal("[175.205]" + angle(1.5 * Math.PI), shown[0]);
            Assert.Equal("[175.101]" + angle(0.5 * Math.PI), shown[1]);
        }

        [Fact]
        public void AreaToolClosesOnTheFirstPointAndShowsAreaAndLength()
        {
            this.Point("A", 0, 0);
            this.Point("B", 10, 0);
            this.Point("C", 10, 10);
            List<string> shown = new List<string>();
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(4), Type(editor, "A"), Type(editor, "B"), Type(editor, "C"), Type(editor, "A"), Read(shown));
            DocumentModel profile = this.context.Profile;
            Assert.Equal("[175.111]" + global::App.Geometry.FormatArea(50, profile.Headings.LengthUnit, (int)profile.Metrics.AreaDecimals, true), shown[0]);
            Assert.Equal("[175.112]" + global::App.Geometry.FormatLength(20 + Math.Sqrt(200), profile.Headings.LengthUnit, (int)profile.Metrics.LengthDecimals, true), shown[1]);
        }

        [Fact]
        public void RotationOrientsTheStationOnThePickedPointAndRefusesTheStationItself()
        {
            this.Point("S", 20, 20);
            this.Point("T", 30, 20);
            CoordinateEditor editor = this.Editor();
            List<string> shown = new List<string>();
            this.Run(editor, Key(5), Type(editor, "S"), Tap(editor, 30, 20), Confirm(shown));
            FrameDecoder setup = this.context.Channel;
            Near(Math.PI / 2, setup.Orientation);
            Assert.Equal("S", setup.StationName);
            Assert.Equal(20, setup.Origin.X);
            Assert.True(setup.IsActive);
            Assert.Equal("[175.110]" + this.context.Items2.FormatAngle(Math.PI / 2), shown[0]);

            this.Point("U", 20, 20);
            setup.Orientation = 1;
            editor = this.Editor();
            this.Run(editor, Key(5), Type(editor, "T"), Type(editor, "T"));
            editor = this.Editor();
            this.Run(editor, Key(5), Type(editor, "S"), Tap(editor, 20, 20));
            Assert.Contains("[175.100]", this.messages);
            Assert.Equal(1, setup.Orientation);
        }

        [Fact]
        public void CircleByRadiusTakesATypedRadiusOrASecondPointAndRefusesAWrongOne()
        {
            EntryEventArgs centre = this.Point("C", 50, 50);
            this.Point("R", 53, 54);
            this.choices.Enqueue(0); // the circles menu: centre and radius
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(6),
                Type(editor, "C"), Type(editor, "7.5"),
                Type(editor, "C"), Type(editor, "R"),
                Type(editor, "C"), Type(editor, "abc"),
                Press(editor, "OnNextClick"));
            PointEntry[] circles = this.context.Aggregator.Entries.OfType<PointEntry>().ToArray();
            Assert.Equal(2, circles.Length);
            Assert.Equal(new[] { 7.5, 5.0 }, circles.Select(c => c.Radius));
            Assert.All(circles, c => Assert.Equal(50, c.Center.X));
            Assert.Equal(centre.Id, circles[0].Group);
            Assert.Equal(new[] { "[175.41]" }, this.messages);
        }

        [Fact]
        public void MeasuringPromptGivesTheTappedDistanceInMetresWithFeetShown()
        {
            this.context.Items2.Headings.LengthUnit = 1;
            CoordinateEditor editor = this.Editor();
            object[] args = { "", global::App.ErrorCode.Standard, 0d, true, new Point2D(20, 20, 0, false) };
            this.Run(editor, e => DialogDriver.Call(e, "PromptForPoint", args), Tap(editor, 20, 30), Press(editor, "OnStartClick"));
            Near(10, (double)args[2], View(editor).PixelsToUnits(1));
        }

        [Fact]
        public void CircleAndArcThroughThreePoints()
        {
            this.Point("A", 10, 0);
            this.Point("B", 0, 10);
            this.Point("C", -10, 0);
            this.choices.Enqueue(1); // the circles menu: through three points
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(6), Type(editor, "A"), Type(editor, "B"), Type(editor, "C"), Press(editor, "OnNextClick"));
            PointEntry circle = this.context.Aggregator.Entries.OfType<PointEntry>().Single();
            Near(0, circle.Center.X);
            Near(0, circle.Center.Y);
            Near(10, circle.Radius);

            // The arc from the first point through the second to the third turns counterclockwise
            // here, from angle 0 to pi.
            this.choices.Enqueue(4); // the other constructions: arcs
            editor = this.Editor();
            this.Run(editor, Key(7), Type(editor, "A"), Type(editor, "B"), Type(editor, "C"), Press(editor, "OnNextClick"));
            CircleEntry arc = this.context.Aggregator.Entries.OfType<CircleEntry>().Single();
            Near(10, arc.Radius);
            Assert.False(arc.Clockwise);
            Near(0, arc.StartAngle);
            Near(Math.PI, arc.EndAngle);
            Near(10 * Math.PI, arc.GetLength());
        }

        [Fact]
        public void TypedPointIsStoredAndAWrongCoordinateOrATakenNameIsRefused()
        {
            this.Point("P1", 0, 0);
            this.choices.Enqueue(0); // the other constructions: points, typed
            CoordinateEditor editor = this.Editor();
            string offered = null;
            this.Run(editor, Key(7),
                On<Picker>(dialog => { DialogDriver.Type(dialog, "nameBox", "P1"); DialogDriver.Type(dialog, "eastBox", "12,5"); DialogDriver.Type(dialog, "northBox", "7"); DialogDriver.Call(dialog, "OnOk"); }),
                On<Picker>(dialog => { DialogDriver.Type(dialog, "nameBox", "N1"); DialogDriver.Type(dialog, "eastBox", "x"); DialogDriver.Call(dialog, "OnOk"); }),
                On<Picker>(dialog => { DialogDriver.Type(dialog, "eastBox", "12,5"); DialogDriver.Type(dialog, "heightBox", "101.25"); DialogDriver.Call(dialog, "OnOk"); }),
                On<Picker>(dialog => { offered = DialogDriver.Field<InputBox>(dialog, "nameBox").Text; dialog.Close(); }));
            Assert.Equal(new[] { "[177.8]", "[177.9]" }, this.messages);
            Assert.Equal("N2", offered); // the next point is offered the name after the one stored
            EntryEventArgs point = this.context.Project.Points.Cast<EntryEventArgs>().Single(p => p.Name != "P1"); // P1 was there before
            Assert.Equal("N1", point.Name);
            Assert.Equal(12.5, point.Position.X);
            Assert.Equal(7, point.Position.Y);
            Assert.Equal(101.25, point.Position.Z.Value);
            Assert.Equal(FilterKind.Points, point.Filter);
            Assert.Equal(point.Number, this.context.Items2.Counter.LastNumber);
            Assert.NotEqual(0L, point.Timestamp); // written to the drawing
        }

        [Fact]
        public void LineRecordTakesItsPickedVerticesAndAnEmptyItemIsRefused()
        {
            EntryEventArgs a = this.Point("A", 0, 0);
            this.Point("B", 30, 0);
            new NavigationForm(this.context).Dispose(); // the hub's options say how records are named
            this.choices.Enqueue(2); // the other constructions: line records
            this.choices.Enqueue(0); // picked interactively
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(7),
                On<PromptDialog>(dialog => { DialogDriver.Type(dialog, "itemBox", " "); DialogDriver.Call(dialog, "OnOk"); }),
                On<PromptDialog>(dialog => { DialogDriver.Type(dialog, "itemBox", "ROAD"); DialogDriver.Type(dialog, "nameBox", "R1"); DialogDriver.Call(dialog, "OnOk"); }),
                Type(editor, "A"), Type(editor, "B"), Tap(editor, 30, 40), Press(editor, "OnNextClick"));
            Assert.Equal(new[] { "[176.4]" }, this.messages);
            ListRecord record = this.context.Project.Records.Cast<ListRecord>().Single();
            Assert.Equal("ROAD", record.Item);
            Assert.Equal(301, record.GetKind());
            Assert.Equal(3, record.PointCount);
            Assert.Equal(a.Id, ((PathSegment)record.Points[0]).Flags);
            Assert.Equal("A", ((NamedFieldValue)record.Points[0]).Label);
            Near(30 + 40, record.GetLength(), View(editor).PixelsToUnits(2));
        }

        [Fact]
        public void LineRecordMadeOnTheMapIsABranchOfTheStationingDialogBeforeAndAfterSaving()
        {
            this.Point("A", 0, 0);
            this.Point("B", 30, 0);
            this.choices.Enqueue(2); // the other constructions: line records
            this.choices.Enqueue(0); // picked interactively
            CoordinateEditor editor = this.Editor();
            new NavigationForm(this.context).Dispose(); // the hub's options: records take the name typed
            this.Run(editor, Key(7),
                On<PromptDialog>(dialog => { DialogDriver.Type(dialog, "itemBox", "ROAD"); DialogDriver.Type(dialog, "nameBox", "R1"); DialogDriver.Call(dialog, "OnOk"); }),
                Type(editor, "A"), Type(editor, "B"), Press(editor, "OnNextClick"));
            Assert.Equal(new[] { "R1" }, Branches(this.context));
            this.context.SaveDrawing();

            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            Assert.Equal(new[] { "R1" }, Branches(reopened));
            reopened.SaveDrawing();
        }

        /// <summary>The branches the stationing dialog offers on the hub made over context.</summary>
        private static string[] Branches(DataImporter context)
        {
            new NavigationForm(context).Dispose();
            using (EmailEntryDialog dialog = new EmailEntryDialog(context))
            {
                return DialogDriver.Field<ComboBox>(dialog, "cboBranch").Items.Cast<object>().Select(item => item.ToString()).ToArray();
            }
        }

        [Fact]
        public void NameLabelsAreWrittenAtThePickedPointsWithTheirPrefixAndSuffix()
        {
            this.Point("A", 5, 5);
            this.context.Dataset.Prefix = "<";
            this.choices.Enqueue(3); // the other constructions: name labels
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(7),
                Type(editor, "A"), On<NameDialog>(dialog => { DialogDriver.Type(dialog, "nameBox", " Gate "); DialogDriver.Type(dialog, "suffixBox", ">"); DialogDriver.Call(dialog, "OnOk"); }),
                Type(editor, "A"), On<NameDialog>(dialog => DialogDriver.Call(dialog, "OnOk")),
                Press(editor, "OnNextClick"));
            NameRecord label = this.context.Aggregator.Entries.OfType<NameRecord>().Single();
            Assert.Equal("<Gate>", label.Label);
            Assert.Equal(5, label.Position.X);
            Assert.Equal(">", this.context.Dataset.Suffix);
        }

        [Fact]
        public void RectangleFromCornerHeadingLengthAndWidthOnThePickedSide()
        {
            EntryEventArgs a = this.Point("A", 0, 0);
            a.Id = 17;
            this.Point("B", 10, 0);
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(8),
                Type(editor, "A"), Type(editor, "B"), Type(editor, "10"), Type(editor, "4"),
                Press(editor, "OnStartClick"), Tap(editor, 5, -2), Press(editor, "OnStartClick"),
                Press(editor, "OnNextClick"));
            ListRecord outline = this.context.Project.Batches.Cast<ListRecord>().Single();
            Assert.Equal(205, outline.GetKind());
            Assert.True(outline.IsClosed);
            double[][] corners = outline.Points.Cast<PathSegment>().Select(p => new[] { Math.Round(p.Center.X, 9), Math.Round(p.Center.Y, 9) }).ToArray();
            Assert.Equal(new[] { new[] { 0.0, 0.0 }, new[] { 10.0, 0.0 }, new[] { 10.0, -4.0 }, new[] { 0.0, -4.0 }, new[] { 0.0, 0.0 } }, corners);
            // The corners are stored as points; the first, picked on A, stays tied to it.
            Assert.Equal(17u, outline.Points.Cast<PathSegment>().First().Flags);
            Assert.Equal(17u, outline.Points.Cast<PathSegment>().Last().Flags);
            double area, length;
            Measurement height;
            Point2D centre;
            Assert.True(outline.TryGetMeasures(out area, out length, out height, out centre));
            Near(40, area);
            Near(28, length);
        }

        [Fact]
        public void RectangleReadsATypedHeadingAsItShowsIt()
        {
            // Shown from north clockwise (AngleOrigin 1), 90 is east: the length goes along x.
            this.Point("A", 0, 0);
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(8),
                Type(editor, "A"), Type(editor, "90"), Type(editor, "10"), Type(editor, "4"),
                Press(editor, "OnNextClick"), Tap(editor, 5, 2), Press(editor, "OnStartClick"), Press(editor, "OnNextClick"));
            ListRecord outline = this.context.Project.Batches.Cast<ListRecord>().Single();
            double[][] corners = outline.Points.Cast<PathSegment>().Select(p => new[] { Math.Round(p.Center.X, 9), Math.Round(p.Center.Y, 9) }).ToArray();
            Assert.Equal(new[] { new[] { 0.0, 0.0 }, new[] { 10.0, 0.0 }, new[] { 10.0, 4.0 }, new[] { 0.0, 4.0 }, new[] { 0.0, 0.0 } }, corners);
        }

        [Fact]
        public void RouteCaptureGivesTheCentreOfTwoChordsWhichIsStored()
        {
            this.Point("P", 60, 50);
            this.Point("Q", 50, 60);
            this.Point("R", 40, 50);
            this.Point("S", 56, 58);
            this.choices.Enqueue(2); // the command menu's third entry: route capture
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(0),
                Type(editor, "P"), Type(editor, "Q"), Type(editor, "R"), Type(editor, "S"),
                Press(editor, "OnStartClick"), Store("M"));
            EntryEventArgs centre = this.Stored("M");
            Near(50, centre.Position.X);
            Near(50, centre.Position.Y);
        }

        [Fact]
        public void LoadedObjectsBecomeTheSelectionAndADeclinedLoadLetsThemGo()
        {
            ListRecord line = this.Line(true, 0, 0, 100, 0);
            CoordinateEditor editor = this.Editor();
            Func<bool> back = () => { if (!Waiting(editor)) return false; DialogDriver.Call(editor, "OnScreenKeyDown", editor, new KeyEventArgs(Keys.Escape)); return true; };
            this.choices.Enqueue(0); // the command menu's first entry: load
            this.Run(editor, Key(0), Tap(editor, 50, 0), back, Press(editor, "OnNextClick"));
            Assert.Empty(this.context.Project.Selections);
            Assert.False(line.Selected);

            editor = this.Editor();
            this.choices.Enqueue(0);
            this.Run(editor, Key(0), Tap(editor, 50, 0), back, Press(editor, "OnStartClick"));
            Assert.Same(line, this.context.Project.Selections.Cast<object>().Single());
            Assert.False(line.Selected);
        }

        [Fact]
        public void SnapMenuMakesAPickSnapToThePointNearTheTap()
        {
            this.Point("P", 40.25, 60.5);
            this.choices.Enqueue(3); // the command menu's fourth entry: snapping
            this.choices.Enqueue(1); // to the points
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(0));
            Assert.Equal(DataImporter.SnapToPoints, this.context.Dataset.SnapTargets);

            editor = this.Editor();
            Assert.Equal(DialogResult.OK, this.RunPage(editor, PageKind.Location, Tap(editor, 40.5, 60)));
            Assert.Equal(40.25, editor.Origin.X);
            Assert.Equal(60.5, editor.Origin.Y);
        }

        [Fact]
        public void DetailsOfACircleShowItsRadiusAreaAndPerimeterAndOfAnArcItsLength()
        {
            PointEntry circle = new PointEntry { Radius = 3 };
            circle.Center = new Point2D(50, 50, 0, false);
            this.context.Aggregator.Entries.Add(circle);
            CircleEntry arc = new CircleEntry { Radius = 10, StartAngle = 0, EndAngle = Math.PI };
            arc.Center = new Point2D(20, 20, 0, false);
            this.context.Aggregator.Entries.Add(arc);
            List<string> shown = new List<string>();
            CoordinateEditor editor = this.Editor();
            Func<bool> back = () => { if (!Waiting(editor)) return false; DialogDriver.Call(editor, "OnScreenKeyDown", editor, new KeyEventArgs(Keys.Escape)); return true; };
            this.Run(editor, Key(1), Tap(editor, 53, 50), Read(shown), Tap(editor, 20, 30), Read(shown), back);
            DocumentModel profile = this.context.Profile;
            Assert.Contains("[175.127]" + global::App.Geometry.FormatArea(9 * Math.PI, profile.Headings.LengthUnit, (int)profile.Metrics.AreaDecimals, true), shown);
            Assert.Contains("[175.128]" + global::App.Geometry.FormatLength(6 * Math.PI, profile.Headings.LengthUnit, (int)profile.Metrics.LengthDecimals, true), shown);
            Assert.Contains("[175.123]" + global::App.Geometry.FormatLength(10 * Math.PI, profile.Headings.LengthUnit, (int)profile.Metrics.LengthDecimals, true), shown);
            Assert.False(circle.Selected);
        }

        [Fact]
        public void ZoomWindowShowsTheTwoCornersPicked()
        {
            CoordinateEditor editor = this.Editor();
            this.Run(editor, Key(2), Tap(editor, 20, 20), Tap(editor, 40, 30));
            global::App.Resources.BoundingBox shown = View(editor).GetVisibleBounds();
            double unit = View(editor).PixelsToUnits(1);
            Assert.True(shown.MinX <= 20 + unit && shown.MaxX >= 40 - unit && shown.MinY <= 20 + unit && shown.MaxY >= 30 - unit);
            Assert.True(shown.MaxX - shown.MinX < 30);
        }

        [Fact]
        public void MapOpensOnPointsAddedAfterItsViewWasStored()
        {
            this.Point("1", 503767.178, 5262841.079);
            this.Point("2", 503773.178, 5262836.079);
            CoordinateEditor editor = this.Editor();
            this.Run(editor, e => { });
            global::App.Resources.BoundingBox shown = View(editor).GetVisibleBounds();
            Assert.True(shown.MinX < 503767.178 && shown.MaxX > 503773.178 && shown.MinY < 5262836.079 && shown.MaxY > 5262841.079);
        }

        [Fact]
        public void HubMapRowsOpenTheScreen()
        {
            NavigationForm hub = new NavigationForm(this.context);
            List<Type> opened = new List<Type>();
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += delegate
                {
                    Form shown = ScreenBase.ActiveScreen;
                    if (shown is CoordinateEditor && shown.Visible)
                    {
                        opened.Add(shown.GetType());
                        shown.Close();
                    }
                };
                closer.Start();
                hub.Shown += delegate
                {
                    foreach (int page in new[] { 2, 3 })
                    {
                        DialogDriver.Call(hub, "ShowPage", page);
                        hub.OpenRow(0);
                    }
                    hub.Close();
                };
                ScreenBase.ShowModal(hub);
            }
            Assert.Equal(2, opened.Count);
        }

        // The rules the tools rest on

        [Fact]
        public void PathsMeasureAndDivideAlongStraightAndRoundPieces()
        {
            // From (0,0) east to (10,0), then a half circle of radius 5 counterclockwise to (10,10).
            ListRecord line = this.Line(true, 0, 0, 10, 0, 10, 10);
            ((PathSegment)line.Points[1]).Radius = 5;
            Near(10 + 5 * Math.PI, line.GetLength());
            Point2D point;
            Assert.True(line.PointAtStation(10 + 2.5 * Math.PI, out point)); // a quarter turn on
            Near(15, point.X);
            Near(5, point.Y);

            ArrayList parts = new ArrayList();
            ListRecord straight = this.Line(true, 0, 0, 12, 0);
            Assert.True(straight.DivideIntoParts(4, parts));
            Assert.Equal(new[] { 0.0, 3, 6, 9, 12 }, parts.Cast<Point2D>().Select(p => Math.Round(p.X, 9)));
            Assert.False(straight.DivideIntoParts(0, parts));
            parts.Clear();
            Assert.True(straight.DivideByDistance(5, parts));
            Assert.Equal(new[] { 0.0, 5, 10, 12 }, parts.Cast<Point2D>().Select(p => Math.Round(p.X, 9)));
            Assert.False(straight.DivideByDistance(0, parts));
            Assert.False(new EntryEventArgs().DivideIntoParts(2, parts));
        }

        [Fact]
        public void PointAtDistanceIsMeasuredFromTheNearerEndAndStoredAsAVertex()
        {
            ListRecord line = this.Line(true, 0, 0, 20, 0, 20, 10);
            double x, y;
            Measurement z;
            Assert.True(line.FindPointAtDistance(1, 1, 5, out x, out y, out z, false));
            Assert.Equal(new[] { 5.0, 0 }, new[] { x, y });
            Assert.True(line.FindPointAtDistance(19, 11, 4, out x, out y, out z, true));
            Assert.Equal(new[] { 20.0, 6 }, new[] { x, y });
            Assert.Equal(new[] { 0.0, 20, 20, 20 }, line.Points.Cast<PathSegment>().Select(p => p.Center.X));
            Assert.Equal(6, ((PathSegment)line.Points[2]).Center.Y);
            Near(30, line.GetLength());

            // A distance before the end lies on the line extended.
            IndexedRecordWriter stretch = new IndexedRecordWriter();
            stretch.Start = new Point2D(0, 0, 100, true);
            stretch.End = new Point2D(10, 0, 110, true);
            Assert.True(stretch.FindPointAtDistance(0, 0, -5, out x, out y, out z, false));
            Assert.Equal(-5, x);
            Near(95, z.Value);
        }

        [Fact]
        public void LineSplitsIntoStretchesAndArcsOfTheSameLength()
        {
            ListRecord line = this.Line(true, 0, 0, 10, 0, 10, 10);
            ((PathSegment)line.Points[1]).Radius = -5;
            List<BrushTool> routes = line.GetRoutes();
            Assert.IsType<IndexedRecordWriter>(routes[0]);
            CircleEntry arc = Assert.IsType<CircleEntry>(routes[1]);
            Assert.True(arc.Clockwise);
            Near(5, arc.Radius);
            Near(line.GetLength(), routes.Sum(r => r.GetLength()));
            Assert.Equal(new[] { 200, 203 }, routes.Select(r => r.GetKind()));
        }

        [Fact]
        public void ArcsTurnFromStartToEndInTheirDirection()
        {
            CircleEntry arc = new CircleEntry { Radius = 2, StartAngle = 0, EndAngle = Math.PI / 2 };
            Near(Math.PI / 2, arc.Sweep);
            Near(Math.PI, arc.GetLength());
            arc.Clockwise = true;
            Near(-1.5 * Math.PI, arc.Sweep);
            Near(3 * Math.PI, arc.GetLength());
            arc.EndAngle = 0;
            Near(-2 * Math.PI, arc.Sweep);
        }

        [Fact]
        public void AnArcTooSmallToStray1CmIsExportedAsOneChord()
        {
            PathSegment start = new PathSegment { Center = new Point2D(0, 0, 0, false), Radius = 0.004 };
            PathSegment end = new PathSegment { Center = new Point2D(0.006, 0, 0, false) };
            // A full buffer stops an export that never ends.
            MemoryStream bytes = new MemoryStream(new byte[4096]);
            using (StreamWriter writer = new StreamWriter(bytes))
            {
                end.ExportArc(start, writer, "L", false, this.context);
            }
            Assert.Single(System.Text.Encoding.UTF8.GetString(bytes.ToArray()).Split('\n'), line => line.TrimEnd('\r') == "L");
        }

        [Fact]
        public void BoxesPickByWindowOrCrossingAndOnlyTheKindsAsked()
        {
            ListRecord line = this.Line(false, 0, 0, 100, 0);
            EntryEventArgs point = this.Point("P", 10, 10);
            EntryEventArgs hidden = this.Point("H", 12, 12);
            hidden.IsVisible = false;
            ArrayList found = new ArrayList();
            using (ItemListView view = new ItemListView(OptionLimit.None, PlotUnit.Meter))
            {
                this.context.CollectItems(false, true, true, new[] { 205, 300 }, Box(5, -5, 20, 20), BinaryTextSetting.Window, view, found);
                Assert.Same(point, found.Cast<object>().Single());
                found.Clear();
                this.context.CollectItems(false, true, true, new[] { 205, 300 }, Box(5, -5, 20, 20), BinaryTextSetting.Crossing, view, found);
                Assert.Equal(new object[] { point, line }, found.Cast<object>().OrderBy(o => o is ListRecord));
                Assert.True(line.Selected);
                this.context.CollectItems(false, true, false, new[] { 300 }, Box(5, -5, 20, 20), BinaryTextSetting.Crossing, view, found);
                Assert.Contains(hidden, found.Cast<object>());
                this.context.Discard(view, found);
                Assert.False(line.Selected || point.Selected);
            }
        }

        [Fact]
        public void TapsSnapToTheNearestTargetWithinTolerance()
        {
            ListRecord line = this.Line(false, 0, 0, 100, 0);
            EntryEventArgs point = this.Point("P", 50, 3);
            BrushTool snapped;
            double x = 49, y = 1;
            Measurement z = default(Measurement);
            Emphasis emphasis = Emphasis.Invalid;
            Assert.False(this.context.TrySnap(null, 0, ref x, ref y, ref z, ref emphasis, 5, out snapped));
            Assert.True(this.context.TrySnap(null, DataImporter.SnapToPoints | DataImporter.SnapToLines, ref x, ref y, ref z, ref emphasis, 5, out snapped));
            Assert.Equal(new[] { 49.0, 0 }, new[] { x, y }); // the line is nearer than the point
            Assert.Same(line, snapped);
            Assert.Equal(Emphasis.Default, emphasis);
            x = 98;
            y = 1;
            Assert.True(this.context.TrySnap(null, DataImporter.SnapToVertices, ref x, ref y, ref z, ref emphasis, 5, out snapped));
            Assert.Equal(new[] { 100.0, 0 }, new[] { x, y });
            Assert.Equal(Emphasis.Strong, emphasis);
            x = 60;
            Assert.False(this.context.TrySnap(null, DataImporter.SnapToPoints, ref x, ref y, ref z, ref emphasis, 5, out snapped));
        }

        [Fact]
        public void NearestEntryIsTheOneWithinToleranceOrAZoomWhenSeveralAre()
        {
            EntryEventArgs a = this.Point("A", 10, 10);
            this.Point("B", 12, 10);
            bool zoom;
            global::App.Resources.BoundingBox bounds;
            Assert.Same(a, this.context.Project.FindNearest(9, 10, 1.5, true, true, out zoom, out bounds));
            Assert.False(zoom);
            Assert.Null(this.context.Project.FindNearest(11, 10, 3, true, true, out zoom, out bounds));
            Assert.True(zoom);
            Assert.Equal(new[] { 10.0, 12 }, new[] { bounds.MinX, bounds.MaxX });
            Assert.Null(this.context.Project.FindNearest(30, 30, 3, true, true, out zoom, out bounds));
            Assert.Null(this.context.Project.FindNearest(9, 10, 1.5, false, true, out zoom, out bounds));
        }

        [Fact]
        public void ConstructionsAndStoredPointsComeBackWithTheDrawing()
        {
            PointEntry circle = new PointEntry { Radius = 4, Group = 7 };
            circle.Center = new Point2D(1, 2, 0, false);
            circle.Bind(this.context.Store);
            this.context.Aggregator.Entries.Add(circle);
            CircleEntry arc = new CircleEntry { Radius = 3, StartAngle = 1, EndAngle = 2, Clockwise = true, StartGroup = 5 };
            arc.Bind(this.context.Store);
            this.context.Aggregator.Entries.Add(arc);
            NameRecord label = new NameRecord { Prefix = "<", Text = "Gate", Suffix = ">" };
            label.Position = new Point2D(3, 4, 0, false);
            label.Bind(this.context.Store);
            this.context.Aggregator.Entries.Add(label);
            EntryEventArgs layer = new EntryEventArgs { Name = "X1", Filter = FilterKind.Standard };
            this.context.Project.Layers.Add(layer);
            ListRecord record = this.Line(true, 0, 0, 5, 5);
            this.context.SaveDrawing();

            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            Assert.Equal(4, reopened.Aggregator.Entries.OfType<PointEntry>().Single().Radius);
            Assert.Equal(7u, reopened.Aggregator.Entries.OfType<PointEntry>().Single().Group);
            CircleEntry arcBack = reopened.Aggregator.Entries.OfType<CircleEntry>().Single();
            Assert.Equal(new[] { 3.0, 1, 2 }, new[] { arcBack.Radius, arcBack.StartAngle, arcBack.EndAngle });
            Assert.True(arcBack.Clockwise);
            Assert.Equal("<Gate>", reopened.Aggregator.Entries.OfType<NameRecord>().Single().Label);
            EntryEventArgs point;
            Assert.True(reopened.Project.TryFindByName("X1", true, true, out point));
            Assert.Equal(2, reopened.Project.Records.Cast<ListRecord>().Single().PointCount);
            reopened.SaveDrawing();
            Assert.True(this.context.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.App
{
    /// <summary>The point editor (PageEditorForm) as the hub's row opens it, driven through its
    /// own handlers: points added through the store-point dialog, renamed, moved and deleted,
    /// and the instrument's reading kept with a point.</summary>
    public class PointEditorTests : HubTest
    {
        public PointEditorTests()
            : base("A21p-")
        {
        }

        protected override DialogResult Answer(MessageBoxButtons buttons)
        {
            return DialogResult.Yes;
        }

        /// <summary>Presses the store-point dialog's OK once the editor opens it (with its name
        /// typed over, where name is given), then runs the editor's handler.</summary>
        private static Snapshot StoreThrough(Form editor, string name)
        {
            Snapshot shown = null;
            Timer ok = new Timer { Interval = 50 };
            ok.Tick += delegate
            {
                Snapshot dialog = ScreenBase.ActiveScreen as Snapshot;
                if (dialog != null && dialog.Visible)
                {
                    ok.Stop();
                    shown = dialog;
                    if (name != null)
                    {
                        DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text = name;
                    }
                    DialogDriver.Call(dialog, "OnOk");
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                }
            };
            ok.Start();
            DialogDriver.Call(editor, "OnFirstButtonClick");
            ok.Dispose();
            return shown;
        }

        private static EntryEventArgs Picked(Form editor)
        {
            return DialogDriver.Field<EntryEventArgs>(editor, "currentSelection");
        }

        private static TextBox Field(Form editor, string name)
        {
            return DialogDriver.Field<TextBox>(editor, name);
        }

        private static void Enter(Form editor, string handler)
        {
            DialogDriver.Call(editor, handler, null, new KeyEventArgs(Keys.Return));
        }

        [Fact]
        public void APointAddedAtTheTappedPlaceIsStoredPickedAndDrawn()
        {
            HubDriver.RunRow(this.folder, 0, 87, delegate(Form editor)
            {
                DataImporter context = NavigationForm.Instance.Importer;
                DialogDriver.Call(editor, "OnItemChanged", 12.5, -4.0);
                Field(editor, "headerStyle").Text = "N1";
                Field(editor, "currentPage").Text = "kerb";
                StoreThrough(editor, null);

                EntryEventArgs entry = (EntryEventArgs)context.Project.Entries[0];
                Assert.Equal("N1", entry.Name);
                Assert.Equal("kerb", entry.Description);
                Assert.True(entry.HasPosition);
                Assert.Equal(12.5, entry.Position.X);
                Assert.Equal(-4.0, entry.Position.Y);
                Assert.Same(entry, Picked(editor));
                DialogDriver.Field<ItemListView>(editor, "pageList").Refresh();
                Assert.Equal(new object[] { entry }, DialogDriver.Field<System.Collections.ArrayList>(editor, "drawnEntries").ToArray());
            });
        }

        [Fact]
        public void RenamingRefusesAnEmptyOrTakenNameAndKeepsTheOldOne()
        {
            HubDriver.RunRow(this.folder, 0, 87, delegate(Form editor)
            {
                DialogDriver.Call(editor, "OnItemChanged", 1.0, 1.0);
                StoreThrough(editor, "A");
                StoreThrough(editor, "B");
                EntryEventArgs b = Picked(editor);
                Assert.Equal("B", b.Name);

                // the message box takes the focus from the name box, whose leaving commits the name
                bool focused = false;
                Logger.Box = (text, caption, buttons, icon) =>
                {
                    this.messages.Add(text);
                    if (focused)
                    {
                        focused = false;
                        DialogDriver.Call(editor, "OnHeaderLostFocus");
                    }
                    return DialogResult.OK;
                };
                foreach (string refused in new[] { " ", "a" })
                {
                    Field(editor, "headerStyle").Text = refused;
                    focused = true;
                    Enter(editor, "OnHeaderKeyDown");
                    Assert.Equal("B", b.Name);
                    Assert.Equal("B", Field(editor, "headerStyle").Text);
                }
                Assert.Equal(2, this.messages.Count);

                Field(editor, "headerStyle").Text = "C";
                Enter(editor, "OnHeaderKeyDown");
                Field(editor, "currentPage").Text = "fence";
                Enter(editor, "OnPageKeyDown");
                Assert.Equal("C", b.Name);
                Assert.Equal("fence", b.Description);
            });
            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            EntryEventArgs stored;
            Assert.True(reopened.Project.TryFindEntry("C", false, true, out stored));
            Assert.Equal("fence", stored.Description);
        }

        [Fact]
        public void ThePickedPointMovesToTheTappedPlaceAndIsDeleted()
        {
            HubDriver.RunRow(this.folder, 0, 87, delegate(Form editor)
            {
                DataImporter context = NavigationForm.Instance.Importer;
                DialogDriver.Call(editor, "OnItemChanged", 1.0, 2.0);
                StoreThrough(editor, "M");
                EntryEventArgs entry = Picked(editor);

                DialogDriver.Call(editor, "OnItemChanged", 30.0, 40.0);
                DialogDriver.Call(editor, "OnPreviousButtonClick");
                Assert.Equal(30.0, entry.Position.X);
                Assert.Equal(40.0, entry.Position.Y);

                DialogDriver.Call(editor, "OnDeleteRequested");
                Assert.Empty(context.Project.Entries);
                Assert.Null(Picked(editor));
            });
        }

        [Fact]
        public void TheInstrumentsReadingIsShownAndKeptWithTheNextPoint()
        {
            using (SerialPeer peer = new SerialPeer(this.folder, "instrument"))
            {
                ConnectionSettings line = new ConnectionSettings();
                line.Port.PortName = peer.ProgramEnd;
                line.Save(new DataImporter(this.folder).SettingsFile);
                HubDriver.RunRow(this.folder, 0, 87, delegate(Form editor)
                {
                    DocumentModel profile = NavigationForm.Instance.Importer.Items2;
                    Assert.True(DialogDriver.Field<ConnectionBase>(editor, "formContext").IsActive);
                    peer.Send(Encoding.ASCII.GetBytes("22.103+03000000 31..00+00010000 \r\n"));
                    Control shown = DialogDriver.Field<Control>(editor, "pageCounter");
                    for (int i = 0; i < 600 && !shown.Visible; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    string reading = profile.FormatDistance(10.0 * Math.Cos(Math.PI / 6)) + " " + profile.FormatHeight(5.0);
                    Assert.Equal(reading, shown.Text);

                    StoreThrough(editor, "R");
                    Assert.Equal(reading, Picked(editor).Description);
                });
            }
        }
    }
}

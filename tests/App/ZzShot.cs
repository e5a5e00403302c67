using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using App;
using Xunit;
namespace Tests.App
{
    public class ZzShot
    {
        [Fact]
        public void Shot()
        {
            string folder = Path.Combine(Path.GetTempPath(), "shot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DataImporter context = new DataImporter(folder);
            context.OpenDrawing(Path.Combine(folder, "D.lseld"));
            foreach (var p in new[] { new[] { 0.0, 0.0 }, new[] { 50.0, 80.0 }, new[] { 100.0, 0.0 } })
            {
                EntryEventArgs e = new EntryEventArgs { Name = "P" + p[0], Filter = FilterKind.Point };
                e.Position = new Point2D(p[0], p[1], 0, false);
                context.Project.Entries.Add(e);
            }
            ListRecord line = new ListRecord();
            foreach (var p in new[] { new[] { 0.0, 0.0 }, new[] { 100.0, 0.0 }, new[] { 50.0, 80.0 } }) line.Add(new PathSegment { Center = new Point2D(p[0], p[1], 0, false) });
            context.Project.Batches.Add(line);
            PointEntry circle = new PointEntry { Radius = 20 }; circle.Center = new Point2D(50, 30, 0, false);
            context.Aggregator.Entries.Add(circle);
            context.Dataset.Bounds.MinX = -10; context.Dataset.Bounds.MinY = -10; context.Dataset.Bounds.MaxX = 110; context.Dataset.Bounds.MaxY = 90;
            CoordinateEditor editor = new CoordinateEditor(context);
            Timer t = new Timer { Interval = 1500 };
            int n = 0;
            t.Tick += delegate {
                Process.Start("import", "-window root /tmp/shots/ce" + n + ".png").WaitForExit();
                n++;
                if (n == 1) { DialogDriver.Call(editor, "RestoreContentPanel", true); DialogDriver.Field<InputBox>(editor, "busyPanel").Visible = true; }
                if (n == 2) { t.Stop(); editor.Close(); }
            };
            editor.Shown += delegate { t.Start(); };
            ScreenBase.ShowModal(editor);
        }
    }
}

using System;
using System.IO;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>DataImporter's storage jobs: importing the entries of another drawing
    /// (LoadSource) and writing what was queued (AddId, Flush).</summary>
    public class DataImporterStorageTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A09-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public DataImporterStorageTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            NavigationForm.Configuration = null;
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void LoadSourceImportsOnlyUndeletedEntriesNotYetThere()
        {
            IPathStream source = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(source.Open(this.folder + "source.lseld", true));
            new EntryEventArgs { Name = "A", Code = "first" }.Save(source);
            new EntryEventArgs { Name = "B", IsDeleted = true }.Save(source);
            new PageRecord { Name = "C" }.Save(source);
            new EntryEventArgs { Name = "A", Code = "second" }.Save(source);
            new EntryEventArgs { Name = "D", Filter = FilterKind.Measured }.Save(source);
            source.Close();

            DataImporter importer = new DataImporter(this.folder);
            NavigationForm.Configuration = importer;
            importer.Dataset.Phase = 4;
            importer.Project.Entries.Add(new EntryEventArgs { Name = "old" });
            importer.FirstStage.FileName = "source.lseld";
            importer.LoadSource();

            // The project is emptied first; later imports come first.
            Assert.Equal(2, importer.Project.Entries.Count);
            EntryEventArgs d = (EntryEventArgs)importer.Project.Entries[0];
            EntryEventArgs a = (EntryEventArgs)importer.Project.Entries[1];
            Assert.Equal("D", d.Name);
            Assert.Equal("A", a.Name);
            Assert.Equal("first", a.Code);
            Assert.Equal(FilterKind.Imported, d.Kind);
            Assert.Equal(0u, d.Id);
            Assert.Equal(0L, d.Timestamp);
            Assert.True(d.IsModified);
            Assert.Equal(4, d.Phase);

            // No source named, or none there: the project is left empty.
            importer.FirstStage.FileName = "missing.lseld";
            importer.LoadSource();
            Assert.Equal(0, importer.Project.Entries.Count);
        }

        [Fact]
        public void AnIdAddedIsRemovedByFlush()
        {
            string drawing = this.folder + "job.lseld";
            DataImporter importer = new DataImporter(this.folder);
            Assert.True(importer.OpenDrawing(drawing));
            EntryEventArgs kept = new EntryEventArgs { Name = "K" };
            EntryEventArgs gone = new EntryEventArgs { Name = "G" };
            importer.Project.Entries.Add(kept);
            importer.Project.Entries.Add(gone);
            importer.SaveDrawing();

            Assert.True(importer.OpenDrawing(drawing));
            EntryEventArgs entry;
            Assert.True(importer.Project.TryFind("G", false, true, out entry));
            importer.AddId(entry.Id);
            importer.Flush();
            Assert.False(importer.Project.TryFind("G", false, false, out entry));
            Assert.True(importer.Project.TryFind("K", false, true, out entry));
            importer.SaveDrawing();

            // Written as deleted, it is not read into the next run.
            DataImporter next = new DataImporter(this.folder);
            Assert.True(next.OpenDrawing(drawing));
            Assert.Equal(1, next.Project.Entries.Count);
            Assert.Equal("K", ((EntryEventArgs)next.Project.Entries[0]).Name);
        }
    }
}

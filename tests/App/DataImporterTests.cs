using System;
using System.IO;
using App;
using Xunit;

namespace Tests.App
{
    public class DataImporterTests : FolderTest
    {
        public DataImporterTests()
            : base("A07-")
        {
        }

        [Fact]
        public void SettingsChangedInOneRunAreThereInTheNext()
        {
            DataImporter first = new DataImporter(this.folder);
            first.Chat.Mode = TransmitMode.Distance;
            first.Chat.UserName = "surveyor";
            first.Chat.Receiver = ReceiverModel.Auto;
            first.Chat.ScaleFactor = 0.9996;
            first.Chat.Flags = Access.Allowed | Access.FullView;
            first.Items2.Headings.LengthUnit = 1;
            first.Items2.Metrics.CoordinateDecimals = 2;
            first.Items2.LastPoint.PointName = "P7";
            first.Chat.Serialize(first.SettingsStore);
            first.Items2.Save(first.SettingsFile);
            first.Dataset = new ClampedSaveRecord();
            first.Dataset.Options = first.Dataset.Options | PaletteStyle.ShowIntro;
            first.Dataset.SelectedTypeId = 2;
            first.Dataset.Save(first.SettingsFile);

            DataImporter next = new DataImporter(this.folder);
            Assert.Equal(TransmitMode.Distance, next.Chat.Mode);
            Assert.Equal("surveyor", next.Chat.UserName);
            Assert.Equal(ReceiverModel.Auto, next.Chat.Receiver);
            Assert.Equal(0.9996, next.Chat.ScaleFactor);
            Assert.Equal(Access.Allowed | Access.FullView, next.Chat.Flags);
            Assert.Equal(1, next.Items2.Headings.LengthUnit);
            Assert.Equal(2, next.Items2.Metrics.CoordinateDecimals);
            Assert.Equal("P8", next.NextPointName());
            Assert.Equal(PaletteStyle.ShowIntro, next.Dataset.Options & PaletteStyle.ShowIntro);
            Assert.Equal(2, next.Dataset.SelectedTypeId);
        }

        [Fact]
        public void SavingOneChapterKeepsTheOthers()
        {
            DataImporter first = new DataImporter(this.folder);
            first.Chat.ServerName = "127.0.0.1";
            first.Chat.Save(first.SettingsPath);
            first.Items2.Metrics.LengthDecimals = 1;
            first.Items2.Save(first.SettingsFile);
            first.Chat.Topmost = true;
            first.Chat.Save(first.SettingsPath);

            DataImporter next = new DataImporter(this.folder);
            Assert.Equal(1, next.Items2.Metrics.LengthDecimals);
            Assert.Equal("127.0.0.1", next.Chat.ServerName);
            Assert.True(next.Chat.Topmost);
        }

        [Fact]
        public void DamagedSettingsFileStartsWithTheDefaults()
        {
            File.WriteAllText(Path.Combine(this.folder, DataImporter.SettingsFileName), "<Settings><ChatHandler ScaleFactor=\"fast\" Timeout=\"45\"/><Doc");
            DataImporter importer = new DataImporter(this.folder);
            Assert.Equal(1d, importer.Chat.ScaleFactor);
            Assert.Equal(30, importer.Chat.Timeout);

            File.WriteAllText(importer.SettingsFile, "<Settings><ChatHandler ScaleFactor=\"fast\" Timeout=\"45\"/></Settings>");
            importer = new DataImporter(this.folder);
            Assert.Equal(1d, importer.Chat.ScaleFactor);
            Assert.Equal(45, importer.Chat.Timeout);
        }

        [Fact]
        public void LengthsGoToTheDisplayUnitAndBack()
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.Items2.Headings.LengthUnit = 1;
            Assert.Equal(1d, importer.UserSession.ToDisplayUnits(0.3048), 12);
            Assert.Equal(0.3048, importer.Chat.ToInternal(1d), 12);
            Assert.Equal(123.456, importer.UserSession.ToInternal(importer.UserSession.ToDisplayUnits(123.456)), 9);

            importer.Items2.Metrics.CoordinateDecimals = 3;
            string text = global::App.Geometry.FormatLength(1000d, importer.Items2.Headings.LengthUnit, importer.Items2.Metrics.CoordinateDecimals, false);
            bool invalid;
            Assert.Equal(1000d, global::App.Geometry.ParseLength(text, importer.Items2.Headings.LengthUnit, out invalid), 3);
            Assert.False(invalid);
            Assert.Equal(text + " " + Strings.Get(100402), importer.Items2.FormatCoordinate(1000d));
        }

        [Theory]
        [InlineData("P009", "P010")]
        [InlineData("Tree", "Tree1")]
        public void NextNameStepsTheTrailingNumber(string last, string next)
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.Items2.LastPoint.PointName = last;
            importer.Items2.Defaults.LastLayerName = last;
            Assert.Equal(next, importer.GetNextPointName());
            Assert.Equal(next, importer.GetDefaultLayerName());
        }

        [Fact]
        public void CyclerStepsBothWaysAndStopsAtZero()
        {
            ValueCycler cycler = new DataImporter(this.folder).ValueCycler;
            Assert.Equal("A10", cycler.Next("A9"));
            Assert.Equal("A9", cycler.Previous("A10"));
            Assert.Equal("A009", cycler.Previous("A010"));
            Assert.Equal("", cycler.Previous("A0"));
            Assert.Equal("", cycler.Next("North"));
        }

        [Fact]
        public void UniqueNamesSkipEveryNameInUse()
        {
            DataImporter importer = new DataImporter(this.folder);
            foreach (string name in new string[] { "P1", "p2", "P4" })
            {
                EntryEventArgs point = new EntryEventArgs();
                point.Name = name;
                importer.Project.Points.Insert(0, point);
            }
            EntryEventArgs deleted = new EntryEventArgs();
            deleted.Name = "P3";
            deleted.IsDeleted = true;
            importer.Project.Points.Insert(0, deleted);
            EntryEventArgs entry = new EntryEventArgs();
            entry.Name = "E7";
            importer.Project.Entries.Insert(0, entry);

            Assert.Equal("P3", importer.GetUniqueName("P1"));
            Assert.Equal("P5", importer.GetUniqueName("P5"));
            Assert.Equal("E8", importer.MakeUniqueName("E7"));
            // points and entries are one list (the drawing's records 300)
            Assert.Equal("P3", importer.MakeUniqueName("P1"));
        }
    }
}

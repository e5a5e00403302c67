using App.Resources;
using Xunit;

namespace Tests.AppResources
{
    public class AppResourcesTests
    {
        sealed class Source : PlaybackSource
        {
            public long position;
            public ushort step;
            public long mark;
            public override long Position => position;
            public override ushort GetStep() => step;
            public override long GetMark() => mark;
            public override void SetStep(ushort value) => step = value;
            public override void SetMark(long value) => mark = value;
        }

        [Fact]
        public void CheckpointCapturesAllThreeAndAppliesOnlyStepAndMark()
        {
            var source = new Source { position = 120, step = 3, mark = 77 };
            var checkpoint = new Checkpoint(source);
            Assert.Equal(-1, checkpoint.Mark);
            Assert.Equal(0, checkpoint.Step);
            Assert.Equal(0, checkpoint.Position);

            checkpoint.Capture();
            source.position = 500; source.step = 9; source.mark = 1;
            checkpoint.Apply();
            Assert.Equal(3, source.step);
            Assert.Equal(77, source.mark);
            Assert.Equal(500, source.position);
            Assert.Equal(120, checkpoint.Position);

            checkpoint.Reset();
            checkpoint.Apply();
            Assert.Equal(0, source.step);
            Assert.Equal(-1, source.mark);
            Assert.Equal(10, checkpoint.Size);
        }

        [Fact]
        public void IconCatalogueGivesNullOutsideEachList()
        {
            ImageResourceForm catalogue = ImageResourceForm.Instance;
            Assert.Equal(21, catalogue.GetIconList16().Images.Count);
            Assert.NotNull(catalogue.GetIcon16(20));
            Assert.Null(catalogue.GetIcon16(21));
            Assert.NotNull(catalogue.GetIcon48(17));
            Assert.Null(catalogue.GetIcon48(18));
            Assert.Null(catalogue.GetIcon32(-1));
            Assert.Null(catalogue.GetIcon36(10));
            Assert.NotNull(catalogue.GetImage14());
        }
    }
}

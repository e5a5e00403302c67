using System.Drawing;
using System.Resources;
using App;
using Xunit;

namespace Tests.App
{
    public class ImageResourcesTests
    {
        [Fact]
        public void IconGalleryFillsEveryImageListFromItsResourceSet()
        {
            IconGalleryForm gallery = IconGalleryForm.Instance;

            Assert.Equal(46, gallery.GetDefaultImageList().Images.Count);
            Assert.Equal(83, gallery.GetLargeImageList().Images.Count);
            Assert.Equal(51, gallery.GetHugeImageList().Images.Count);
            Assert.Equal(20, gallery.GetImages48List().Images.Count);
            Assert.Equal(new Size(64, 64), gallery.GetHugeImage(50).Size);
            Assert.NotNull(gallery.GetMediumImage(35));
            Assert.Null(gallery.GetMediumImage(36));
        }

        // NavigationForm, CoordinateEditor and ImageResources2 read these sets under these base
        // names, with keys from the Strings stand-in.
        [Theory]
        [InlineData("App.NavigationForm", 86313)]
        [InlineData("App.CoordinateEditor", 1240)]
        [InlineData("[39986]", 40252)]
        public void NamedResourceSetsHoldABitmapForTheKeysTheirReadersUse(string baseName, int id)
        {
            ResourceManager resources = new ResourceManager(baseName, typeof(IconGalleryForm).Assembly);
            Assert.IsType<Bitmap>(resources.GetObject(Strings.Get(id)));
        }
    }
}

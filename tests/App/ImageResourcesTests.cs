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

        [Fact]
        public void ImageResources4GivesTheSharedBlankForEveryKeyWithoutAResource()
        {
            Assert.Same(ImageResources4.Blank, ImageResources4.ImageB01);
            Assert.Same(ImageResources4.Blank, ImageResources4.Image48942);
            Assert.Same(ImageResources4.Blank, ImageResources4.c10f9ee461a123d56c48c98b64b80ceda);
            Assert.Same(ImageResources4.Blank, ImageResources4.ic_22_Trash);
            Assert.Same(ImageResources4.Blank, ImageResources4.Image23);
            Assert.Same(ImageResources4.Blank, ImageResources4.BackImage);
        }

        // NavigationForm, CoordinateEditor and ImageResources2 read these sets under these base
        // names, with keys from the Strings stand-in.
        [Theory]
        [InlineData("App.NavigationForm", 86313)]
        [InlineData("App.NavigationForm", 86524)]
        [InlineData("App.CoordinateEditor", 1240)]
        [InlineData("[39986]", 40252)]
        public void NamedResourceSetsHoldABitmapForTheKeysTheirReadersUse(string baseName, int id)
        {
            ResourceManager resources = new ResourceManager(baseName, typeof(IconGalleryForm).Assembly);
            Assert.IsType<Bitmap>(resources.GetObject(Strings.Get(id)));
        }
    }
}

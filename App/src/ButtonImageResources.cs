using System.Drawing;

namespace App
{
    /// <summary>
    /// The images of the list buttons, each in a wide form (for long captions) and a narrow one.
    /// The art is not shipped: the images come from ImageResources4's manager, which gives its
    /// blank placeholder for them.
    /// </summary>
    internal static class ButtonImageResources
    {
        public static readonly ButtonImage LanguageButton = new ButtonImage("LanguageButton");
    }

    internal sealed class ButtonImage
    {
        private readonly string name;

        public ButtonImage(string name)
        {
            this.name = name;
        }

        public Image GetWideImage()
        {
            return (Image)ImageResources4.ResourceManager.GetObject(this.name + "Wide", ImageResources4.Culture);
        }

        public Image GetNarrowImage()
        {
            return (Image)ImageResources4.ResourceManager.GetObject(this.name + "Narrow", ImageResources4.Culture);
        }
    }
}

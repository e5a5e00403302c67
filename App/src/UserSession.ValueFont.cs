using System.Drawing;
using System.IO;

namespace App
{
    public sealed partial class UserSession
    {
        /// <summary>The font the screens' value buttons and lists show values in.</summary>
        public Font Records { get { return DisplayMetrics.BoldFont; } }

        /// <summary>The image shown beside the list (ImagePath), read from its file; null while
        /// there is none.</summary>
        public Image ThumbnailSource
        {
            get { return this.HasImage && File.Exists(this.ImagePath) ? Image.FromFile(this.ImagePath) : null; }
        }
    }
}

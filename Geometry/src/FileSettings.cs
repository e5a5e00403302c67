/*
 * Holds a file reference plus text-shaping parameters under a name. By default the name is the
 * file name without its extension. The record is reserved only when the name equals the resource
 * string that Default uses. Height and WidthFactor are range-checked on every assignment, while
 * ObliqueAngle and the three orientation flags accept any value.
 */
using System;
using System.IO;

namespace Geometry
{
    public sealed class FileSettings : NamedComponent
    {

        private readonly string fileName;

        public string FileName => fileName;

        public string FileNameWithoutExtension => Path.GetFileNameWithoutExtension(fileName);

        public static FileSettings Default => new FileSettings(TextResources.GetText(10502), TextResources.GetText(11966));

        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                // Zero is allowed and is also the constructor default.
                if (value < 0.0)
                {
                    throw new ArgumentOutOfRangeException(TextResources.GetText(1), TextResources.GetText(11989));
                }
                height = value;
            }
        }

        public double WidthFactor
        {
            get
            {
                return widthFactor;
            }
            set
            {
                // Accepts 0.01 through 100 inclusive; 0.005 or 150 throws.
                if (value < 0.01 || value > 100.0)
                {
                    throw new ArgumentOutOfRangeException(TextResources.GetText(1), TextResources.GetText(12064));
                }
                widthFactor = value;
            }
        }

        public double ObliqueAngle
        {
            get => obliqueAngle;
            set => obliqueAngle = value;
        }

        public bool IsVertical
        {
            get => isVertical;
            set => isVertical = value;
        }

        public bool IsBackward
        {
            get => isBackward;
            set => isBackward = value;
        }

        public bool IsUpsideDown
        {
            get => isUpsideDown;
            set => isUpsideDown = value;
        }


        private double height;

        private bool isBackward;

        private bool isUpsideDown;

        private bool isVertical;

        private double obliqueAngle;

        private double widthFactor;

        /// <summary>
        /// Derives the name from the path: a fileName of "shapes/plain.dat" gives the name "plain".
        /// </summary>
        public FileSettings(string fileName)
            : this(Path.GetFileNameWithoutExtension(fileName), fileName)
        {
        }

        public FileSettings(string name, string fileName)
            : base(name, TextResources.GetText(1644), true)
        {
            // A null or empty fileName throws before any field is set, and the field is readonly,
            // so FileName is never empty on a constructed object.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(TextResources.GetText(12171));
            }
            // Reserved only for the name Default passes, compared case-insensitively.
            isReserved = name.Equals(TextResources.GetText(10502), StringComparison.OrdinalIgnoreCase);
            this.fileName = fileName;
            // Width factor starts at 1.0, inside the range the WidthFactor setter enforces; angle
            // and height start at zero and all flags off.
            widthFactor = 1.0;
            obliqueAngle = 0.0;
            height = 0.0;
            isVertical = false;
            isBackward = false;
            isUpsideDown = false;
        }
    }
}

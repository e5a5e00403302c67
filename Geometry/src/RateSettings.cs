/*
 * Named bundle of numeric and text settings plus a FileSettings reference. Field initialisers give
 * each setting its starting value, and the constructor adds the reserved flag and the file
 * settings. Every property is a plain get and set with no range or null checks, so any value a
 * caller assigns is stored and returned as it is. Default builds a fresh instance under the
 * reserved name.
 */
using System;

namespace Geometry
{
    public sealed class RateSettings : NamedComponent
    {
        private FileSettings fileSettings;
        private int mode;
        /// <summary>
        /// The offset starts at 0.0625. Extension, size and height start at 0.18, and gap and
        /// centerSize at 0.09, which is half of size.
        /// </summary>
        private double offset = 0.0625;
        private double extension = 0.18;
        private double size = 0.18;
        private double height = 0.18;
        /// <summary>
        /// Alignment starts at 1 and precision at 2. Mode, justification, fit, rounding and flags
        /// start at 0 because they have no initialiser.
        /// </summary>
        private int alignment = 1;
        private double gap = 0.09;
        private int precision = 2;
        private double centerSize = 0.09;
        private int justification;
        /// <summary>
        /// Field initialisers run for every new instance, so suffix and prefix are read from
        /// TextResources each time a RateSettings is built.
        /// </summary>
        private string suffix = TextResources.GetText(6605);
        private int fit;
        private int rounding;
        private string prefix = TextResources.GetText(2052);
        private int flags;
        public RateSettings(string name) : base(name, TextResources.GetText(1655), true)
        {
            // The reserved flag is set only when the name equals, ignoring case, the name Default
            // uses.
            this.isReserved = name.Equals(TextResources.GetText(10502), System.StringComparison.InvariantCultureIgnoreCase);
            this.fileSettings = FileSettings.Default;
        }
        public static RateSettings Default
        {
            get
            {
                return new RateSettings(TextResources.GetText(10502));
            }
        }
        public FileSettings Settings
        {
            get
            {
                return this.fileSettings;
            }
            // The setter accepts null, so Settings can return null after such an assignment.
            set
            {
                this.fileSettings = value;
            }
        }
        public double Gap
        {
            get
            {
                return this.gap;
            }
            set
            {
                // Negative or zero values are stored unchecked, as in all the numeric setters
                // below.
                this.gap = value;
            }
        }
        public double Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
        public double Extension
        {
            get
            {
                return this.extension;
            }
            set
            {
                this.extension = value;
            }
        }
        public double Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        public int Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }
        public int Alignment
        {
            get
            {
                return this.alignment;
            }
            set
            {
                this.alignment = value;
            }
        }
        public int Precision
        {
            get
            {
                return this.precision;
            }
            set
            {
                // Precision is stored as given, so negative or very large values are kept.
                this.precision = value;
            }
        }
        public double CenterSize
        {
            get
            {
                return this.centerSize;
            }
            set
            {
                this.centerSize = value;
            }
        }
        public int Justification
        {
            get
            {
                return this.justification;
            }
            set
            {
                this.justification = value;
            }
        }
        public string Suffix
        {
            get
            {
                return this.suffix;
            }
            set
            {
                // Suffix and Prefix both accept null and empty strings without complaint.
                this.suffix = value;
            }
        }
        public int Fit
        {
            get
            {
                return this.fit;
            }
            set
            {
                this.fit = value;
            }
        }
        public int Rounding
        {
            get
            {
                return this.rounding;
            }
            set
            {
                this.rounding = value;
            }
        }
        public string Prefix
        {
            get
            {
                return this.prefix;
            }
            set
            {
                this.prefix = value;
            }
        }
        public int Flags
        {
            get
            {
                return this.flags;
            }
            set
            {
                // Flags is a plain int, and no bit meanings are defined here.
                this.flags = value;
            }
        }
    }
}

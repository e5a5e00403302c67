/*
 * Three range-checked double wrappers, each accepting a value only inside its bounds and
 * formatting it with the invariant culture. Longitude, Heading and Latitude share one pattern: the
 * constructor and the Value setter both go through a private Check. Check stores an in-range value
 * and throws for anything else. A default instance holds 0, which lies inside every range here.
 */
using System;
using System.Globalization;

namespace App.Layout
{
    public struct Longitude
    {
        private double number;
        public Longitude(double value)
        {
            // A struct constructor must assign every field before calling an instance method, so
            // the field is set first; Check then stores the same value again or throws.
            this.number = value;
            this.Check(value);
        }

        public double Value
        {
            get { return this.number; }
            // The setter stores only through Check, so an out-of-range value throws and the
            // previous value is kept.
            set { this.Check(value); }
        }

        private void Check(double value)
        {
            // Both bounds are inclusive, so -180 and 180 are accepted; NaN fails both comparisons
            // and throws.
            if ((value >= -180.0) && (value <= 180.0))
            {
                this.number = value;
            }
            else
            {
                throw new Exception("startLat must be in range -180 to 180.");
            }
        }

        public override string ToString()
        {
            double num = this.Value;
            // Invariant formatting gives "12.5" rather than "12,5" under cultures that use a comma
            // as the decimal separator.
            return num.ToString(CultureInfo.InvariantCulture);
        }

    }

    public struct Heading
    {
        private double number;
        public Heading(double value)
        {
            this.number = value;
            this.Check(value);
        }

        public double Value
        {
            get { return this.number; }
            set { this.Check(value); }
        }

        private void Check(double value)
        {
            // Heading accepts -360 to 360 inclusive, one full turn in either direction.
            if ((value >= -360.0) && (value <= 360.0))
            {
                this.number = value;
            }
            else
            {
                throw new Exception("startLng must be in range -360 to 360.");
            }
        }

        public override string ToString()
        {
            double num = this.Value;
            return num.ToString(CultureInfo.InvariantCulture);
        }
    }

    public struct Latitude
    {
        private double number;
        public Latitude(double value)
        {
            this.number = value;
            this.Check(value);
        }

        public double Value
        {
            get { return this.number; }
            set { this.Check(value); }
        }

        private void Check(double value)
        {
            // Latitude accepts -90 to 90 inclusive.
            if ((value >= -90.0) && (value <= 90.0))
            {
                this.number = value;
            }
            else
            {
                throw new Exception("lat must be in range -90 to 90.");
            }
        }

        public override string ToString()
        {
            double num = this.Value;
            return num.ToString(CultureInfo.InvariantCulture);
        }
    }
}

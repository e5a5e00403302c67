/*
 * A range-checked double for values from 0 to 90 inclusive, formatted with the invariant culture.
 * Values pass through a private Check that both the constructor and the Value setter use.
 */
using System;
using System.Globalization;

namespace App.Layout
{
    public struct Tilt
    {
        private double number;
        public Tilt(double value)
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
            // Negative values, values above 90 and NaN all fail this test and throw, and any
            // earlier value is kept.
            if ((value >= 0.0) && (value <= 90.0))
            {
                this.number = value;
            }
            else
            {
                throw new Exception("altitude must be in range 0 to 90.");
            }
        }

        public override string ToString()
        {
            double num = this.Value;
            return num.ToString(CultureInfo.InvariantCulture);
        }
    }
}

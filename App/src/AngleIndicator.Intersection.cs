using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The angle box as the intersection screen sets it: beside its caption, with the origin the
    /// angle is counted from (AngleOrigin: 0 the X axis, 1 north) and its sense (AngleDirection:
    /// 0 counterclockwise, 1 clockwise), a bearing unless set otherwise; Angle is the angle typed
    /// as the drawing counts it, in degrees from the X axis counterclockwise.
    /// </summary>
    internal partial class AngleIndicator
    {
        public AngleIndicator()
        {
        }

        public AngleIndicator(Control caption) : base(caption)
        {
        }

        public int AngleOrigin { get; set; } = 1;

        public int AngleDirection { get; set; } = 1;

        public double Angle
        {
            get
            {
                double typed = this.Value * 180.0 / Math.PI;
                double origin = this.AngleOrigin == 1 ? 90.0 : 0.0;
                return this.AngleDirection == 1 ? origin - typed : origin + typed;
            }
        }
    }
}

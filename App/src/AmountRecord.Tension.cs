using System;

namespace App
{
    public partial class AmountRecord
    {
        /// <summary>The clothoid's parameter A: A² is the length over the change of curvature
        /// along it (0 when the curvature does not change).</summary>
        public double Tension
        {
            get
            {
                double change = Math.Abs(Curvature(this.EndRadius) - Curvature(this.StartRadius));
                return change == 0d ? 0d : Math.Sqrt(this.Length / change);
            }
        }
    }
}

/*
 * Bundles a sample count with its minimum, maximum and average in a sequentially laid out struct.
 */
using System.Runtime.InteropServices;

namespace Reporting
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SampleRange
    {
        public int Count;
        public double Minimum;
        public double Maximum;
        public double Average;
        /// <summary>
        /// Arguments map in order to Count, Minimum, Maximum and Average.
        /// </summary>
        public SampleRange(int a, double b, double c, double d)
        {
            Count = a;
            Minimum = b;
            Maximum = c;
            Average = d;
        }
    }
}

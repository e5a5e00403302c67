/*
 * Orders NamedValue items by ascending Ordinal through the explicitly implemented IComparer
 * interface.
 */
namespace App {
    using System.Collections.Generic;

    public sealed class MeasurementComparer : IComparer<NamedValue>
    {
        public MeasurementComparer()
        {
        }

        int IComparer<NamedValue>.Compare(NamedValue x, NamedValue y)
        {
            if (x.Ordinal < y.Ordinal)
            {
                return -1;
            }
            if (x.Ordinal > y.Ordinal)
            {
                return 1;
            }
            // Equal ordinals tie, so their relative order depends on the sorting algorithm.
            return 0;
        }
    }
}

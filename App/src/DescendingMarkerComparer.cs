/*
 * Sorts LabeledRectangle values by Width, widest first.
 */
namespace App {
    using System.Collections.Generic;

    public sealed class DescendingMarkerComparer : IComparer<LabeledRectangle>
    {
        public DescendingMarkerComparer()
        {
        }

        int IComparer<LabeledRectangle>.Compare(LabeledRectangle x, LabeledRectangle y)
        {
            // The signs are reversed: a width of 3 against 5 returns 1, which places 3 after 5.
            if (x.Width < y.Width)
            {
                return 1;
            }
            if (x.Width > y.Width)
            {
                return -1;
            }
            return 0;
        }
    }
}

/*
 * Orders LabeledPoint items by X, smallest first.
 */
namespace App {
    using System.Collections.Generic;

    public sealed class ReadingComparer : IComparer<LabeledPoint>
    {
        public ReadingComparer()
        {
        }

        int IComparer<LabeledPoint>.Compare(LabeledPoint x, LabeledPoint y)
        {
            if (x.X < y.X)
            {
                return -1;
            }
            if (x.X > y.X)
            {
                return 1;
            }
            // Points with equal X compare equal, whatever their other fields hold.
            return 0;
        }
    }
}

using System.Collections;

namespace App
{
    /// <summary>The alignment drawn into a view (the element list's plan and profile, PagedListView).</summary>
    public partial class PendingAction
    {
        // Palette index of the courses (blue) and the width they are drawn with.
        private const short CourseColor = 4;
        private const short CourseWidth = 1;

        /// <summary>Draws the horizontal course into view (in its paint callback) and adds each
        /// element drawn to items.</summary>
        public void UpdateMotionStates(ItemListView view, ArrayList items)
        {
            foreach (MotionStateBase element in this.Horizontal)
            {
                if (element.Draw(view, UpdateMode.Normal, CourseColor, 0, CourseWidth, 1f))
                {
                    items.Add(element);
                }
            }
        }

        /// <summary>Draws the vertical course into view, station along x and height along y, adds
        /// each element drawn to items, and gives the stations where the course starts and ends
        /// (each element runs its length along x from its start; both 0 without one).</summary>
        public void UpdateTrackSegments(ItemListView view, ArrayList items, out double first, out double second)
        {
            first = 0d;
            second = 0d;
            for (int i = 0; i < this.Vertical.Count; i++)
            {
                TrackSegment element = (TrackSegment)this.Vertical[i];
                if (element.Draw(view, UpdateMode.Normal, CourseColor, 0, CourseWidth, 1f))
                {
                    items.Add(element);
                }
                if (i == 0 || element.Start.X < first)
                {
                    first = element.Start.X;
                }
                if (i == 0 || element.Start.X + element.Length > second)
                {
                    second = element.Start.X + element.Length;
                }
            }
        }
    }
}

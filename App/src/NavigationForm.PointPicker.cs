namespace App
{
    // The point dialog the screens share.
    public sealed partial class NavigationForm
    {
        private static Picker pointPicker;

        /// <summary>The point dialog, made anew once the last one has gone.</summary>
        internal static Picker PointPicker
        {
            get
            {
                if (pointPicker == null || pointPicker.IsDisposed)
                {
                    pointPicker = new Picker();
                }
                return pointPicker;
            }
        }
    }
}

namespace App
{
    internal static partial class GeodeticMath
    {
        private static bool swapFilterEnabled = true;

        /// <summary>Switches the swap filter on or off and gives back its setting before. It
        /// bears on no computation here: GeodeticMath keeps no filter of readings.</summary>
        public static bool SwapFilterEnabled(bool enabled)
        {
            bool before = swapFilterEnabled;
            swapFilterEnabled = enabled;
            return before;
        }
    }
}

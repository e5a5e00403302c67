using System.Globalization;

namespace App
{
    /// <summary>The text of an observation's reflector: its type number and, with it, its
    /// constant.</summary>
    internal static partial class SymbolFormatter
    {
        public static string Format(short reflectorType)
        {
            return reflectorType.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The type and the constant ("3 / -30.0"); the anchor kind does not change it.</summary>
        public static string Format(short reflectorType, JobKind anchor, double constant)
        {
            return Format(reflectorType) + " / " + constant.ToString("0.0", CultureInfo.InvariantCulture);
        }
    }
}

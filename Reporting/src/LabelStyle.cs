/*
 * Holds a label's texts, edge positions, scale, opacity and visibility in one value type whose
 * fields are laid out in declared order.
 */
using System.Runtime.InteropServices;

namespace Reporting
{
    [StructLayout(LayoutKind.Sequential)]
    public struct LabelStyle
    {
        public string Label;
        public string Caption;
        public string Tooltip;
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;
        public double Scale;
        public double Opacity;
        public bool Visible;
        /// <summary>
        /// Texts become empty strings, not null; every number becomes zero and Visible becomes
        /// false.
        /// </summary>
        public void Reset()
        {
            Label = "";
            Caption = "";
            Tooltip = "";
            Left = 0;
            Top = 0;
            Right = 0;
            Bottom = 0;
            Scale = 0;
            Opacity = 0;
            Visible = false;
        }
    }

}

using System;

namespace App
{
    /// <summary>The header strip as the navigation view sets it up: the height and indent of its
    /// lines and whether its title shows. The strip has no rows to select, so it raises no
    /// SelectionChanged.</summary>
    internal sealed partial class NavigationState
    {
#pragma warning disable 67
        public event EventHandler SelectionChanged;
#pragma warning restore 67

        public int ItemHeight { get; set; }
        public int Indent { get; set; }
        public bool ShowHeader { get; set; }
    }
}

using System;

namespace App
{
    /// <summary>A control with an on and off state, such as the axis toggles of the offset dialogs.</summary>
    internal interface ICheckable
    {
        bool Checked { get; set; }

        bool IsChecked { get; }

        event EventHandler CheckedChanged;
    }
}

/*
 * Declares CloseCallback, a delegate type that takes no parameters and returns nothing.
 */
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void CloseCallback();
}

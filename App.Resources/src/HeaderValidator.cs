/*
 * Delegate type taking an unsigned 16-bit DB version and a DatabaseHeader, returning a bool.
 */
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate bool HeaderValidator(ushort iDBVersion, DatabaseHeader header);
}

/*
 * Delegate type that takes a byte array and a length and returns a bool.
 */
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate bool DataValidator(byte[] data, int iLength);
}

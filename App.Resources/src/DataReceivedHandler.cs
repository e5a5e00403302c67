/*
 * Delegate type that passes a byte array and an int length, returning nothing.
 */
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void DataReceivedHandler(byte[] data, int iLength);
}

/*
 * Delegate type taking an int value and a string message, returning nothing.
 */
using Resco.Controls.AdvancedList;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void CodedMessageHandler(int iValue, string sMessage);
}

/*
 * Delegate type that receives a single int and returns nothing.
 */
using Resco.Controls.AdvancedList;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void IntValueHandler(int iValue);
}

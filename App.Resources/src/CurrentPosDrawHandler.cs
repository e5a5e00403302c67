/*
 * Delegate type that receives one bool flag and returns nothing.
 */
using Resco.Controls.AdvancedList;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void CurrentPosDrawHandler(bool bDrawCurrentPos);
}

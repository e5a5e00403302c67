/*
 * Declares ResetCallback, a delegate type with no parameters and no result.
 */
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    
    
    public delegate void ResetCallback();
}

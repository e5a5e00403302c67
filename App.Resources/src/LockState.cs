/*
 * Two int states in which Unlocked is zero and therefore the default value.
 */
using Resco.Controls.OutlookControls;

namespace App.Resources {
    
    
    public enum LockState : int {
        
        Unlocked = 0,
        
        Locked = 1,
    }
}

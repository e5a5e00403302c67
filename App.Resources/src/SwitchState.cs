/*
 * Two int states, with Disabled at zero and Enabled at one.
 */
namespace App.Resources {
    
    
    public enum SwitchState : int {
        
        Disabled = 0,
        
        Enabled = 1,
    }
}

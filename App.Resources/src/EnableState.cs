/*
 * Int enum with Disabled at zero and Enabled at one.
 */
namespace App.Resources {
    public enum EnableState : int {
        
        Disabled = 0,
        
        Enabled = 1,
    }
}

/*
 * Two int states in which Off, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum ToggleState : int {
        
        Off = 0,
        
        On = 1,
    }
}

/*
 * Two int states in which Hidden, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum VisibilityState : int {
        
        Hidden = 0,
        
        Shown = 1,
    }
}

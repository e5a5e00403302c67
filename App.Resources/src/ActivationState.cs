/*
 * Two-state int enum in which Inactive is zero, so it is the default value.
 */
namespace App.Resources {
    
    
    public enum ActivationState : int {
        
        Inactive = 0,
        
        Active = 1,
    }
}

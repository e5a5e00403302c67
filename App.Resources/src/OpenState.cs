/*
 * Two int states in which Closed, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum OpenState : int {
        
        Closed = 0,
        
        Open = 1,
    }
}

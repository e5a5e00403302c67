/*
 * Three short-backed states, with Hidden at zero as the default value.
 */
namespace App.Resources {
    
    
    public enum DisplayState : short {
        
        Hidden = 0,
        
        Visible = 1,
        
        Frozen = 2,
    }
}

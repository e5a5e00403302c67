/*
 * Three int load modes, with LoadNew at zero as the default value.
 */
namespace App.Resources {
    
    
    public enum LoadMode : int {
        
        LoadNew = 0,
        
        LoadAppend = 1,
        
        LoadReplace = 2,
    }
}

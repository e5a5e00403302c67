/*
 * Three int scale modes, with ScaleNone at zero as the default value.
 */
namespace App.Resources {
    
    
    public enum ScaleMode : int {
        
        ScaleNone = 0,
        
        ScaleFit = 1,
        
        ScaleStretch = 2,
    }
}

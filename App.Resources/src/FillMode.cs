/*
 * Three int fill modes, with FillNone at zero as the default value.
 */
namespace App.Resources {
    
    
    public enum FillMode : int {
        
        FillNone = 0,
        
        FillSolid = 1,
        
        FillPattern = 2,
    }
}

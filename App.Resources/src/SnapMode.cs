/*
 * Three int snap modes in which SnapOff, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum SnapMode : int {
        
        SnapOff = 0,
        
        SnapGrid = 1,
        
        SnapObject = 2,
    }
}

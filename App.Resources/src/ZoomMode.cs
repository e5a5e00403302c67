/*
 * Three int zoom modes in which ZoomNone, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum ZoomMode : int {
        
        ZoomNone = 0,
        
        ZoomIn = 1,
        
        ZoomOut = 2,
    }
}

/*
 * Short-backed alignment values from 0 to 5, with AlignLeft at zero as the default value.
 */
namespace App.Resources {
    
    
    public enum TextAlignment : short {
        
        AlignLeft = 0,
        
        AlignCenter = 1,
        
        AlignRight = 2,
        
        AlignFit = 3,
        
        AlignAligned = 4,
        
        AlignMiddle = 5,
    }
}

/*
 * Seven int alignment values: Left, Center and Right take 0 to 2, Top, Middle and Bottom take 3 to
 * 5, and Justified takes 6, so default(AlignmentMode) is Left.
 */
namespace App.Resources {
    
    
    public enum AlignmentMode : int {
        
        Left = 0,
        
        Center = 1,
        
        Right = 2,
        
        Top = 3,
        
        Middle = 4,
        
        Bottom = 5,
        
        Justified = 6,
    }
}

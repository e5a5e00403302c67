/*
 * Sixteen int values, Color0 through Color15, each equal to its numeric suffix. Casting an int
 * from 0 to 15 yields the matching name. Any other int still casts without error, but it matches
 * no named member.
 */
namespace App.Resources {
    
    
    public enum ColorIndex : int {
        
        Color0 = 0,
        
        Color1 = 1,
        
        Color2 = 2,
        
        Color3 = 3,
        
        Color4 = 4,
        
        Color5 = 5,
        
        Color6 = 6,
        
        Color7 = 7,
        
        Color8 = 8,
        
        Color9 = 9,
        
        Color10 = 10,
        
        Color11 = 11,
        
        Color12 = 12,
        
        Color13 = 13,
        
        Color14 = 14,
        
        Color15 = 15,
    }
}

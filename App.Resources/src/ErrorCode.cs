/*
 * Internal negative int codes, each the negation of its name's number; Error12 is listed last even
 * though -12 falls between -8 and -16.
 */
namespace App.Resources {
    internal enum ErrorCode : int {
        
        Error4 = -4,
        
        Error6 = -6,
        
        Error8 = -8,
        
        Error16 = -16,
        
        Error20 = -20,
        
        Error21 = -21,
        
        Error12 = -12,
    }
}

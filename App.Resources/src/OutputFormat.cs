/*
 * Int values Format0 to Format7, each matching its suffix; the value 5 has no named member.
 */
namespace App.Resources {
    
    
    public enum OutputFormat : int {
        
        Format0 = 0,
        
        Format1 = 1,
        
        Format2 = 2,
        
        Format3 = 3,
        
        Format4 = 4,
        
        Format6 = 6,
        
        Format7 = 7,
    }
}

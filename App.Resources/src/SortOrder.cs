/*
 * Three int orders in which Ascending, at zero, is the default value.
 */
namespace App.Resources {
    
    
    public enum SortOrder : int {
        
        Ascending = 0,
        
        Descending = 1,
        
        Custom = 2,
    }
}

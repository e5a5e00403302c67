/*
 * Seven int values, Back0 to Back6, each equal to its numeric suffix.
 */
namespace App.Resources {
    public enum DrawOrder : int {
        
        Back0 = 0,
        
        Back1 = 1,
        
        Back2 = 2,
        
        Back3 = 3,
        
        Back4 = 4,
        
        Back5 = 5,
        
        Back6 = 6,
    }
}

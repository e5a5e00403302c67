/*
 * Seven int kinds with Unknown at zero, so default(ObjectKind) is Unknown.
 */
namespace App.Resources {
    public enum ObjectKind : int {
        
        Unknown = 0,
        
        Line = 1,
        
        Circle = 2,
        
        Arc = 3,
        
        Text = 4,
        
        Polyline = 5,
        
        Point = 6,
    }
}

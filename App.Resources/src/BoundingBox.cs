/*
 * Mutable value type holding two corner coordinates as public double fields, all zero by default.
 */
namespace App.Resources {
    public struct BoundingBox {
        
        public double MinX;
        
        public double MinY;
        
        public double MaxX;
        
        public double MaxY;
    }
}

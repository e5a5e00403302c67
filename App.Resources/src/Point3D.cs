namespace App.Resources {
    /// <summary>
    /// Structure for XYZ-point
    /// </summary>
    public struct Point3D {
        
        /// <summary>
        /// A default instance is (0,0,0), and assignment copies all three coordinates.
        /// </summary>
        public double X;
        
        public double Y;
        
        public double Z;
    }
}

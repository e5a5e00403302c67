using System;

namespace App {

#region Undistort

public sealed class PlaneProjector{
    #region Constructors

    public PlaneProjector(Point2D origin, Point2D first, Point2D second, Point2D third){
        // The three points must not be collinear to define a plane.
        Geometry.PlaneFromPoints(first, second, third, out normalX, out normalY, out normalZ, out planeOffset);

        // Height must have a value; an origin without height throws here.
        this.origin = new Vector3(origin.X, origin.Y, origin.Height.Value);
        normal = new Vector3(normalX, normalY, normalZ);
        // Cached so each projection needs only one dot product against the direction.
        originOffset = this.origin.Dot(normal);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Convert from terrestrial coordinates to map coordinates
    /// </summary>
    public void ProjectPoint(double x, double y, double z, out double mapX, out double mapY, out double mapZ){
        Vector3 point = new Vector3(x, y, z);
        Vector3 direction = Vector3.Subtract(point, origin);
        double denominator = direction.Dot(normal);
        // Ray-plane intersection: the point on the line from the origin through the measured point
        // where Dot(p, normal) equals planeOffset. A point whose offset from the origin is
        // parallel to the plane gives a zero denominator and non-finite map coordinates.
        Vector3 projected = Vector3.Add(origin, Vector3.Scale((planeOffset - originOffset) / denominator, direction));
        // All three axes are negated before the correction is applied.
        mapX = -projected.X;
        mapY = -projected.Y;
        mapZ = -projected.Z;
        GeodeticMath.ApplyCorrection(ref mapX, ref mapY, ref mapZ);
    }

    #endregion

    #region fields

    private double normalX;
    private double normalY;
    private double normalZ;
    private double planeOffset;
    private double originOffset;

    private Vector3 origin;
    private Vector3 normal;

    #endregion
}

#endregion

}

using System;

namespace App {

#region Undistort

public sealed class PlaneProjector{
    #region Constructors

    public PlaneProjector(Point2D origin, Point2D first, Point2D second, Point2D third){
        // The three points must not be collinear to define a plane.
        Geometry.PlaneFromPoints(first, second, third, out normalX, out normalY, out normalZ, out planeOffset);

        // Height must have a value; an origin without height throws here.
        this.origin = new Vector3D(origin.X, origin.Y, origin.Height.Value);
        normal = new Vector3D(normalX, normalY, normalZ);
        // Cached so each projection needs only one dot product against the direction.
        originOffset = this.origin.Dot(normal);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Convert from terrestrial coordinates to map coordinates
    /// </summary>
    public void ProjectPoint(double x, double y, double z, out double mapX, out double mapY, out double mapZ){
        Vector3D point = new Vector3D(x, y, z);
        Vector3D direction = Vector3D.Subtract(point, origin);
        double denominator = direction.Dot(normal);
        // Ray-plane intersection: the point on the line from the origin through the measured point
        // where Dot(p, normal) equals planeOffset. A point whose offset from the origin is
        // parallel to the plane gives a zero denominator and non-finite map coordinates.
        Vector3D projected = Vector3D.Add(origin, Vector3D.Scale((planeOffset - originOffset) / denominator, direction));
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

    private Vector3D origin;
    private Vector3D normal;

    #endregion
}

#endregion

}

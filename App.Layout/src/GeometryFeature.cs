/*
 * Abstract element that only stores the shape passed to its constructor.
 */
namespace App.Layout
{
    public abstract class GeometryFeature : GeoElement
    {
        public BulletListBlock Shape;

        public GeometryFeature(BulletListBlock shape)
        {
            this.Shape = shape;
        }
    }
}

/*
 * Wraps two grid interpolators, one for each direction, built from strings read out of
 * EmbeddedStrings at fixed offsets. TryForward passes (longitude, latitude) to the forward grid,
 * and TryInverse passes (x, y) to the inverse grid. A successful interpolation is returned with
 * both components negated. A failed one yields zeros and false. Height is passed through unchanged
 * in both directions. Dispose releases and nulls both grids, after which IsValid, TryForward and
 * TryInverse would dereference null fields.
 */
namespace Geodesy
{
    public sealed class CompositeProjection : ProjectionBase
    {
        private GeoidGridInterpolator forwardGrid;

        private GeoidGridInterpolator inverseGrid;

        public CompositeProjection()
        {
            this.forwardGrid = new GeoidGridInterpolator(EmbeddedStrings.ReadPrefixedString(1));
            this.inverseGrid = new GeoidGridInterpolator(EmbeddedStrings.ReadPrefixedString(22));
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void Dispose2(bool disposing)
        {
            if (!this.isDisposed)
            {
                // The grids are released only on the explicit Dispose path, so a finalizer run
                // leaves them to their own finalization; isDisposed is set even when this runs a
                // second time.
                if (disposing)
                {
                    if (this.forwardGrid != null)
                    {
                        this.forwardGrid.Dispose();
                        this.forwardGrid = null;
                    }
                    if (this.inverseGrid != null)
                    {
                        this.inverseGrid.Dispose();
                        this.inverseGrid = null;
                    }
                }
            }
            this.isDisposed = true;
        }

        public override bool IsValid()
        {
            // Valid only when both grids are valid; if the forward grid fails, the inverse grid's
            // IsValid is not called.
            if (this.forwardGrid.IsValid())
            {
                return this.inverseGrid.IsValid();
            }
            else
            {
                return false;
            }
        }

        public override bool TryForward(double latitude, double longitude, double height,
                                                  out double x, out double y, out double outHeight)
        {
            outHeight = height;
            // The grid takes longitude before latitude, the reverse of this method's parameter
            // order.
            if (this.forwardGrid.TryInterpolate(longitude, latitude,
                                                                  out x, out y) == true)
            {
                // The sign of both interpolated values is inverted before returning; TryInverse
                // does the same, so the two directions stay symmetric.
                x = -x;
                y = -y;
                return true;
            }
            // The out values may have been written by the failed interpolation, so they are reset
            // to zero.
            x = 0;
            y = 0;
            return false;
        }

        public override bool TryInverse(double x, double y, double height,
                                                  out double latitude, out double longitude, out double outHeight)
        {
            outHeight = height;
            if (this.inverseGrid.TryInterpolate
                                           (x, y, out longitude, out latitude) == true)
            {
                latitude = -latitude;
                longitude = -longitude;
                return true;
            }
            latitude = 0;
            longitude = 0;
            return false;
        }
    }
}

/*
 * Base type for projections, providing the dispose pattern and default conversions that report
 * failure. Dispose and the finalizer both go through the virtual Dispose2, passing true and false
 * respectively. The default IsValid, TryForward and TryInverse return false with zeroed outputs;
 * derived classes override them.
 */
using System;

namespace Geodesy
{
    public class ProjectionBase : IDisposable
    {
        #region private / protected attributes

        /// <summary>
        /// Set by Dispose2; the derived overrides shown set it themselves instead of calling the
        /// base method.
        /// </summary>
        protected bool isDisposed;

        #endregion

        #region public methods

        public ProjectionBase()
        {
        }

        public virtual void Dispose()
        {
            // Dispose2(true) runs first, then finalization is suppressed so Dispose2(false) does
            // not run afterwards.
            this.Dispose2(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// disposing is true from Dispose and false from the finalizer; CompositeProjection
        /// releases its grids only when it is true.
        /// </summary>
        protected virtual void Dispose2(bool disposing)
        {
            this.isDisposed = true;
        }

        #endregion

        #region destructors

        ~ProjectionBase()
        {
            this.Dispose2(false);
        }

        #endregion

        #region internal methods


        public virtual bool IsValid()
        {
            // An instance of the base class itself is never reported valid.
            return false;
        }

        public virtual bool TryForward(double latitude, double longitude, double height,
                                                  out double x, out double y, out double outHeight)
        {
            bool result = false;
            x = 0;
            y = 0;
            outHeight = 0;
            return result;
        }

        public virtual bool TryInverse(double x, double y, double height,
                                                  out double latitude, out double longitude, out double outHeight)
        {
            bool result = false;
            latitude = 0;
            longitude = 0;
            outHeight = 0;
            return result;
        }
        #endregion
    }
}

/*
 * Holds surveyed point data and applies a seven-parameter similarity transform between Cartesian
 * XYZ frames. CoordinateRecord is a plain mutable record that can be cleared with ResetValues or
 * overwritten field by field with CopyFrom. HelmertTransform must be loaded from a CustomDatum
 * with LoadDatum before use. It stores a scale, a translation and a 3x3 rotation matrix, which
 * ApplyForward and ApplyInverse apply in opposite orders.
 */
namespace App
{
    using System;

    public sealed class CoordinateRecord
    {
        public string Name;
        public double Latitude;
        public double Longitude;
        public double Elevation;
        public double X;
        public double Y;
        public double Z;
        public double Accuracy;
        public bool IsValid;
        public OnOffSetting Format;
        public double Sigma;
        public double SigmaHeight;
        public double Tolerance;

        public CoordinateRecord()
        {
            this.ResetValues();
        }

        /// <summary>
        /// Returns every field to its default so one instance can be reused; the constructor relies
        /// on it for initial state.
        /// </summary>
        public void ResetValues()
        {
            Name = "";
            Latitude = 0;
            Longitude = 0;
            Elevation = 0;
            X = 0;
            Y = 0;
            Z = 0;
            Accuracy = 0;
            IsValid = false;
            Format = OnOffSetting.Off;
            Sigma = 0;
            SigmaHeight = 0;
            Tolerance = 0;
        }

        /// <summary>
        /// Copies all thirteen fields from record; a null record throws NullReferenceException on
        /// the first read.
        /// </summary>
        public void CopyFrom(CoordinateRecord record)
        {
            this.Name = record.Name;
            this.Latitude = record.Latitude;
            this.Longitude = record.Longitude;
            this.Elevation = record.Elevation;
            this.X = record.X;
            this.Y = record.Y;
            this.Z = record.Z;
            this.Accuracy = record.Accuracy;
            this.IsValid = record.IsValid;
            this.Format = record.Format;
            this.Sigma = record.Sigma;
            this.SigmaHeight = record.SigmaHeight;
            this.Tolerance = record.Tolerance;
        }
    }

    internal sealed class HelmertTransform
    {
        private double scaleFactor;
        private double Tx;
        private double Ty;
        private double Tz;
        private double m11;
        private double m12;
        private double m13;
        private double m21;
        private double m22;
        private double m23;
        private double m31;
        private double m32;
        private double m33;

        public HelmertTransform()
        {
            this.ResetValues();
        }

        /// <summary>
        /// Scale starts at 1 but the matrix is all zeros, so until LoadDatum runs, both apply
        /// methods map every point to the origin.
        /// </summary>
        public void ResetValues()
        {
            this.scaleFactor = 1;
            this.Tx = 0;
            this.Ty = 0;
            this.Tz = 0;
            this.m11 = 0;
            this.m12 = 0;
            this.m13 = 0;
            this.m21 = 0;
            this.m22 = 0;
            this.m23 = 0;
            this.m31 = 0;
            this.m32 = 0;
            this.m33 = 0;
        }

        /// <summary>
        /// Stores the scale as 1 minus the datum's ScaleFactor, so 0.000002 gives 0.999998.
        /// Translations are kept unchanged. The rotation matrix is built from the three angles,
        /// each converted from arc-seconds to radians, using full sines and cosines rather than a
        /// small-angle form.
        /// </summary>
        public void LoadDatum(GpsToolsNET.CustomDatum DatumParam)
        {
            scaleFactor = 1 - DatumParam.ScaleFactor;
            this.Tx = DatumParam.DeltaX;
            this.Ty = DatumParam.DeltaY;
            this.Tz = DatumParam.DeltaZ;
            // Radians per arc-second, that is π divided by 648000.
            double arcsecToRad = 4.84813681109536E-06;
            double rotX = DatumParam.RotX * arcsecToRad;
            double rotY = DatumParam.RotY * arcsecToRad;
            double rotZ = DatumParam.RotZ * arcsecToRad;
            this.m11 = Math.Cos(rotY) * Math.Cos(rotZ);
            this.m12 = Math.Sin(rotX) * Math.Sin(rotY) * Math.Cos(rotZ) + Math.Cos(rotX) * Math.Sin(rotZ);
            this.m13 = -Math.Cos(rotX) * Math.Sin(rotY) * Math.Cos(rotZ) + Math.Sin(rotX) * Math.Sin(rotZ);
            this.m21 = -Math.Cos(rotY) * Math.Sin(rotZ);
            this.m22 = -Math.Sin(rotX) * Math.Sin(rotY) * Math.Sin(rotZ) + Math.Cos(rotX) * Math.Cos(rotZ);
            this.m23 = Math.Cos(rotX) * Math.Sin(rotY) * Math.Sin(rotZ) + Math.Sin(rotX) * Math.Cos(rotZ);
            this.m31 = Math.Sin(rotY);
            this.m32 = -Math.Sin(rotX) * Math.Cos(rotY);
            this.m33 = Math.Cos(rotX) * Math.Cos(rotY);
        }

        /// <summary>
        /// Rotates by the matrix rows, scales the result, then subtracts the translation; the
        /// translation comes after scaling, so it is not itself scaled.
        /// </summary>
        public Vector3 ApplyForward(Vector3 XYZ)
        {
            return new Vector3
            {
                X = this.scaleFactor * ((this.m11 * XYZ.X) + (this.m12 * XYZ.Y) + (this.m13 * XYZ.Z)) - this.Tx,
                Y = this.scaleFactor * ((this.m21 * XYZ.X) + (this.m22 * XYZ.Y) + (this.m23 * XYZ.Z)) - this.Ty,
                Z = this.scaleFactor * ((this.m31 * XYZ.X) + (this.m32 * XYZ.Y) + (this.m33 * XYZ.Z)) - this.Tz
            };
        }

        /// <summary>
        /// Reverses ApplyForward in the opposite order: it adds the translation back, divides by
        /// the scale, then multiplies by the transposed matrix. The transpose inverts the rotation
        /// because the matrix LoadDatum builds is orthonormal. A scale of zero yields infinities or
        /// NaN.
        /// </summary>
        public Vector3 ApplyInverse(Vector3 XYZ)
        {
            XYZ.X = (XYZ.X + Tx) / scaleFactor;
            XYZ.Y = (XYZ.Y + Ty) / scaleFactor;
            XYZ.Z = (XYZ.Z + Tz) / scaleFactor;
            return new Vector3
            {
                X = this.m11 * XYZ.X + this.m21 * XYZ.Y + this.m31 * XYZ.Z,
                Y = this.m12 * XYZ.X + this.m22 * XYZ.Y + this.m32 * XYZ.Z,
                Z = this.m13 * XYZ.X + this.m23 * XYZ.Y + this.m33 * XYZ.Z
            };
        }
    }
}

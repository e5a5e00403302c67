namespace App
{
    public sealed partial class SessionSettings
    {
        private readonly CorrectionOptions corrections = new CorrectionOptions();

        /// <summary>The corrections the session's readings are reduced with.</summary>
        public CorrectionOptions Corrections { get { return this.corrections; } }

        public sealed class CorrectionOptions
        {
            /// <summary>The coefficient of refraction of the sight lines (0.13 in the usual air).</summary>
            public double Refraction { get; set; } = 0.13;
        }
    }
}

// Moved here from ReportExporter2.Sections.cs, which is not in the build yet (ScreenBase): Job.Steps holds
// these.
namespace App
{
    using System;

    /// <summary>
    /// One step line of a job. Only steps with IsIncluded set are printed in the detail section.
    /// </summary>
    internal sealed class ExportCell
    {
        public bool IsIncluded;
        public int Depth;
        public bool IsCollapsed;
        public int Style;
        public double StartValue;
        public double EndValue;
        public Measurement Limit;
        public float Weight;
        public DateTime CreatedAt;
        /// <summary>
        /// New steps start included, expanded and at depth 0, with Style 1, zero values and an
        /// empty Limit. CreatedAt is local time.
        /// </summary>
        public ExportCell()
        {
            IsIncluded = true;
            Depth = 0;
            IsCollapsed = false;
            Style = 1;
            StartValue = 0.0;
            EndValue = 0.0;
            Limit.HasValue = false;
            Limit.Value = 0;
            Weight = 0.0f;
            CreatedAt = DateTime.Now;
        }
    }
}

/*
 * Holds the state of one job as public mutable fields with no behaviour of its own. The
 * constructor gives every field a starting value, so a new job is active, unlocked, pending, of
 * the default kind, with all numeric fields at zero and no steps.
 */
namespace App
{
    internal sealed class Job
    {
        public bool IsActive;
        public bool IsLocked;
        public string Label;
        public Point2D Range;
        public float Weight;
        public JobState State;
        public JobKind Kind;
        public float Speed;
        public bool IsDirty;
        public double Priority;
        public double Duration;
        public double Deadline;
        public double Elapsed;
        public double Cost;
        public double Progress;
        public double Offset;
        public double Distance;
        public double Margin;
        public double Threshold;
        public double Scale;
        public double Rate;
        public double Tolerance;
        /// <summary>
        /// Ordered list of the job's steps; the constructor always creates it, so it is never null
        /// on a newly built job.
        /// </summary>
        public System.Collections.Generic.List<ExportCell> Steps;
        public Job()
        {
            this.IsActive = true;
            this.IsLocked = false;
            this.Label = "";
            this.Range = default(Point2D);
            this.Weight = 0;
            // Jobs start pending whatever their kind.
            this.State = JobState.Pending;
            this.Kind = JobKind.Default;
            this.Speed = 0;
            this.IsDirty = false;
            this.Priority = 0;
            this.Duration = 0;
            this.Deadline = 0;
            this.Elapsed = 0;
            this.Cost = 0;
            this.Progress = 0;
            this.Offset = 0;
            this.Distance = 0;
            this.Threshold = 0;
            this.Rate = 0;
            this.Margin = 0;
            this.Scale = 0;
            this.Tolerance = 0;
            this.Steps = new System.Collections.Generic.List<ExportCell>();
        }
    }
}

namespace App
{
    /// <summary>
    /// State of a job (Job.State: new jobs are Pending; MainForm leaves Completed and Archived
    /// jobs alone), of a measuring session (MainForm2's Idle) and of a fix record's solution
    /// (GpsReportWriter's Autonomous, Differential, Kinematic).
    /// </summary>
    public enum JobState
    {
        Pending,
        Idle,
        Autonomous,
        Differential,
        Kinematic,
        Completed,
        Archived
    }
}

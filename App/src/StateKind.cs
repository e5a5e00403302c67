namespace App
{
    /// <summary>How precise an observation's position is.</summary>
    public enum StateKind : short
    {
        Unknown,
        Default,
        Measured,
        Distance,
        NoDistance,
        Radius,
        Residual,
        Matrix,
        Triple,
        Active
    }
}
